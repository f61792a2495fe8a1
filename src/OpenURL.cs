/*
 * Hands the given URL string to Application.OpenURL.
 */
using UnityEngine;

public class OpenURL : MonoBehaviour {
	public void OpenStringURL(string URL) {
		Application.OpenURL(URL);
	}
}
