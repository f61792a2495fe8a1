/*
 * Finds the touch with the given fingerId and returns its screen position, or zero, converted to
 * world space unless inWorldPoints is false.
 */
using UnityEngine;

public static class HybridInput  {

	public static Vector3 GetInputPosition(int dedo, bool inWorldPoints = true) {

		Vector3 worldPoint = Vector3.zero;

		foreach(Touch t in Input.touches) {
			if ( t.fingerId == dedo ) {
				worldPoint = t.position;
				break;
			}
		}

		return inWorldPoints? Camera.main.ScreenToWorldPoint(worldPoint) : worldPoint;
	}
}
