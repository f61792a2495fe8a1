/*
 * Starts a player's card animation for cartaID, passing this object's square number.
 */
using UnityEngine;

public class CartelShower : MonoBehaviour {
	
	public GameThemePack.Cards cartaID;
	
	public void MostrarCartel(GoosePlayer player)
	{
		player.tarjetaJugador.IniciarAnimacionCarta(cartaID, this.GetComponent<CasillaScript>().numero);
	}
}
