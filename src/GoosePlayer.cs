/*
 * Represents one player on a board where square 63 wins. initPlayer stores the color, spawns the
 * token on its starting square, and binds the GooseHouse with the same playerNumber and the UI
 * card named Tarjeta plus the number. A turn either rolls through the house or, while skip turns
 * remain, reports 0 after a pause. The rolled number then picks the destination, bouncing back
 * past 63, and the token is handed over to move.
 */
using UnityEngine;
using System.Collections;
using System;

public class GoosePlayer : MonoBehaviour {

	/// <summary>
	/// Destination square that plays the laugh sound.
	/// </summary>
	const int casillaCalavera = 58;

	protected Ficha myFicha;
	protected GooseHouse myCasa;
	protected string playerName;

	public TarjetaJugador tarjetaJugador {
		get; private set;
	}

	public int TurnosSinJugar {
		get; private set;
	}

	public int PlayerColor {
		get; private set;
	}

	public void initPlayer(CasillaScript casillaFicha, int playerNumber, string dadoID) {
		// PlayerColor must be set before AsignarCasa, which matches houses by it.
		PlayerColor = playerNumber;
		CrearFicha(casillaFicha, playerNumber);
		AsignarCasa(dadoID);
		TurnosSinJugar = 0;
		string tarjetaJugadorName = "Tarjeta" + playerNumber.ToString();

		tarjetaJugador = GameObject.Find(tarjetaJugadorName).GetComponent<TarjetaJugador>();
	}

	public void CrearFicha(CasillaScript casilla, int playerNumber) {

		string fichaColor = string.Empty;
		Color colorcitoFicha;

		switch (playerNumber) {
		case 2 : fichaColor = "FichaRoja";		colorcitoFicha = Color.red; break;
		case 3 : fichaColor = "FichaVerde";		colorcitoFicha = Color.green; break;
		// Numbers 0–3 choose prefab and tint; any other number loads an empty name and tints
		// black.
		case 1 : fichaColor = "FichaAmarilla";	colorcitoFicha = Color.magenta; break;
		case 0 : fichaColor = "FichaAzul";		colorcitoFicha = Color.blue; break;
		default: colorcitoFicha = Color.black; break;
		}

		UnityEngine.Object prefab = Resources.Load(fichaColor);
		GameObject fichaObject = Instantiate(prefab, casilla.gameObject.transform.position, Quaternion.identity) as GameObject;
		myFicha = fichaObject.GetComponent<Ficha>();
		myFicha.Colorizar(colorcitoFicha);
		myFicha.player = this;
		myFicha.transform.position = casilla.GetFreePosition(myFicha);
		casilla.SumaFichasQueAlbergo(myFicha);
	}

	public void AsignarCasa(string dadoID) {

		GameObject[] casas = GameObject.FindGameObjectsWithTag("Casa");

		foreach (GameObject gObject in casas) {
			GooseHouse gHouse = gObject.GetComponent<GooseHouse>();
			// The first matching house gets the dice; with none, myCasa stays null.
			if ( gHouse.playerNumber == this.PlayerColor) {
				myCasa = gHouse;
				myCasa.InitDados(dadoID);
				break;
			}
		}

	}

	public void SetPlayerName(string name) {
		tarjetaJugador.playerName.text = name;
		playerName = name;
	}

	public string GetPlayerName() {
		return playerName;
	}

	public void TirarDadoWithCompletionHandler(Action<int> completionHandler) {

		if (TurnosSinJugar == 0) {
			TirarDado(completionHandler);
		} else {
			StartCoroutine("PasarTurno", completionHandler);
		}
	}

	protected virtual void TirarDado(Action<int> completionHandler) {
		myCasa.ActiveHouse(completionHandler);
	}

	/// <summary>
	/// Uses up one skip turn with 1 s and 2 s pauses around the card update and sound, e.g. from 2
	/// down to 1; the callback always receives 0.
	/// </summary>
	protected IEnumerator PasarTurno(Action<int> completionHandler) {

		if (TurnosSinJugar > 0) {
			TurnosSinJugar -= 1;

			yield return new WaitForSeconds(1.0f);

			tarjetaJugador.UpdateRuedaJugador(TurnosSinJugar);

			MyAudioManager.Instance.PlayCartelTurnos();

			yield return new WaitForSeconds(2.0f);
		}
		if (TurnosSinJugar == 0) {
			tarjetaJugador.UpdateRuedaJugador(0);
		}
		completionHandler(0);
	}

	public virtual void ActivarFichaParaMover(int dado, GooseTable forTable, Action<CasillaScript, Ficha> completionHandler) {

		CasillaScript nuevaCasilla = forTable.getCasilla(CalcularCasillaDeDestino(dado));
		// The same square, as with the 0 from a skipped turn, completes at once without moving the
		// token.
		if (nuevaCasilla == myFicha.casilla) {
			completionHandler(nuevaCasilla, myFicha);
		} else {
			myFicha.casillaDestino = nuevaCasilla;
			ActivarFichas(completionHandler);
			ComprobarCalavera(nuevaCasilla.numero);
		}
	}

	protected void ComprobarCalavera(int casillaDestinoNumero) {

		if (casillaDestinoNumero == casillaCalavera) {
			GameObject.FindGameObjectWithTag("AudioManager").GetComponent<MyAudioManager>().PlayLaughtSound();
		}
	}

	protected virtual void ActivarFichas(Action<CasillaScript, Ficha> completionHandler) {
		myFicha.ActivarFicha(completionHandler);
	}

	protected int CalcularCasillaDeDestino(int dado) {

		int casillaResultado =  myFicha.casilla.numero + dado;
		if (casillaResultado > 63) {
			// Overshoot bounces back: at 60 a roll of 5 gives 65, then 63 - 2 = 61.
			casillaResultado = 63 - (casillaResultado - 63);
		}

		return casillaResultado;
	}

	public void HideActualDice() {
		myCasa.HideActualDice();
	}

	public void SumarTurnosSinJugar(int turnosSinJugar) {
		// Replaces, rather than adds to, the pending count.
		TurnosSinJugar = turnosSinJugar;

		tarjetaJugador.UpdateRuedaJugador(turnosSinJugar);
	}

	public bool HaGanado() {
		if (myFicha.casilla.numero == 63) {
			return true;
		} else {
			return false;
		}
	}

	public int GetCasilla() {
		return myFicha.casilla.numero;
	}

	public CasillaScript GetCasillaScript() {
		return myFicha.casilla;
	}
}
