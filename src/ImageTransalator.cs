/*
 * At Start, sets the Image sprite from the localizer's language: English or Catalan get their
 * sprite, and Spanish keeps the existing one.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class ImageTransalator : MonoBehaviour
{
    public Sprite english;
    public Sprite catalan;
    void Start()
    {
        
        if (DradaniaLocalizator.Instance.language == "English")
            GetComponent<Image>().sprite = english;
        else if (DradaniaLocalizator.Instance.language == "Catalan")
            GetComponent<Image>().sprite = catalan;
   
    }
}
