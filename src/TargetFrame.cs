using UnityEngine;

public class TargetFrame : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Set in Awake so the 60 fps target applies before any Start runs.
		Application.targetFrameRate = 60;
	}

}
