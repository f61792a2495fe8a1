/*
 * On button click, adds amount picodollars to the wallet, 100 unless set otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class Regalo : MonoBehaviour {
    public int amount = 100;

    void Start()
    {
       GetComponent<Button>().onClick.AddListener(AddAmount);
    }

    void AddAmount()
    {
        MonederoTienda.Instance.InsertPicos(amount);
    }
}
