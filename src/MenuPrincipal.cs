/*
 * Slides menu panels on and off screen by setting their anchored positions, parking hidden panels
 * two canvas-widths or canvas-heights away and placing the shown one at zero. Start parks the
 * panels; on the first Start of a run, canvasOne is left in place for two seconds before Start2
 * moves it away, shows the welcome panel and runs the Facebook login check from saved ES2 keys.
 */
using UnityEngine;
using DG.Tweening;

public class MenuPrincipal: MonoBehaviour {
	public RectTransform canvasOneRectTransform;
	public RectTransform panelWelcomeRect;
	public RectTransform panelOptions;
	public RectTransform panelInfo;
	public RectTransform panelShop;
	public GameObject LoginScreen;
	public Canvas rootCanvas;
	private Rect canvasSize;
	public float transitionTime = 5.0f;
	Ease easeType = Ease.InOutQuart;

	/// <summary>
	/// Static, so it keeps its value across scene loads and only the first Start is delayed.
	/// </summary>
	static bool primeraVez = true;

	void Awake(){
	}
		
	void Start(){
		canvasSize = rootCanvas.pixelRect;

		// With a 1920-pixel-wide canvas, this puts the panel at x = 3840, off the right edge.
		panelOptions.anchoredPosition = new Vector3 (canvasSize.width * 2.0f, 0);
		panelWelcomeRect.anchoredPosition = new Vector3 (canvasSize.width * 2.0f, 0);
		panelInfo.anchoredPosition = new Vector3 (0, -canvasSize.height * 2.0f);
		panelShop.anchoredPosition = new Vector3 (0, canvasSize.height * 2.0f);

		if (primeraVez) {
			primeraVez = false;
			Invoke("Start2",2.0f);
		} else {
			canvasOneRectTransform.anchoredPosition = new Vector2 (-canvasSize.width * 2.0f, 0.0f);
			panelWelcomeRect.anchoredPosition = Vector2.zero;
		}
	}

	void Start2(){
		canvasOneRectTransform.anchoredPosition = new Vector2 (-canvasSize.width * 2.0f, 0.0f);
		panelWelcomeRect.anchoredPosition = Vector2.zero;
		WelcomeScreenStartded();
	}

	void WelcomeScreenStartded(){
		// A saved value of false stops here; a missing key or true goes on to the login step.
		if (ES2.Exists ("FacebookDisabled")) {
			bool loadedValue = ES2.Load<bool> ("FacebookDisabled");
			if (loadedValue == false) {
				return;
			}
		}
		if (!ES2.Exists ("FacebookAutomaticOn")) {
			LoginScreen.SetActive(true);
		} else {
			ProfileManager.Instance.LogIn ();
		}

	}

	/// <summary>
	/// Saves the flag that WelcomeScreenStartded reads.
	/// </summary>
	public void UseFacebook(bool facebool){
		ES2.Save (facebool, "FacebookDisabled");
	}

	public void EnterOptions(){
		panelWelcomeRect.anchoredPosition = new Vector3 (-canvasSize.width * 2.0f, 0.0f);
		panelOptions.anchoredPosition = Vector2.zero;
	}

	public void EnterInfo(){
		// Info rises from below, so the welcome panel leaves upward.
		panelWelcomeRect.anchoredPosition = new Vector3 (0, canvasSize.height * 2.0f);
		panelInfo.anchoredPosition = new Vector3 (0, 0);
	}

	public void EnterShop(){
		panelWelcomeRect.anchoredPosition = new Vector3 (0, -canvasSize.height * 2.0f);
		panelShop.anchoredPosition = new Vector3 (0, 0);
	}

	/// <summary>
	/// Each Hide method returns its panel to the spot Start gave it and recentres the welcome
	/// panel.
	/// </summary>
	public void HideOptions(){
		panelOptions.anchoredPosition = new Vector3 (canvasSize.width * 2.0f, 0.0f);
		panelWelcomeRect.anchoredPosition = new Vector3 (0.0f, 0.0f);
	}

	public void HideShop(){
		panelShop.anchoredPosition = new Vector3 (0, canvasSize.height * 2.0f);
		panelWelcomeRect.anchoredPosition = new Vector3 (0, 0);
	}

	public void HideCredits(){
		panelInfo.anchoredPosition = new Vector3 (0, -canvasSize.height * 2.0f);
		panelWelcomeRect.anchoredPosition = new Vector3 (0, 0);
	}

}
