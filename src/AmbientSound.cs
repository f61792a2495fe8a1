/*
 * Keeps one persistent ambient player. A duplicate destroys itself; otherwise the volume saved
 * with ES2 under AmbientSound is applied and playback starts. The volume is saved again whenever
 * the app pauses or resumes.
 */
using UnityEngine;

public class AmbientSound : MonoBehaviour {

	void Start() {

		if (FindObjectsOfType(GetType()).Length > 1) {
			Destroy(gameObject);
		} else {
			LoadSoundVolume();
			GetComponent<AudioSource>().Play();
		}

		DontDestroyOnLoad(gameObject);
	}

	private void LoadSoundVolume() {
		if (ES2.Exists("AmbientSound")) {
			GetComponent<AudioSource>().volume = ES2.Load<float>("AmbientSound");
		} 
	}

	void SaveSound() {
		ES2.Save<float>(GetComponent<AudioSource>().volume, "AmbientSound");
	}

	void OnApplicationPause( bool paused ) {
		SaveSound();
	}
}
