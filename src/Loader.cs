using UnityEngine;

/// <summary>
/// Loads the scene at build index 1 as soon as it starts.
/// </summary>
public class Loader : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Application.LoadLevel(1);
	}

}
