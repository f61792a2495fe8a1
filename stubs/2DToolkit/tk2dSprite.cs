// Plain stand-in for 2D Toolkit's tk2dSprite (a renderer): it keeps the name of the sprite set.
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
	public string spriteName;

	public void SetSprite(string newSpriteName) {
		spriteName = newSpriteName;
	}
}
