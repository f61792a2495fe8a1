/*
 * Swaps the attached Image to the candadoOpen sprite and plays the matching menu sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class Candado : MonoBehaviour {
    public Sprite candadoOpen;

    public void UnLock()
    {
        GetComponent<Image>().sprite = candadoOpen;
        MenuSoundEffectPlayer.Instance.PlayCandadoOpen();
    }   
}
