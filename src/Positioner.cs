using UnityEngine;

public class Positioner : MonoBehaviour
{

	public RectTransform parentIn;

	RectTransform rectTransform;
	public int offset = 10;

	// Use this for initialization
	void Start ()
	{
		rectTransform = GetComponent<RectTransform>();
	}

	// Update is called once per frame
	void Update ()
	{
		// Each frame, keeps this element's centre offset units past parentIn's right edge. The
		// width / 2 term assumes a centred pivot.
		rectTransform.localPosition = new Vector2 (parentIn.localPosition.x + parentIn.rect.xMax + rectTransform.rect.width / 2 + offset, rectTransform.localPosition.y);

	}

}
