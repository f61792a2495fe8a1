/*
 * Shows the wallet's picodollar balance in the attached Text and listens to monederoUpdated only
 * while enabled; it ignores the item list passed with each update.
 */
using UnityEngine;
using UnityEngine.UI;

public class PicoDollarShower : MonoBehaviour {
    Text picoText;

    void Awake () {
        picoText = GetComponent<Text>();
    }

    void OnEnable()
    {
        MonederoTienda.monederoUpdated += HandlemonederoUpdated;
    }

    void OnDisable()
    {
        MonederoTienda.monederoUpdated -= HandlemonederoUpdated;
    }

    void HandlemonederoUpdated(int picosUpdated, System.Collections.Generic.List<string> itemsBought)
    {
        picoText.text = picosUpdated.ToString();
    }
}
