using UnityEngine;

public class TEST : MonoBehaviour {

	public float forceValue = 1f;

	// Use this for initialization
	void Start () {
		// Test script that starts a single spiral tween on this transform once, at start.
		transform.doKSpiral(5f, 5f, new Vector3(10,0,0));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
