/*
 * Plays menu one-shot effects on its AudioSource; the first instance to start becomes the static
 * Instance, and any later one logs and destroys itself.
 */
using UnityEngine;

public class MenuSoundEffectPlayer : MonoBehaviour {

	private AudioSource source;
	public static MenuSoundEffectPlayer Instance {get;set;}

	public AudioClip compraClip;
	public AudioClip candadoFX;

	// Use this for initialization
	protected void Start () {
		if (Instance != null) {
			Debug.Log("Hay dos reproductures de FX en el menu a la vez");
			Destroy(gameObject);
		} else {
			Instance = this;
		}

		source = GetComponent<AudioSource>();
	}

	public void PlayFX(AudioClip clip, float volume = 1f) {
		source.PlayOneShot(clip, volume);
	}

	public void PlayCompraClip() {
		PlayFX(compraClip, 1);
	}

	public void PlayCandadoOpen() {
		PlayFX(candadoFX, 1);
	}
}
