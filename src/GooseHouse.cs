/*
 * Runs one player's dice corner: InitDados makes two copies of a die prefab, and each turn
 * switches to the other copy, fades it in and sets it at dadoPosicion. In a human turn
 * (ActiveHouse) the die spins until dragged, follows the finger and is flung on release; in a CPU
 * turn (ActivarDadoCpu, then TiradaCpu) it is thrown toward the world origin.
 * ComprobarRodadaDeDado waits for it to settle and passes the face value to the callback saved at
 * turn start.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.EventSystems;
using System;

public class GooseHouse : MonoBehaviour,IBeginDragHandler,IDragHandler,IEndDragHandler {

	public int playerNumber;
	public Transform dadoPosicion;
	private const int offsetX = 14;
	private const int offsetY = 11;
	private const int offsetZ = -9;

	private const float tableroXMax = 13.333f;

	private GameObject dado1;
	private GameObject dado2;
	public GameObject dado { get ; private set; }

	public enum Status {OFF, waiting, moving};
	/// <summary>
	/// OFF ignores drags, waiting lets OnBeginDrag start one, and moving makes Update follow the
	/// finger until OnEndDrag throws.
	/// </summary>
	private Status status = Status.OFF;

	/// <summary>
	/// Pointer id of the dragging finger, matched by HybridInput against touch fingerIds; -1 before
	/// any drag.
	/// </summary>
	private int dedo = -1;

	private Vector3 lastPosition = Vector3.zero;
	private Vector3 actualPosition = Vector3.zero;

	/// <summary>
	/// Set by ActiveHouse or TiradaCpu and called by SendDiceResult; rerolls reuse it.
	/// </summary>
	private Action<int> completionHandlerSaved;

	public float potenciaTiradaCpu = 2f;

	void Awake() {
		GetComponent<Collider2D>().enabled = false;
	}

	public void InitialValues() {

		dado.transform.rotation = Quaternion.Euler(new Vector3(UnityEngine.Random.value * 360, UnityEngine.Random.value * 360, UnityEngine.Random.value * 360));
		dado2.transform.rotation = Quaternion.Euler(new Vector3(UnityEngine.Random.value * 360, UnityEngine.Random.value * 360, UnityEngine.Random.value * 360));
	}

	public virtual void InitDados(string dadoID) {

		// InitDados must run before any turn, since the turn methods all dereference dado.
		dado = Instantiate(Resources.Load(dadoID), CrearPosicionDentroDeCasaParaDado(), Quaternion.identity) as GameObject;

		dado.GetComponent<Rigidbody>().maxAngularVelocity = 110f;
		dado1 = dado;

		dado2 = Instantiate(dado);

		InitialValues();
	}

	/// <summary>
	/// Corner per player number, e.g. player 2 gets (14, -11, -9); any other number gives the
	/// origin.
	/// </summary>
	public Vector3 CrearPosicionDentroDeCasaParaDado() {

		switch (playerNumber) {
		case 0 : return new Vector3(-offsetX, offsetY, offsetZ); //Left Up
		case 1 : return new Vector3(-offsetX, -offsetY, offsetZ); //Left Down
		case 2 : return new Vector3(offsetX, -offsetY, offsetZ); //Right Down
		case 3 : return new Vector3(offsetX, offsetY, offsetZ); // Right Up
		default: return Vector3.zero;
		}
	}

	public void OnBeginDrag(PointerEventData eventData) {

		if (status == Status.OFF || status == Status.moving) {
			return;
		}

		GetComponent<Collider2D>().enabled = false;

		// Both history slots start at the die's position, so a release before any Update gives
		// zero velocity.
		actualPosition = lastPosition = dado.transform.position;

		dedo = eventData.pointerId;
		dado.transform.position = Vector3.Lerp(dado.transform.position, WorldCoordenatesFromPixels(HybridInput.GetInputPosition(dedo,false),dado), 0.1f);
		status = Status.moving;
	}

	public void OnDrag(PointerEventData eventData) {

	}

	void Update() {

		// Each frame the die closes 10% of the gap to the finger with x clamped to the board: at x
		// 0 with the finger at x 20 the target is 13.333, so the die moves to 1.3333.
		if (status == Status.moving) {

			//Creo un vector3 con la pos que quiere arrastrar el dado.
			Vector3 posicionObjetivo = WorldCoordenatesFromPixels(HybridInput.GetInputPosition(dedo,false), dado);
			//Le ponemos una limitación al objetivo respecto a la X , no pueda salir del tablero.
			posicionObjetivo.x = Mathf.Clamp(posicionObjetivo.x, -tableroXMax, tableroXMax);
			//Arrastramos el dado, de la pos actual a la posición objetivo.
			dado.transform.position = Vector3.Lerp(dado.transform.position, posicionObjetivo ,0.1f);

			lastPosition = actualPosition;
			actualPosition = dado.transform.position;
		}
	}

	public void OnEndDrag(PointerEventData eventData) {

		lock(this) {
			if (status != Status.moving) {
				return;
			}

			status = Status.OFF;

			// Stops the endless spin tween from ActiveHouse so physics alone moves the die.
			dado.transform.DOKill();

			ActivateDiceForNonKinematic(dado);
			StartCoroutine(ComprobarRodadaDeDado());

			Vector3 velocity = actualPosition - lastPosition;

			// Per-frame displacement over deltaTime gives units per second: 0.2 moved at 1/60 s is
			// 12.
			velocity *= (1f/Time.deltaTime);

			velocity.z = -0.7f;
			float largo = velocity.magnitude;
			// With z fixed at -0.7, the length is capped at 25.5: (30, 40, -0.7) has length about
			// 50 and is scaled to 25.5 in the same direction.
			if( largo > 25.5f ){
				velocity.Normalize();
				velocity *= 25.5f;
			}

			dado.GetComponent<Rigidbody>().AddForce(velocity, ForceMode.Impulse);
			float velocityY = velocity.y;
			// The torque axis is the throw turned a quarter turn in the XY plane, (x, y) to (y,
			// -x), with a random z in ±0.6.
			velocity.y = -velocity.x;
			velocity.x = velocityY;

			velocity.z = UnityEngine.Random.Range (-0.6f,0.6f);
			dado.GetComponent<Rigidbody>().maxAngularVelocity = 1000f;
			dado.GetComponent<Rigidbody>().AddTorque(velocity * 0.1f, ForceMode.Impulse);
		}
	}

	/// <summary>
	/// Unlike ActiveHouse, this leaves the house collider, spin and status alone; TiradaCpu then
	/// performs the throw.
	/// </summary>
	public void ActivarDadoCpu() {

		dado = GetNotUsedDice();
		dado.GetComponent<DiceScript>().PonerACero();
		ShowActualDice();

		dado.transform.position = dadoPosicion.position;
	}

	public void TiradaCpu(Action<int> completionHandler) {

		completionHandlerSaved = completionHandler;

		ActivateDiceForNonKinematic(dado);
		StartCoroutine(ComprobarRodadaDeDado());

		// Aims at the world origin: from (14, 11, -9) the direction is (-14, -11, 9), scaled by
		// 1/deltaTime, z set to -10, then capped at length 15.
		Vector3 velocity = - dado.transform.position;

		velocity *= (1f/Time.deltaTime);

		velocity.z = -10f;
		float largo = velocity.magnitude;
		if( largo > 15f ){
			velocity.Normalize();
			velocity *= 15f;
		}

		dado.GetComponent<Rigidbody>().AddForce(velocity, ForceMode.Impulse);
		float velocityY = velocity.y;
		velocity.y = -velocity.x;
		velocity.x = velocityY;

		velocity.z = UnityEngine.Random.Range (-0.6f,0.6f);
		dado.GetComponent<Rigidbody>().maxAngularVelocity = 1000f;
		dado.GetComponent<Rigidbody>().AddTorque(velocity * 0.1f, ForceMode.Impulse);

	}

	public IEnumerator ComprobarRodadaDeDado() {

		// The 0.5 s pause lets the thrown die start moving before sleep is polled each frame.
		yield return new WaitForSeconds(0.5f);
		while (!dado.GetComponent<Rigidbody>().IsSleeping()) {
			yield return 0;
		}
		DisableActualDice();
		int numeroSacado = dado.GetComponent<Die_d6>().value;
		numeroSacado = DadoAlReves(numeroSacado);
		// A face outside 1–6 maps to 0 and triggers a CPU-style rethrow with the same callback, in
		// human turns too.
		if (numeroSacado == 0) {
			TiradaCpu(completionHandlerSaved);
		}
		else
		SendDiceResult(numeroSacado);
	}


	public void ActiveHouse(Action<int> completionHandler) {

		completionHandlerSaved = completionHandler;
		GetComponent<Collider2D>().enabled = true;

		dado = GetNotUsedDice();
		dado.GetComponent<DiceScript>().PonerACero();
		ShowActualDice();

		dado.transform.position = dadoPosicion.position;
		dado.transform.DORotate(Vector3.right * 360, 1f, RotateMode.WorldAxisAdd).SetEase(Ease.Linear).SetLoops(-1);
		status = Status.waiting;
	}

	/// <summary>
	/// Resets the house to idle before calling back, so a callback that starts the next turn finds
	/// it OFF.
	/// </summary>
	public virtual void SendDiceResult(int result) {

		GetComponent<Collider2D>().enabled = false;
		status = Status.OFF;
		completionHandlerSaved(result);
	}

	/// <summary>
	/// Alternates between the two instances; on the first call dado equals dado1, so dado2
	/// comes first.
	/// </summary>
	private GameObject GetNotUsedDice() {
		return dado == dado1? dado2 : dado1;
	}

	Vector3 WorldCoordenatesFromPixels(Vector2 pixels, GameObject gObject) {
		Vector3 worldPoint = Camera.main.ScreenToWorldPoint(new Vector3(pixels.x, pixels.y, 0));
		return new Vector3(worldPoint.x, worldPoint.y, gObject.transform.position.z);
	}
	private void ActivateDiceForNonKinematic(GameObject dado) {
		dado.GetComponent<Rigidbody>().isKinematic = false;
		dado.GetComponent<Collider>().enabled = true;
		dado.GetComponent<Collider>().isTrigger = false;
	}

	private void DisableActualDice() {
		dado.GetComponent<Rigidbody>().isKinematic = true;
		dado.GetComponent<Collider>().enabled = false;
	}

	public void HideActualDice() {
		MeshRenderer r = dado.GetComponentInChildren<MeshRenderer>();
		r.material.DOFade(0f, 2f);
	}

	private void ShowActualDice() {
		MeshRenderer r = dado.GetComponentInChildren<MeshRenderer>();
		r.material.color = new Color(1,1,1,0f);
		r.material.DOFade(1f, 0.5f).SetEase( Ease.InOutCubic );
	}

	/// <summary>
	/// Maps face n to 7 - n, e.g. 2 to 5; anything outside 1–6 gives 0.
	/// </summary>
	private int DadoAlReves(int numero) {
		int numeroBueno = 0;
		switch (numero) {
		case 0 : break;
		case 1 : numeroBueno = 6; break;
		case 2 : numeroBueno = 5; break;
		case 3 : numeroBueno = 4; break;
		case 4 : numeroBueno = 3; break;
		case 5 : numeroBueno = 2; break;
		case 6 : numeroBueno = 1; break;
		}

		return numeroBueno;
	}

}
