/*
 * Lets a player drag a game piece onto its destination square, or sends it back to its current
 * square. ActivarFicha stores a completion callback, makes the piece draggable and starts a
 * pulsing tint. While dragging, the piece follows the pointer that began the drag on every frame.
 * On release, a drop close enough to the destination moves the piece there and transfers it
 * between the two squares' counts. The callback then runs after VelocidadMovimiento seconds.
 * pAnimator is only set in Colorizar, and ActivarFicha relies on it.
 */
using UnityEngine;
using System.Collections;
using System;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class Ficha : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{

	public float VelocidadMovimiento = 1f;

	private const float minimoDestino = 1.5f;
	private const float minimoDestinoCasillaFinal = 3f;
	
	private GameObject fondoFicha;
	public CasillaScript casilla { get; set; }
	public CasillaScript casillaDestino { get; set; }
	public GoosePlayer player { get; set; }
	private Vector3 lastPosition;
	private bool fichaMovible;
	private bool arrastrando;
	private GameObject HAZ;
	private ParticleAnimator pAnimator;
	private SpriteRenderer spriteRenderer;
	/// <summary>
	/// Pointer id that owns the current drag, or -1 when there is none; releases from other
	/// pointers are ignored.
	/// </summary>
	private int dedo = -1;
	
	private Action<CasillaScript, Ficha> completionHandlerSaved;

	void Awake()
	{
		spriteRenderer = GetComponent<SpriteRenderer> ();
	}
	
	public void OnDrag (PointerEventData eventData)
	{
	}
	
	public void OnBeginDrag (PointerEventData eventData)
	{		
		// Ignores drags while the piece is not activated or is already being dragged.
		if (fichaMovible && !arrastrando) {
			arrastrando = true;
			dedo=eventData.pointerId;
			StartCoroutine("Dragging");
		}
	}

	IEnumerator Dragging()
	{
		Vector3 position = Vector3.zero;
		while (arrastrando) {
			position = HybridInput.GetInputPosition(dedo, true);
			// Flattens depth to 0 so the piece stays on the 2D board plane.
			position.z = 0f;
			this.transform.position = position;
			yield return null;
		}
	}
	
	public void OnEndDrag (PointerEventData eventData)
	{
		if (eventData.pointerId != dedo) {
			return;
		}

		arrastrando = false;

		dedo=-1;

		if (CheckDistanceToDestination ()) {
			MoverADestino ();
		} else {
			VolverAMiCasilla ();
		}
		
		DestruirEstrellitas ();
	}
	public void MoverACasilla(CasillaScript casilla)
	{
		AnimateParticles(true);
		this.gameObject.transform.DOMove(casilla.GetFreePosition(this), 0.8f, false).OnComplete(() => {
			AnimateParticles(false);
		});
	}
	
	public void VolverAMiCasilla()
	{
		AnimateParticles(true);
		this.gameObject.transform.DOMove(casilla.GetFichaPosition(this), 0.8f, false).OnComplete(() => {
			AnimateParticles(false);
		});
	}

	private bool CheckDistanceToDestination()
	{
		float minimo = minimoDestino;


		float distanciaADestino = Vector3.Distance (this.transform.position, casillaDestino.transform.position);
		float distanciaAMiCasilla = Vector3.Distance (this.transform.position, casilla.transform.position);

		// Square 63 gets a wider drop radius of 3 units instead of 1.5.
		if (casillaDestino.numero == 63)
		{
			minimo = minimoDestinoCasillaFinal;
		}

		// For example, a drop 1.2 from the destination and 2 from its own square moves the piece;
		// a drop at 1.2 and 1.0 sends it back.
		if(distanciaADestino < minimo && distanciaADestino < distanciaAMiCasilla) {
			return true;
		}
		return false;

	}


	public void MoverADestino()
	{
		DesactivarCollider ();
		MoverACasilla (casillaDestino);
		casilla.RestaFichasQueAlbergo (this);
		casillaDestino.SumaFichasQueAlbergo (this);
		
		// The callback waits VelocidadMovimiento seconds rather than for the 0.8-second tween to
		// complete.
		Invoke ("EsperarMovimiento", VelocidadMovimiento);
	}
	
	void EsperarMovimiento ()
	{
		this.completionHandlerSaved (this.casillaDestino, this);
		// Cleared after the callback so each destination is used once.
		this.casillaDestino = null;
	}

	public void SetCompletion(Action<CasillaScript, Ficha> completionHandler)
	{
		this.completionHandlerSaved = completionHandler;
	}

	void DestruirEstrellitas()
	{
		GameObject[] objetos = GameObject.FindGameObjectsWithTag("Estrellita");
		
		foreach (GameObject obj in objetos){
			Destroy(obj);
		}
	}
	
	void ActivarCollider()
	{
		GetComponent<Collider2D>().enabled = true;
	}

	void DesactivarCollider()
	{
		GetComponent<Collider2D>().enabled = false;
	}

	
	public void ActivarFicha(Action<CasillaScript, Ficha> completionHandler)
	{
		this.completionHandlerSaved = completionHandler;
		pAnimator.GetComponent<ParticleEmitter>().emit = true;
		fichaMovible = true;
		ActivarCollider ();
		spriteRenderer.color = Color.white;
		// Darkens the tint to 0.4 below white and back again, looping forever.
		spriteRenderer.DOColor(new Color(Color.white.r - 0.4f, Color.white.g - 0.4f, Color.white.b - 0.4f), 1f).SetLoops(-1, LoopType.Yoyo);
	}
	
	public void Colorizar(Color color)
	{
		pAnimator = this.transform.GetChild(0).gameObject.GetComponent<ParticleAnimator>();
	}

	public void AnimateParticles(bool animate)
	{
		if(pAnimator != null)
			pAnimator.GetComponent<ParticleEmitter>().emit = animate;
	}
}
