using UnityEngine;

/// <summary>
/// Draws the particles on the Foreground sorting layer.
/// </summary>
public class ParticleSortLayers : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = "Foreground";
	}
}
