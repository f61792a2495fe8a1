/*
 * Holds the active theme's card prefabs and board sprite names in a static current theme, and maps
 * a card ID to its prefab.
 */
using UnityEngine;

public class GameThemePack : MonoBehaviour {
	
	private static GameThemePack _currentGameTheme;
	public static GameThemePack currentGameTheme {
		get {
			// Logs an error when no theme is set, but still returns null.
			if(_currentGameTheme == null) {
				Debug.LogError("Error no se ha asignado ningun pack tematico de tableros");
			}
			
			return _currentGameTheme;
		}
		
		set {
			_currentGameTheme = value;
		}
	}
	public enum Cards
	{
		None,
		Puente,
		Posada,
		Dados,
		Pozo,
		Laberinto,
		Prision,
		Calavera
	}
	
	public GameObject puente;
	public GameObject posada;
	public GameObject dados;
	public GameObject pozo;
	public GameObject laberinto;
	public GameObject prision;
	public GameObject calavera;
	
	/// <summary>
	/// These sprite names are applied to the board and both borders when a game starts.
	/// </summary>
	public string tablero;
	public string bordeSprite;
	
	public static GameObject GetCarta(Cards cartaID)
	{
		// Reads the backing field directly, so no error is logged here; Cards.None and any
		// unlisted value fall through to null.
		switch(cartaID)
		{
			case GameThemePack.Cards.Calavera:
				return GameThemePack._currentGameTheme.calavera;
				
			case GameThemePack.Cards.Dados:
				return GameThemePack._currentGameTheme.dados;
			
			case GameThemePack.Cards.Laberinto:
				return GameThemePack._currentGameTheme.laberinto;
			
			case GameThemePack.Cards.Posada:
				return GameThemePack._currentGameTheme.posada;
			
			case GameThemePack.Cards.Pozo:
				return GameThemePack._currentGameTheme.pozo;
				
			case GameThemePack.Cards.Prision:
				return GameThemePack._currentGameTheme.prision;
				
			case GameThemePack.Cards.Puente:
				return GameThemePack._currentGameTheme.puente;
			
		}	//End switch
		
		return null;
	}
}
