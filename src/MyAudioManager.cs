/*
 * Plays game sound effects as one-shots on a single AudioSource, reached through a lazily found
 * Instance; numbered effects index clips loaded from Audio/Buenos in Awake, and token sounds pick
 * at random from Audio/Ficha.
 */
using UnityEngine;

public class MyAudioManager : MonoBehaviour {

	public AudioClip ocaSound;
	public AudioClip preCalaveraSound;
	public AudioClip cartelTurnos;
	public AudioClip click;
	public AudioClip puente;
	public AudioClip ganar;
	public AudioClip perder;

	static MyAudioManager _instance;
	AudioSource aSource;
	UnityEngine.Object[] aClips;
	UnityEngine.Object[] aFichaClips;

	/// <summary>
	/// Caches the first MyAudioManager found in the scene; it stays null and searches again on each
	/// access if there is none.
	/// </summary>
	public static MyAudioManager Instance {
		get {
			if ( _instance == null) {
				_instance =  FindObjectOfType(typeof(MyAudioManager)) as MyAudioManager;
				
			}
			
			return _instance;
		}
	}

	private void Awake() {

		aSource = GetComponent<AudioSource>();
		aClips = Resources.LoadAll("Audio/Buenos");
		aFichaClips = Resources.LoadAll("Audio/Ficha");
	}

	public void PlaySoundEffect(int soundEffectNumber) {
		PlaySoundEffect(soundEffectNumber, 1f);
	}

	public void PlaySoundEffect(int soundEffectNumber, float volume) {

		// Effect 1 is swapped at random for 1, 12 or 13, since the integer Range upper bound is
		// exclusive.
		if (soundEffectNumber == 1) {
			int[] variantes = new int[3] {1,12,13};
			soundEffectNumber = variantes[UnityEngine.Random.Range(0, variantes.Length) ];
		} 

		// Numbers at or past the clip count only log a warning.
		if (soundEffectNumber >= aClips.Length) {
			Debug.Log("Warning: Estas intentado reproducir un clip que no existe");
		} else {
			aSource.PlayOneShot((AudioClip) aClips[soundEffectNumber] , volume);
		}
	}

	public void PlaySoundEffect(AudioClip fx, float volume) {
		aSource.PlayOneShot(fx, volume);
	}

	public void PlayFichaSound() {

		int a = UnityEngine.Random.Range(0, aFichaClips.Length);

		aSource.PlayOneShot((AudioClip) aFichaClips[a] , 0.6f);
	}

	public void PlayOcaSound() {
		aSource.PlayOneShot(ocaSound, 0.6f);
	}

	public void PlayLaughtSound() {
		aSource.PlayOneShot(preCalaveraSound, 1.0f);
	}

	public void PlayCartelTurnos() {
		aSource.PlayOneShot(cartelTurnos, 0.5f);
	}
	public void PlayerClick() {
		aSource.PlayOneShot(click, 0.5f);
	}

	public void PlayGanar() {
		aSource.PlayOneShot(ganar, 0.8f);
	}

	public void PlayPerder() {
		aSource.PlayOneShot(perder, 0.8f);
	}
}
