/*
 * Turns the wheel over 2 s to one of four quarter-turn angles relative to its starting z: 0
 * returns to the start, 2 is 180° past it.
 */
using UnityEngine;
using DG.Tweening;

public class Rueda : MonoBehaviour {

	float initialRotation;

	float[] elements = new float[4];

	void Awake () {
		elements[0] = 90f;
		elements[1] = 180f;
		elements[2] = 270f;
		elements[3] = 360f;
		initialRotation = gameObject.transform.rotation.eulerAngles.z;
	}

	public void RotateToElement(int element) {
		gameObject.transform.DORotate(new Vector3(0f,0f, elements[element] + initialRotation - 90f), 2, RotateMode.Fast).SetEase(Ease.OutCubic);
	}
}
