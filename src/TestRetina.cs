using UnityEngine;

/// <summary>
/// Every callback is empty, so this component changes nothing at runtime.
/// </summary>
public class TestRetina : MonoBehaviour {

	void Awake () {
	}

	void Start () {
	}

	// Update is called once per frame
	void Update () {
	
	}

}
