/*
 * A tab that slides vertically between minY and maxY. While not dragged, Update eases it toward
 * maxY if activated, or toward minY otherwise. Releasing it above puntoDeActivacion deactivates
 * the sibling tabs through the parent controller, then activates this one. A lower release leaves
 * the state unchanged, so the tab eases back. Start must run first because it fetches the
 * RectTransform.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class PestanyaOtros : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
	public enum Orientation { down, up, left, right };

	public Orientation orientation;

	protected RectTransform gui_Transform;
	public float maxY = 100;
	protected Vector2 originaDeltaSize;

	public float minY;
	public float puntoDeActivacion = 50;
	private bool dragging;

	public bool activated;

	public float lerpTime = 5;

	// Use this for initialization
	void Start ()
	{
		gui_Transform = GetComponent<RectTransform>();
		// Kept so subclasses can restore the starting size.
		originaDeltaSize = gui_Transform.sizeDelta;
		// With the pivot near the bottom edge, size changes extend the tab mostly upward.
		gui_Transform.pivot = new Vector2 (0.5f, 0.05f);
	}

	// Update is called once per frame
	void Update ()
	{
		if (!dragging) {
			if (activated) {
			
				// A factor of 5 * deltaTime is about 0.083 per frame at 60 fps.
				gui_Transform.localPosition = Vector2.Lerp (gui_Transform.localPosition, new Vector2 (gui_Transform.localPosition.x, maxY), lerpTime * Time.deltaTime);


			} else {
		
				gui_Transform.localPosition = Vector2.Lerp (gui_Transform.localPosition, new Vector2 (gui_Transform.localPosition.x, minY), lerpTime * Time.deltaTime);
			
			}
		}
	}

	public void OnBeginDrag (PointerEventData eventData)
	{
		dragging = true;
	}

	public void OnDrag (PointerEventData eventData)
	{
		if (orientation == Orientation.down)
			gui_Transform.localPosition += new Vector3 (0, eventData.delta.y);

		if (orientation == Orientation.up)
			gui_Transform.localPosition += new Vector3 (0, -eventData.delta.y);

		if (orientation == Orientation.left)
			gui_Transform.localPosition += new Vector3 (0, eventData.delta.x);

		if (orientation == Orientation.right)
			gui_Transform.localPosition += new Vector3 (0, -eventData.delta.x);

		gui_Transform.localPosition = new Vector2 (gui_Transform.localPosition.x, Mathf.Clamp (gui_Transform.localPosition.y, minY, maxY));



	}

	public void OnEndDrag (PointerEventData eventData)
	{
		if (gui_Transform.localPosition.y > puntoDeActivacion) {
			// Requires a ControladorPestanyas on this object or an ancestor. Siblings are switched
			// off before this tab turns on.
			GetComponentInParent<ControladorPestanyas>().SetActive(this);
			this.SetActivated(true);
		}
	
		dragging = false;
	}

	public virtual void SetActivated (bool valor)
	{
		activated = valor;


	}
}
