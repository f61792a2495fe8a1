/*
 * A vertically sliding drawer driven by drags. While a drag is in progress, OnDrag moves it along
 * y, clamped to minY..maxY. Once released, Update eases it to maxY if it sits above -50, or to
 * minY otherwise. Every frame, the current height sets the content's opacity and the inverse
 * opacity of the arrow image. SetPlayerPanel and SetCpuPanel show one of two panels and fade their
 * header images.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CanvasDrag : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
	public RectTransform gui_Transform;

	public enum Orientation { down, up, left, right };
	public Orientation orientation = Orientation.up;

	public Image flecha;

	public float maxY = 55;
	public float minY = -110;
	private bool dragging;

	public float lerpTime = 0.2f;

	public CanvasGroup content;

	public GameObject panelPlayer;
	public GameObject panelCpu;

	public Image cpuImage;
	public Image playerImage;

	// Use this for initialization
	void Start ()
	{
		SetPlayerPanel ();
	}

	// Update is called once per frame
	void Update ()
	{

		if (!dragging) {
			// The -50 threshold is fixed and independent of minY and maxY, so a drawer released at
			// y = -40 opens and one released at y = -60 closes.
			if (gui_Transform.localPosition.y > -50) {
				// The lerp factor is lerpTime * deltaTime. With 0.2 at 60 fps it is about 0.0033
				// per frame, so the drawer settles slowly and never lands exactly on the target.
				gui_Transform.localPosition = Vector2.Lerp (gui_Transform.localPosition, new Vector2 (gui_Transform.localPosition.x, maxY), lerpTime * Time.deltaTime);
			} else
				gui_Transform.localPosition = Vector2.Lerp (gui_Transform.localPosition, new Vector2 (gui_Transform.localPosition.x, minY), lerpTime * Time.deltaTime);
		}

		UpdatePanelAlpha (gui_Transform.localPosition.y);

	}

	public void OnBeginDrag (PointerEventData eventData)
	{
		dragging = true;
	}

	public void OnDrag (PointerEventData eventData)
	{
		// Only y ever changes: left and right orientations turn the horizontal pointer delta into
		// vertical movement.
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
		dragging = false;
	}

	private void UpdatePanelAlpha (float positionY)
	{
		// Maps y linearly to 0..1 and needs maxY to differ from minY. With the defaults -110 and
		// 55, y = -27.5 gives 0.5, so the content and the arrow are both half transparent.
		float update = (positionY - minY) / (maxY - minY);
		var auxColor = flecha.color;
		auxColor.a = 1 - update;
		flecha.color = auxColor;
		content.alpha = update;
	}

	/// <summary>
	/// Shows the player panel and dims the CPU image to half alpha over one second. It ignores time
	/// scale, so it still fades while the game is paused.
	/// </summary>
	public void SetPlayerPanel ()
	{
		panelPlayer.SetActive (true);
		panelCpu.SetActive (false);
		playerImage.CrossFadeAlpha (1f, 1f, true);
		cpuImage.CrossFadeAlpha (0.5f, 1f, true);

	}

	public void SetCpuPanel ()
	{
		panelPlayer.SetActive (false);
		panelCpu.SetActive (true);
		playerImage.CrossFadeAlpha (0.5f, 0.4f, true);
		cpuImage.CrossFadeAlpha (1f, 0.4f, true);

	}
}
