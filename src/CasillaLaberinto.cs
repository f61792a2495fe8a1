using UnityEngine;
using System.Collections;

public class CasillaLaberinto : CasillaScript {
	
	public AudioClip audioClip;
	/// <summary>
	/// The maze always sends the token to square 30.
	/// </summary>
	private int casillaDestino = 30;
	
	public override void DoExtraThing (Ficha _ficha, System.Action<bool> completionHandler)
	{
		//Muevo el la ficha a la casilla de destino
		CasillaScript casillaScriptDestino = FindCasillaDestino();
		// Spiral tween of 2.8 seconds, while the completion below fires after 2 seconds, before
		// the spiral ends.
		_ficha.transform.doKSpiral(1.0f, 2.8f, casillaScriptDestino.GetFreePosition(_ficha));
		
		//Quito la ficha de esta casilla
		RestaFichasQueAlbergo(_ficha);
		
		//Añado la ficha de esta casilla
		casillaScriptDestino.SumaFichasQueAlbergo(_ficha);
		
		// Started by name so the handler is passed as the coroutine argument; false ends the turn.
		StartCoroutine("waitForSecWithCompletion", completionHandler);
	}
	
	private IEnumerator waitForSecWithCompletion(System.Action<bool> completion)
	{
		yield return new WaitForSeconds(2);
		
		completion (false);
	}
	
	private CasillaScript FindCasillaDestino()
	{
		GooseGame goose = GameObject.FindGameObjectWithTag("Script").GetComponent<GooseGame>();
		
		return goose.gooseTable.getCasilla(casillaDestino);
	}
}
