using UnityEngine;

public class CasillaOca : CasillaScript {
	
	public int casillaDestinoNormal;
	public int casillaDestinoPico;
	
	/// <summary>
	/// Goose square: jumps to the next goose and grants another roll.
	/// </summary>
	public override void DoExtraThing (Ficha _ficha, System.Action<bool> completionHandler)
	{
		GameObject.FindGameObjectWithTag("AudioManager").GetComponent<MyAudioManager>().PlayOcaSound();
		
		CasillaScript casillaScriptDestino = FindNextOca();
		
		//Muevo el la ficha a la casilla de destino
		_ficha.MoverACasilla(casillaScriptDestino);
		
		//Quito la ficha de esta casilla
		RestaFichasQueAlbergo(_ficha);
		
		//Añado la ficha de esta casilla
		casillaScriptDestino.SumaFichasQueAlbergo(_ficha);
		
		completionHandler(true);
	}
	
	private CasillaScript FindNextOca()
	{
		GooseGame goose = GameObject.FindGameObjectWithTag("Script").GetComponent<GooseGame>();
		
		// ocaDefault picks the normal destination; otherwise the alternative "pico" destination
		// set in the inspector.
		if(GameOptionsPacket.lastValidPacket.ocaDefault)
			return goose.gooseTable.getCasilla(this.casillaDestinoNormal);
		else
			return goose.gooseTable.getCasilla(this.casillaDestinoPico);
	}
}
