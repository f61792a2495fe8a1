/*
 * On Start, stores how much larger the attached Image is than the canvas on each axis, converting
 * the canvas pixel rect to canvas units by dividing by scaleFactor.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fondo_Parallax : MonoBehaviour {

    public Canvas canvas;
    Image _image;

    float sobranteVer;
    float sobranteHor;

    float localAnimationTime = 1.5f;
    DG.Tweening.Ease easeType = DG.Tweening.Ease.InOutQuart;

    // Use this for initialization
    void Start () {

        _image = GetComponent<Image>();
        sobranteHor = _image.rectTransform.sizeDelta.x - canvas.pixelRect.width / canvas.scaleFactor;
        sobranteVer = _image.rectTransform.sizeDelta.y - canvas.pixelRect.height / canvas.scaleFactor;
    }	
	
}
