/*
 * Sets 60 fps and loads stats, then picks quality level 1 on screens taller than 768 pixels and
 * loads Title.
 */
using UnityEngine;

public class Initializer : MonoBehaviour {

	void Awake() {
		Application.targetFrameRate = 60;
		PlayerStats.LoadStadistics();
	}

	void Start() {

		if (Screen.height > 768) {
			QualitySettings.SetQualityLevel(1);	
		}
		Application.LoadLevel("Title");
	}

	// Update is called once per frame
	void Update () {
	
	}
}
