using UnityEngine;

/// <summary>
/// Skull square: sends the token back to square 1 and ends the turn.
/// </summary>
public class Calavera : CasillaScript {
	
	private int casillaDestino = 1;
	
	public override void DoExtraThing (Ficha _ficha, System.Action<bool> completionHandler)
	{
		//Muevo el la ficha a la casilla de destino
		CasillaScript casillaScriptDestino = FindCasillaDestino();
		// The move is started before the occupancy lists change, so GetFreePosition on the
		// destination sees the token as not yet placed there.
		_ficha.MoverACasilla(casillaScriptDestino);
		
		//Quito la ficha de esta casilla
		RestaFichasQueAlbergo(_ficha);
		
		//Añado la ficha de esta casilla
		casillaScriptDestino.SumaFichasQueAlbergo(_ficha);
		
		// false means the player does not roll again.
		completionHandler(false);
	}
	
	private CasillaScript FindCasillaDestino()
	{
		GooseGame goose = GameObject.FindGameObjectWithTag("Script").GetComponent<GooseGame>();
		
		return goose.gooseTable.getCasilla(casillaDestino);
	}
}
