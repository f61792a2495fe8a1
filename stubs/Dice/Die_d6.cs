// Small replacement for the dice asset's Die_d6: reads the face from the die's rotation.
using UnityEngine;

public class Die_d6 : MonoBehaviour {
	/// <summary>Outward normal of faces 1 to 6 in the die's own axes; opposite faces add up to 7.</summary>
	static readonly Vector3[] normals = {
		Vector3.up, Vector3.right, new Vector3(0, 0, 1), new Vector3(0, 0, -1), -Vector3.right, -Vector3.up
	};

	/// <summary>The face whose normal points along +z, into the board; 0 when none does within the margin.</summary>
	public int value {
		get {
			for (int i = 0; i < normals.Length; i++)
				if ((transform.rotation * normals[i]).z > 0.9f) return i + 1;
			return 0;
		}
	}
}
