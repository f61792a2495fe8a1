using UnityEngine;
using System.Collections;

public class CasillaDados : CasillaScript {
	
	public int casillaDestino;
	
	IEnumerator Start ()
	{
		yield return new WaitForEndOfFrame();
	}
	
	public override void DoExtraThing (Ficha _ficha, System.Action<bool> completionHandler)
	{	
		// Only with the default dice rule does the token jump; otherwise it stays, but the player
		// still rolls again.
		if (GameOptionsPacket.lastValidPacket.dadoDefault) {
			//Muevo el la ficha a la casilla de destino
			CasillaScript casillaScriptDestino = FindCasillaDestino();
			_ficha.MoverACasilla(casillaScriptDestino);
			
			//Quito la ficha de esta casilla
			RestaFichasQueAlbergo(_ficha);
			
			//Añado la ficha de esta casilla
			casillaScriptDestino.SumaFichasQueAlbergo(_ficha);
		}
		
		// true in both cases, so landing here always grants another roll.
		completionHandler(true);
	}
	
	private CasillaScript FindCasillaDestino()
	{
		GooseGame goose = GameObject.FindGameObjectWithTag("Script").GetComponent<GooseGame>();
		
		return goose.gooseTable.getCasilla(casillaDestino);
	}
}
