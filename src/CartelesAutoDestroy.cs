/*
 * Removes its own game object five seconds after Start through a coroutine.
 */
using UnityEngine;
using System.Collections;

public class CartelesAutoDestroy : MonoBehaviour {
	void Start () {
		StartCoroutine("Destroyer");
	}

	IEnumerator Destroyer () {
		yield return new WaitForSeconds(5f);

		Destroy(gameObject);
	}
}
