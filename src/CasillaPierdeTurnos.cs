/*
 * Adds numeroDeTurnosPerdidos skipped turns to the landing player, waits three seconds, then
 * reports false so play passes to the next player.
 */
using UnityEngine;
using System.Collections;

public class CasillaPierdeTurnos : CasillaScript {
	
	public int numeroDeTurnosPerdidos = 1;
	
	public override void DoExtraThing (Ficha _ficha, System.Action<bool> completionHandler)
	{
		_ficha.player.SumarTurnosSinJugar( numeroDeTurnosPerdidos );
		
		StartCoroutine("waitForSecWithCompletion", completionHandler);
	}
	
	private IEnumerator waitForSecWithCompletion(System.Action<bool> completion)
	{
		yield return new WaitForSeconds(3);
		
		completion (false);
	}
}
