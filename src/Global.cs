/*
 * Keeps game options and per-player settings in static fields only, so they last until the app
 * closes and are not saved. Boolean options are set from ints, with 0 meaning false and any other
 * value true.
 */
using UnityEngine;
using DG.Tweening;

/**
 * 
 * Para no guardar ningún valor de las opciones del juego, etc..
 * Cuando se instancia el juego, la pantalla principal se asegura de que todos los valores son
 * válidos.
 * 
 * */

public static class Global {
	
	//myCheckBoxHandler
	private static bool juegoPorEquipos;
	/// <summary>
	/// Each flag below has a Get method that returns it and a Set method that takes an int.
	/// </summary>
	private static bool americanEdition;
	private static bool primeraFichaFuera;
	private static bool puentesmulticolor;
	private static bool sieteVale12;
	private static bool autoTirarDado;
	
	/// <summary>
	/// Unlike the menu options, this is a runtime flag that is set and read as a bool through
	/// SetMoviendoFicha and GetMoviendoFicha.
	/// </summary>
	private static bool moviendoFicha;
	private static bool dosDados;
	private static string idioma;
	
	//myToggleGroup
	private static int[] tipoDeDado = new int[GooseGame.kNumberOfPlayers];
	/// <summary>
	/// Both arrays hold one entry per seat, so jugador must be 0 to 3.
	/// </summary>
	private static int[] tipoDeJugador = new int[GooseGame.kNumberOfPlayers];
	
	public static string GetIdioma()
	{
		return Global.idioma;
	}
	public static void SetIdioma(string _string)
	{
		Global.idioma = _string;
	}
	
	
	
	public static bool GetJuegoPorEquipos()
	{
		return Global.juegoPorEquipos;
	}
	/// <summary>
	/// Example: passing 1 or -1 enables team play; only 0 disables it.
	/// </summary>
	public static void SetJuegoPorEquipos(int valueIn)
	{
		if(valueIn == 0)
			Global.juegoPorEquipos = false;
		else
			Global.juegoPorEquipos = true;
	}
	
	public static void SetMoviendoFicha(bool valor)
	{
		Global.moviendoFicha = valor;
	}
	public static bool GetMoviendoFicha()
	{
		return Global.moviendoFicha;
	}
	public static bool GetAmericanEdition()
	{
		return Global.americanEdition;
	}
	public static void SetAmericanEdition(int valueIn)
	{
		if(valueIn == 0)
			Global.americanEdition = false;
		else
			Global.americanEdition = true;
	}
	public static bool GetPrimeraFichaFuera()
	{
		return Global.primeraFichaFuera;
	}
	public static void SetPrimeraFichaFuera(int valueIn)
	{
		if(valueIn == 0)
			Global.primeraFichaFuera = false;
		else
			Global.primeraFichaFuera = true;
	}
	public static bool GetPuentesmulticolor()
	{
		return Global.puentesmulticolor;
	}
	public static void SetPuentesmulticolor(int valueIn)
	{
		if(valueIn == 0)
			Global.puentesmulticolor = false;
		else
			Global.puentesmulticolor = true;
	}
	public static bool GetAutoTirar()
	{
		return Global.autoTirarDado;
	}
	/// <summary>
	/// The value is stored in autoTirarDado; the getter and setter names drop the Dado suffix.
	/// </summary>
	public static void SetAutoTirar(int valueIn)
	{
		if(valueIn == 0)
			Global.autoTirarDado = false;
		else
			Global.autoTirarDado = true;
	}
	public static bool GetDosDados()
	{
		return Global.dosDados;
	}
	public static void SetDosDados(int valueIn)
	{
		if(valueIn == 0)
			Global.dosDados = false;
		else
			Global.dosDados = true;
	}
	public static bool GetSieteVale12()
	{
		return Global.sieteVale12;
	}
	public static void SetSieteVale12(int valueIn)
	{
		if(valueIn == 0)
			Global.sieteVale12 = false;
		else
			Global.sieteVale12 = true;
	}
	
	
	
	public static int GetTipoDeDado(int jugador)
	{
		return Global.tipoDeDado[jugador];
	}
	/// <summary>
	/// The value comes first and the player index second; the getter takes only the index.
	/// </summary>
	public static void SetTipoDeDado(int valueIn, int jugador)
	{
		Global.tipoDeDado[jugador] = valueIn;
		
	}
	public static int GetTipoDeJugador(int jugador)
	{
		return Global.tipoDeJugador[jugador];
	}
	public static void SetTipoDeJugador(int valueIn, int jugador)
	{
		Global.tipoDeJugador[jugador] = valueIn;
	}
	
	/// <summary>
	/// Returns the given seconds unchanged; no scaling is applied.
	/// </summary>
	public static float CalcularTiempoReal(float segundos)
	{
		return segundos;
	}
	
}
