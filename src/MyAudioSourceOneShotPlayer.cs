/*
 * Holds a single inspector-assigned clip and has no behaviour.
 */
using UnityEngine;

public class MyAudioSourceOneShotPlayer : MonoBehaviour {

	public AudioClip clip;
}
