/*
 * The new-game menu screen. CreatePacket reads the toggles and player rows and, as a side effect,
 * sets the static current theme. ComprobarPaquete validates the packet: at least two seats in play
 * and one human. PlayerValueChanged reruns both whenever a player toggle group changes, then shows
 * the error or the prize and gates the start button. Start restores the saved options before the
 * first refresh. Starting saves the options, stores the packet and loads the preloader, which is
 * told to open "GAME".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EnterGame : MonoBehaviour
{
	/// <summary>
	/// Indexed in step with GameOptionsPacket.playersInfo and with the save keys, so it must hold
	/// kNumberOfPlayers rows.
	/// </summary>
	public PlayerMenuPrincipal[] playersMenus = new PlayerMenuPrincipal[GooseGame.kNumberOfPlayers];
	public Toggle picoOca;
	public Toggle dado;
	public Toggle tableroClassic;
	public Toggle tableroEspacial;
	public Toggle tableroOtonyo;
	public GameObject continueButton;

	public Button startButton;
	public GameObject GameThemePackClassic;
	public GameObject GameThemePackAutumm;
	public GameObject GameThemePackSpace;

	public Text informationLabel;
	/// <summary>
	/// An empty value means the last checked packet was valid. UpdateLabel and the start button
	/// both read it.
	/// </summary>
	public string errorMessage;
	/// <summary>
	/// Nothing happens on an invalid packet. A valid one also clears any saved game, so the next
	/// scene begins fresh.
	/// </summary>
	public void StartGameNow()
	{
		GameOptionsPacket packet = CreatePacket();

		if (ComprobarPaquete(packet))
		{
			SaveMenuOptions();
			GameOptionsPacket.lastValidPacket = packet;

			SavedGamesHelper.DeleteSavedGame();

			Preloader.SceneToLoad = "GAME";
			Application.LoadLevel("PRELOADER");
		}
	}

	/// <summary>
	/// The rules run in order and the first failure's message wins. One human alone gives a count
	/// of 1, which is below 2, so "alert.dosplayers" is shown.
	/// </summary>
	private bool ComprobarPaquete(GameOptionsPacket packet)
	{
		if (packet.GetNumberOfPlayers() < 2)
		{
			errorMessage = DradaniaLocalizator.Instance.GetLocalizedString("alert.dosplayers");
			return false;
		}
		if (packet.GetNumberOfHumans() < 1)
		{
			errorMessage = DradaniaLocalizator.Instance.GetLocalizedString("alert.unhuman");
			return false;
		}
		
		errorMessage = string.Empty;
		return true;
	}

	/// <summary>
	/// Skips validation and keeps the saved game that the preloaded scene can resume.
	/// </summary>
	public void ContinueGameNow()
	{
		SaveMenuOptions();

		Preloader.SceneToLoad = "GAME";
		Application.LoadLevel("PRELOADER");
	}

	GameOptionsPacket CreatePacket()
	{
		GameOptionsPacket packet = new GameOptionsPacket();

		// A toggle that is on selects the non-default rule, hence the negation.
		packet.ocaDefault = !picoOca.isOn;
		packet.dadoDefault = !dado.isOn;

		// Space wins over autumn. With neither on, classic is used.
		if (tableroEspacial.isOn)
			GameThemePack.currentGameTheme = GameThemePackSpace.GetComponent<GameThemePack>();
		else if(tableroOtonyo.isOn)
			GameThemePack.currentGameTheme = GameThemePackAutumm.GetComponent<GameThemePack>();
		else
			GameThemePack.currentGameTheme = GameThemePackClassic.GetComponent<GameThemePack>();

		for (int i = 0; i < playersMenus.Length; i++)
		{
			packet.playersInfo[i] = playersMenus[i].getPlayerInfo();

		}

		return packet;
	}

	/// <summary>
	/// Options load before the first refresh so the label and button reflect saved choices. The
	/// refresh itself waits until the end of the frame.
	/// </summary>
	IEnumerator Start()
	{
		LoadMenuOptions();
		yield return new WaitForEndOfFrame();
		PlayerValueChanged();
	}

	private void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable keeps the static event from calling a
		// disabled menu.
		PlayerMenuPrincipal.onToogleGroupChanged += PlayerValueChanged;
	}

	private void OnDisable()
	{
		PlayerMenuPrincipal.onToogleGroupChanged -= PlayerValueChanged;
	}

	void PlayerValueChanged()
	{
		GameOptionsPacket packet = CreatePacket();
		ComprobarPaquete(packet);

		// The second argument is the CPU count: for example, 4 seats in play with 1 human pass (1,
		// 3).
		int price = PrizeCalculator.CalculateWinPrize(packet.GetNumberOfHumans(), packet.GetNumberOfPlayers() - packet.GetNumberOfHumans());

		string prizeMessage = DradaniaLocalizator.Instance.GetLocalizedString("optionupdate.prizecalc");

		string message = string.Format(prizeMessage, price);
		UpdateLabel(message);

		startButton.interactable = string.IsNullOrEmpty(errorMessage);
	}

	void UpdateLabel(string message)
	{
		if (string.IsNullOrEmpty(errorMessage))
			informationLabel.text = message;
		else
			informationLabel.text = errorMessage;
	}

	private void LoadMenuOptions()
	{
		// "MenuSaved2" is written alongside every key below. Without it nothing loads and the
		// scene's toggle states stay.
		if (ES2.Exists("MenuSaved2"))
		{
			picoOca.isOn = ES2.Load<bool>("MenuOcaIsOn");
			dado.isOn = ES2.Load<bool>("MenuDadoIsOn");
			tableroClassic.isOn = ES2.Load<bool>("TableroClassic");
			tableroEspacial.isOn = ES2.Load<bool>("TableroEspacial");
			tableroOtonyo.isOn = ES2.Load<bool>("TableroOtonyo");

			// Here classic is tested first and space is the fallback. The first refresh's
			// CreatePacket reassigns the theme anyway.
			if (tableroClassic.isOn)
				GameThemePack.currentGameTheme = GameThemePackClassic.GetComponent<GameThemePack>();
			else if(tableroOtonyo.isOn)
				GameThemePack.currentGameTheme = GameThemePackAutumm.GetComponent<GameThemePack>();
			else
				GameThemePack.currentGameTheme = GameThemePackSpace.GetComponent<GameThemePack>();

			for (int i = 0; i < GooseGame.kNumberOfPlayers; i++)
			{
				// Keys take the form "player" + index + field, such as "player0cpu", and must
				// match SaveMenuOptions.
				playersMenus[i].cpu.isOn = ES2.Load<bool>("player" + i + "cpu");
				playersMenus[i].desactivado.isOn = ES2.Load<bool>("player" + i + "desactivado");
				playersMenus[i].player.isOn = ES2.Load<bool>("player" + i + "player");
				playersMenus[i].inputField.text = ES2.Load<string>("player" + i + "name");

			}
		}

		// Depends only on a saved game existing, not on the menu keys.
		continueButton.SetActive(SavedGamesHelper.HasSavedGame());
	}

	private void SaveMenuOptions()
	{
		ES2.Save<bool>(true, "MenuSaved2");
		ES2.Save<bool>(picoOca.isOn, "MenuOcaIsOn");
		ES2.Save<bool>(dado.isOn, "MenuDadoIsOn");
		ES2.Save<bool>(tableroClassic.isOn, "TableroClassic");
		ES2.Save<bool>(tableroEspacial.isOn, "TableroEspacial");
		ES2.Save<bool>(tableroOtonyo.isOn, "TableroOtonyo");

		for (int i = 0; i < GooseGame.kNumberOfPlayers; i++)
		{
			ES2.Save<bool>(playersMenus[i].cpu.isOn, "player" + i + "cpu");
			ES2.Save<bool>(playersMenus[i].desactivado.isOn, "player" + i + "desactivado");
			ES2.Save<bool>(playersMenus[i].player.isOn, "player" + i + "player");
			ES2.Save<string>(playersMenus[i].inputField.text, "player" + i + "name");
		}
	}
}
