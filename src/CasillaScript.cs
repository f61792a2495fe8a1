/*
 * Base board square that tracks up to four pieces in fixed slots, each slot paired with an offset
 * along the square's right axis. Landing behaviour comes from DoExtraThing, which by default ends
 * the turn; subclasses override it or GetFreePosition.
 */
using UnityEngine;
using DG.Tweening;

public class CasillaScript : MonoBehaviour {
	
	private const float velocidadDeMovimiento = 0.8f;
	
    public int numero;
    protected float[] posicionesFichas;			//Distancias de referencia al centro de la casilla
    protected Ficha[] fichas;
	private Ease myEaseType = Ease.InOutExpo;
	
	/// <summary>
	/// Subclasses that override Awake must call this, or the slot arrays stay null.
	/// </summary>
	protected virtual void Awake(
	) {
		float distanceToCenter = 0.5f;
		posicionesFichas = new float[4];
		posicionesFichas[0] = 0;
		posicionesFichas[1] = -distanceToCenter;
		posicionesFichas[2] = distanceToCenter;
		// Slots 0 to 3 sit at offsets 0, -0.5, +0.5 and -0.75.
		posicionesFichas[3] = -distanceToCenter - distanceToCenter/2;
		fichas = new Ficha[4];
    }
	
	public void SumaFichasQueAlbergo(
		Ficha _ficha
	) {
        // Takes the first empty slot; if all four are full the piece is not stored, though its
        // casilla still points here.
        for (int i = 0; i < 4; i++)
            if (this.fichas[i] == null)
            {
                this.fichas[i] = _ficha;
                break;
            }
		
		_ficha.casilla = this;
    }
	
	public void RestaFichasQueAlbergo(
		Ficha _ficha
	) {
        for (int i = 0; i < 4; i++)
            if (this.fichas[i] != null && this.fichas[i] == _ficha)
            {
				this.fichas[i] = null;
				break;
            }
    }
	
    public int DevolverNumero(
    ) {
        return numero;
    }
	
	public void Reorganizar(
	) {
		for (int i = 0; i < 4; i++)
		{
			fichas[i].AnimateParticles(true);
			// Uses all four slots and lines them up at 0, 0.4, 0.8 and 1.2 along right.
			fichas[i].gameObject.transform.DOLocalMove(this.transform.right*0.4f*i + this.transform.position, velocidadDeMovimiento, false).SetEase(myEaseType);
		}
	}
	
	public virtual Vector2 GetFreePosition(Ficha ficha)
	{
		// Example: if slots 0 and 1 hold other pieces, slot 2 is used, at +0.5 along right; if
		// every slot holds another piece, the centre is returned.
		for (int i = 0; i < 4; ++i)
		{
			if (fichas[i] == null || fichas[i] == ficha)
			{
				return this.transform.right*posicionesFichas[i] + transform.position;
			}
		}
		return transform.position;
	}
	
	public Vector2 GetFichaPosition(Ficha _ficha)
	{
		for(int i=0; i < 4 ; i++)
		{
			if(fichas[i] != null && fichas[i] == _ficha)
				return this.transform.right*posicionesFichas[i] + transform.position;
		}
		return Vector2.zero;
	}
	
	public virtual void DoExtraThing(Ficha _ficha, System.Action<bool> completionHandler)
	{
		completionHandler(false);
	}
	
}
