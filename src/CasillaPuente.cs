using UnityEngine;

public class CasillaPuente : CasillaScript {
	
	public int casillaDestino;
	
	/// <summary>
	/// Bridge square: jumps to casillaDestino and grants another roll.
	/// </summary>
	public override void DoExtraThing (Ficha _ficha, System.Action<bool> completionHandler)
	{	
		//Muevo el la ficha a la casilla de destino
		CasillaScript casillaScriptDestino = FindCasillaDestino();
		_ficha.MoverACasilla(casillaScriptDestino);
		
		//Quito la ficha de esta casilla
		RestaFichasQueAlbergo(_ficha);
		
		//Añado la ficha de esta casilla
		casillaScriptDestino.SumaFichasQueAlbergo(_ficha);
		
		completionHandler(true);
	}
	
	private CasillaScript FindCasillaDestino()
	{
		GooseGame goose = GameObject.FindGameObjectWithTag("Script").GetComponent<GooseGame>();
		
		return goose.gooseTable.getCasilla(casillaDestino);
	}
}
