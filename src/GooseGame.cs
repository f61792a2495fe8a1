/*
 * Runs a match: builds the board, creates human and CPU players from the last menu options or from
 * a saved game, picks who starts, and loops roll, move and square effect until someone wins.
 * Control passes through callbacks: TirarDado asks the player for a roll, and ActivarFichas moves
 * the piece and calls the landed square's DoExtraThing. That call's result either repeats the roll
 * or goes to SiguienteTurno. The game is saved with ES2 after each roll and each turn change, and
 * the save is deleted on a win.
 */
using UnityEngine;
using System.Collections;

public class GooseGame : MonoBehaviour {
	
	public const int kNumberOfPlayers = 4;
	
	private const float esperaWin = 2.2f;
	
	public tk2dSprite tablero;
	public tk2dSprite bordeDerecho;
	public tk2dSprite bordeIzquierdo;
	public AudioClip initSound;
	
	public CartelWin cartelWin;
	public CartelWin cartelLose;
	public GameObject confettiPrefab;
	
	public GooseTable gooseTable {get; private set;}
	private System.Collections.Generic.List<GoosePlayer> players;
	private GoosePlayer playerInTurn;
	/// <summary>
	/// Starting square for each seat in a new game; LoadSavedGame replaces these with the saved
	/// squares before players are made.
	/// </summary>
	private int[] initialSquares = new int[]{1,1,1,1};
	
	// Use this for initialization
	void Start () {
		GameObject.FindGameObjectWithTag("AudioManager").GetComponent<MyAudioManager>().PlaySoundEffect(initSound,1.0f);
		
		// gooseTable must exist before initPlayers or LoadSavedGame look up squares.
		initObjects();
		
		LoadTableroPack();
		
		if (!SavedGamesHelper.HasSavedGame()) {
			initPlayers();
			StartCoroutine("QuienSaca");
		}
		else {
			LoadSavedGame();
		}
	}
	
	private void LoadTableroPack(){
		//Tablero pack
		tablero.SetSprite(GameThemePack.currentGameTheme.tablero);
		bordeDerecho.SetSprite(GameThemePack.currentGameTheme.bordeSprite);
		bordeIzquierdo.SetSprite(GameThemePack.currentGameTheme.bordeSprite);
	}
	
	private void initObjects()
	{
		gooseTable = ScriptableObject.CreateInstance<GooseTable>();
		gooseTable.Init();
	}
	
	private void initPlayers()
	{
		GameOptionsPacket gameOptions = GameOptionsPacket.lastValidPacket;
		
		players = new System.Collections.Generic.List<GoosePlayer>();
		
		// Seats that are neither Player nor CPU are skipped, so players can hold fewer than four
		// entries and a list index need not match seat number i.
		for(int i = 0; i < kNumberOfPlayers; i++)
		{
			GoosePlayer p;
			PlayerInfo pack = gameOptions.playersInfo[i];
			var casillaInicio = gooseTable.getCasilla(initialSquares[i]);
			
			if(pack.playerType == PlayerMenuPrincipal.PlayerType.Player)
			{
					p = new GameObject("Player", typeof(GoosePlayer)).GetComponent<GoosePlayer>();
			}
			else if(pack.playerType == PlayerMenuPrincipal.PlayerType.CPU)
			{
				p = new GameObject("Player", typeof(GooseCPU)).GetComponent<GooseCPU>();
				pack.name = "CPU";
			}
			else {
				continue;
			}
			
			p.initPlayer(casillaInicio, i, pack.diceSelected);
			p.SetPlayerName(pack.name);
			players.Add(p);
			p.tarjetaJugador.SetColorInstantly(false);
		}
	}
	
	private void LoadSavedGame()
	{
		// The saved options must replace lastValidPacket before initPlayers reads it.
		GameOptionsPacket.lastValidPacket = ES2.Load<GameOptionsPacket> ("sPACKET");
		
		for (int i = 0; i < kNumberOfPlayers; i++)
			initialSquares[i] = ES2.Load<int> ("GPCasilla"+i.ToString ());
		
		initPlayers();
		
		// pINTURN holds a PlayerColor, so the lookup is by color, not by list position.
		playerInTurn = getPlayerByNumber(ES2.Load<int> ("pINTURN"));
		playerInTurn.tarjetaJugador.SetColorWithFade(true, 0.5f, null);
		
		for (int i = 0; i < players.Count; i++)
		{
			// Turn counts are stored by list index, so they match only while players are built in
			// the same order as when saved.
			int turnos = ES2.Load<int> ("GPTurnos"+i.ToString());
			players[i].SumarTurnosSinJugar(turnos);
			
			//NoTiene turno aun, toca cartel de pierde turnos
			if(turnos > 0)
			{
				CartelShower cartelShower = players[i].GetCasillaScript().gameObject.GetComponent<CartelShower>();
				if(cartelShower != null)
					cartelShower.MostrarCartel(players[i]);
			}
		}
		
		bool withDado = ES2.Load<bool> ("WithDadoNumber");
		
		// A save made after a roll resumes by moving with that number; otherwise the player in
		// turn rolls again.
		if (withDado) 
		{
			int dado = ES2.Load<int> ("DadoNumber");
			ActivarFichas(dado);
			
			if (!(playerInTurn is GooseCPU)) 
			{
				string title = DradaniaLocalizator.Instance.GetLocalizedString("gameupdate.titlemover");
				string message = DradaniaLocalizator.Instance.GetLocalizedString("gameupdate.bodymover");
				string finalMessage = string.Format(message, dado);
				
				MyAlert.CreateAlert(title, finalMessage, null);
			}
		} else { 
			TirarDado ();
        }
	}
	
	private void SaveGame(bool withDadoNumber, int dadoNumber = -1)
	{
		ES2.Save<bool>(true, "SG");
		ES2.Save<GameOptionsPacket>(GameOptionsPacket.lastValidPacket, "sPACKET");
		ES2.Save(playerInTurn.PlayerColor, "pINTURN");
		
		ES2.Save (withDadoNumber, "WithDadoNumber");
		ES2.Save (dadoNumber, "DadoNumber");
		
		for (int i = 0; i < players.Count; i++)
			ES2.Save(players[i].TurnosSinJugar, "GPTurnos"+i.ToString());
		
		// Seats with no player save square 0, so every GPCasilla key from 0 to 3 is written.
		for (int i = 0; i < kNumberOfPlayers; i++) {
			GoosePlayer p = getPlayerByNumber(i);
			if(p!=null)
				ES2.Save (p.GetCasilla (), "GPCasilla"+i.ToString());
			else 
				ES2.Save (0, "GPCasilla" + i.ToString());
		}
	}
	
	private GoosePlayer getPlayerByNumber(int number) {
		foreach (var player in players) {
			if(player.PlayerColor==number)
				return player;
		}
		return null;
	}
	
    private IEnumerator QuienSaca()
    {	
		int firstPlayer = Random.Range(0, players.Count);
		playerInTurn = players[firstPlayer];
        float time = .1f;
        int i = 0;
        // Keeps cycling until at least 15 steps have run and the index lands on the chosen player,
        // with each wait 1.2 times the last. Example: with 4 players and firstPlayer 2 it stops at
        // i = 18, after 18 highlights.
        while (i % players.Count != firstPlayer || i < 15)
        {
			MyAudioManager.Instance.PlayerClick();
			players[i % players.Count].tarjetaJugador.SetColorInstantly(true);
            yield return new WaitForSeconds(time);
            time *= 1.2f;
			players[i % players.Count].tarjetaJugador.SetColorInstantly(false);
            
			i++;
        }
        MyAudioManager.Instance.PlayerClick();
		playerInTurn.tarjetaJugador.SetColorInstantly(true);
		yield return new WaitForSeconds(0.1f);
        StartCoroutine("TirarDado");
    }
	
    private void TirarDado()
    {	
		// A win is checked before every roll, including a repeated one.
		if (playerInTurn.HaGanado())
		{
			StartCoroutine(Ganar());
			return;   
		}
		
		//TirarDado
        playerInTurn.TirarDadoWithCompletionHandler(
			(int numeroDado) => {
				// A result of 0 skips the move and goes straight to the next turn.
				if (numeroDado == 0) {
					SiguienteTurno();
				}
				else
				{
					//Guardamos a este jugador como el que ha tirado dado
					SaveGame(true, numeroDado);
					// The save just above records this number, so a reload resumes this move
					// instead of rolling again.
					ActivarFichas(numeroDado);
				}
			}
		);
    }
	
	private void ActivarFichas(int dado)
	{
		playerInTurn.ActivarFichaParaMover (dado, this.gooseTable, (casilla, ficha) => {
			// The card is shown before the square's effect runs.
			CartelShower cartelShower = casilla.gameObject.GetComponent<CartelShower>();
			//Si exite un cartel, se le muestra al jugador que pisa por encima
			if(cartelShower != null)
				cartelShower.MostrarCartel(ficha.player);
			
			//Le comunicamos a la casilla que ficha la ha pisado
			casilla.DoExtraThing (ficha,
			                      (rollAgain) => {
				playerInTurn.HideActualDice();
				// Squares such as CasillaOca, CasillaPuente and CasillaDados pass true and give
				// another roll; the base square and penalty squares pass false.
				if (!rollAgain) {	//Si casilla penalizante:
					SiguienteTurno(); //Turno siguiente
				} else {
					TirarDado(); //Se vuelve a tirar el dado
				}
			}
			);
		});
	}
	
	private void SiguienteTurno(){
        if (!playerInTurn.HaGanado())
            CambiarASiguienteJugador();
        else
        {
			StartCoroutine(Ganar());
            //Gana
        }
    }
	
	private void CambiarASiguienteJugador(){
        int nuevoJugador = players.IndexOf(playerInTurn) + 1;
        // Wraps around; for example, with 3 players, index 2 is followed by 0.
        if (nuevoJugador >= players.Count) nuevoJugador = 0;

		playerInTurn.tarjetaJugador.SetColorWithFade(false, 0.5f, null);
		playerInTurn = players[nuevoJugador];
		// Saving and rolling wait for the fade to finish, so the save records the new player in
		// turn.
		playerInTurn.tarjetaJugador.SetColorWithFade(true, 0.5f, () => {
			SaveGame(false);
			TirarDado();
		});
	}
	
	private IEnumerator Ganar()
	{
		// The saved game is removed before prizes and panels are handled.
		SavedGamesHelper.DeleteSavedGame();
		
		// Win or loss depends only on whether the last player in turn is a CPU; prize amounts come
		// from the human and CPU counts.
		int humans = GameOptionsPacket.lastValidPacket.GetNumberOfHumans();
		int cpus = GameOptionsPacket.lastValidPacket.GetNumberOfPlayers() - humans;
		
		//Si la ultima ficha no ha sido una CPU
		//Mostramos cartel de victoria
		if(!(playerInTurn is GooseCPU))
		{
			int picodolars = PrizeCalculator.CalculateWinPrize(humans, cpus);
			MonederoTienda.Instance.InsertPicos(picodolars);
			PlayerStats.SumarJuegosGanados();
			MyAudioManager.Instance.PlayGanar();
			
			yield return new WaitForSeconds(esperaWin);
			
			Instantiate(confettiPrefab);
			
			cartelWin.PutPicoDolars(picodolars);
			// The panel is placed at anchored position zero before it animates.
			cartelWin.gameObject.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			cartelWin.Animar();
		}
		else //Si has perdido con la ultima ficha
		{
			int picodolars = PrizeCalculator.CalculateLosePrize(humans, cpus);
			MonederoTienda.Instance.InsertPicos(picodolars);
			MyAudioManager.Instance.PlayPerder();
			
			yield return new WaitForSeconds(esperaWin);
			
			cartelLose.PutPicoDolars(picodolars);
			cartelLose.gameObject.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			cartelLose.Animar();
		}
		
		yield break;
	}
	
	public void VolverAlMenuPrincipal()
	{
		// The scene name must be set before the preloader scene is loaded.
		Preloader.SceneToLoad = "MENU";
		
		Application.LoadLevel ("PRELOADER");
	}
}
