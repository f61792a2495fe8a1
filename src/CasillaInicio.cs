/*
 * Start square: each piece gets a random spot near the centre, not a fixed slot.
 */
using UnityEngine;

public class CasillaInicio : CasillaScript {
	
	private Vector3 RandomizePosition()
	{
		float x_limit = 1.5f;
		float y_limit = 0.7f;
		// Offsets fall within ±1.5 on x and ±0.7 on y.
		float randX = Random.Range(-x_limit, x_limit);
		float randY = Random.Range(-y_limit, y_limit);
		
		return new Vector3(randX,  randY);
	}
	
	public override Vector2 GetFreePosition(Ficha ficha)
	{
		return (Vector2) RandomizePosition() + (Vector2)this.transform.position;
	}
	
}
