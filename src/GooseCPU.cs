/*
 * Computer player that rolls its die automatically after a one-second pause. It moves its piece
 * square by square with a tween sequence, then hands the last step and the landing callback to the
 * piece.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System;
using System.Collections.Generic;

public class GooseCPU : GoosePlayer {

	public const float movimientoFichas = 0.38f;
	public const float esperaEntreMov = 0.1f;
	
	private MyAudioManager _audioManager;
	/// <summary>
	/// Looks up the audio manager by tag on first use and caches it.
	/// </summary>
	private MyAudioManager AudioManager{
		get {
			if (_audioManager == null) {
				_audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<MyAudioManager>();
			}
			return _audioManager;
		}
	}
	
	protected override void TirarDado (Action<int> completionHandler)
	{
		StartCoroutine("TirarDadoCpu", completionHandler);
	}
	
	private IEnumerator TirarDadoCpu(Action<int> completionHandler)
	{
		myCasa.ActivarDadoCpu();
		
		yield return new WaitForSeconds(1);
		
		myCasa.TiradaCpu(completionHandler);
	}
	
	public override void ActivarFichaParaMover (int dado, GooseTable forTable, Action<CasillaScript, Ficha> completionHandler)
	{
		//Calculamos todas las casillas por las que pasa
		List<CasillaScript> posiciones = new List<CasillaScript>();
		Sequence seq = DOTween.Sequence();
		
		// Collects the square for each step from 1 to dado, so dado must be at least 1; the last
		// entry is the destination.
		for(int i = 0; i < dado ; i++)
			posiciones.Add(forTable.getCasilla( this.CalcularCasillaDeDestino(i+1)));
		
		//Movemos la ficha paso por paso
		for(int i = 0; i < posiciones.Count-1 ; i++)
		{
			// Tweens only to the intermediate squares. Example: dado 3 animates two hops of 0.38 s
			// plus a 0.1 s pause each, about 0.96 s, and leaves the third to MoverADestino.
			seq.Append(myFicha.transform.DOMove(posiciones[i].GetFreePosition(myFicha), movimientoFichas, false).SetEase(Ease.InCirc));
			
			seq.AppendCallback(()=>{
				AudioManager.PlayFichaSound();});
			
			seq.AppendInterval(esperaEntreMov);
		}
		
		myFicha.casillaDestino = posiciones[posiciones.Count-1];
		seq.OnComplete(() => {ActivarFichas(completionHandler);});
		
		// Runs at once, while the sequence is still playing.
		ComprobarCalavera (myFicha.casillaDestino.numero);
	}
	
	protected override void ActivarFichas(Action<CasillaScript, Ficha> completionHandler)
	{
		StartCoroutine("ActivarFichasCpu", completionHandler);
	}
	
	private IEnumerator ActivarFichasCpu(Action<CasillaScript, Ficha> completionHandler)
	{
		yield return new WaitForSeconds(esperaEntreMov);
		
		myFicha.SetCompletion(completionHandler);
		myFicha.MoverADestino();
	}
}
