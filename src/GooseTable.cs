/*
 * Indexes every object tagged Casilla by its numero into a 65-slot array once Init runs;
 * getStartSquare gives square 1, or null before Init.
 */
using UnityEngine;



public class GooseTable: ScriptableObject {

	CasillaScript[] casillas;

	public void Init() {
		RellenarCasillas();
	}

	private void RellenarCasillas() {
		GameObject[] casillaObjects = GameObject.FindGameObjectsWithTag("Casilla");
		casillas = new CasillaScript[65];

		foreach (GameObject casilla in casillaObjects) {
			CasillaScript s = casilla.GetComponent<CasillaScript>();
			casillas[s.numero] = s;
		}
	}

	public CasillaScript getStartSquare() {
		if (casillas == null)
			return null;

		return casillas[1];
	}

	public CasillaScript getCasilla(int numero) {
		return casillas[numero];
	}

}
