/*
 * Keeps the won-games count in ES2 under pWon; load it first, and each win increments and saves at
 * once.
 */
using UnityEngine;

public static class PlayerStats {

	public static int WonGames { get; private set;}

	// Load
	public static void LoadStadistics() {
		if ( ES2.Exists("pWon")) {
			WonGames = ES2.Load<int>("pWon");
		} else {
			SetInitialValues();
		}
	}

	private static void SaveStadistics() {
		ES2.Save<int>(WonGames, "pWon");
	}

	private static void SetInitialValues() {
		WonGames = 0;
	}

	public static void SumarJuegosGanados() {
		WonGames++;
		SaveStadistics();
	}

}
