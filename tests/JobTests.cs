// One test a job of shared/JOBS.md, each run from its start as the host program runs it.
using System;
using System.IO;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class JobTests {

	/// <summary>
	/// Saving three wins between App.Boot and App.Restart means the pWon value that
	/// PlayerStats.WonGames must report at the end can only come from the restarted run reading it
	/// back.
	/// </summary>
	[Fact]
	public void BootGoesThroughTitleToTheMenu() {
		App.Boot();
		ES2.Save(3, "pWon");
		App.Restart();
		Assert.Equal("Boot", Host.scene);
		// Each Host.Run(0) is expected to move exactly one scene forward, first from Boot to Title
		// and then from Title to MENU.
		Host.Run(0);
		Assert.Equal("Title", Host.scene);
		Host.Run(0);
		Assert.Equal("MENU", Host.scene);
		Assert.Equal(60, Application.targetFrameRate);
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		Assert.Equal(3, PlayerStats.WonGames);
	}

	[Fact]
	public void MenuShowsWelcomeAfterTwoSecondsThenPanels() {
		App.Boot();
		// At 1.5 seconds the Play button is still reported off screen; one more second, 2.5 in
		// total, is past the two-second welcome delay, so the login text must be showing by then.
		Assert.Contains("off screen", App.Do("wait 1.5", "click Play"));
		Assert.Contains("text LoginText", App.Do("wait 1", "look"));
		App.Do("click LoginNo");
		Assert.DoesNotContain("LoginText", App.Do("look"));
		Assert.Contains("text StartLabel", App.Do("click Play", "look"));
		Assert.Contains("text PlayLabel", App.Do("click OptionsBack", "look"));
		Assert.Contains("text CreditsLinkLabel", App.Do("click Credits", "look"));
		// Console output is redirected only around the CreditsLink click so the OpenURL line it
		// prints can be captured, and the previous writer is put back right after.
		TextWriter stdout = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		App.Do("click CreditsLink");
		Console.SetOut(stdout);
		Assert.Contains("OpenURL https://example.org/credits", printed.ToString());
		Assert.Contains("text PlayLabel", App.Do("click InfoBack", "look"));
		Assert.Contains("text GiftLabel", App.Do("click Store", "look"));
		Assert.Contains("text PlayLabel", App.Do("click ShopBack", "look"));
		// Loading MENU again directly checks that a reloaded menu opens on the main panel, where
		// the Play label shows after a short wait.
		Application.LoadLevel("MENU");
		Assert.Contains("text PlayLabel", App.Do("wait 0.1", "look"));
	}

	[Fact]
	public void TextsComeFromTheLanguageFileWithEnglishForOthers() {
		// Sets LANG to a Spanish locale for a single App.Menu call and restores the earlier value
		// in finally, so a failing menu start cannot leave the locale set for later tests.
		void MenuInSpanish() {
			string lang = Environment.GetEnvironmentVariable("LANG");
			Environment.SetEnvironmentVariable("LANG", "es_ES.UTF-8");
			try {
				App.Menu();
			} finally {
				Environment.SetEnvironmentVariable("LANG", lang);
			}
		}
		// With no Spanish.txt on disk, the Spanish locale falls back to English: the language
		// name, the shop text, the English logo sprite, and Undefined for a key that no file has.
		MenuInSpanish();
		Assert.Equal("English", DradaniaLocalizator.Instance.language);
		Assert.Equal("Shop", App.Text("StoreText"));
		Assert.Equal("logo_english", App.Get<Image>("Logo").sprite.name);
		Assert.Equal("Undefined", DradaniaLocalizator.Instance.GetLocalizedString("no.such.key"));

		// A language file saved with Windows line endings.
		string spanish = Path.Combine(AppContext.BaseDirectory, "Resources", "Lang", "Spanish.txt");
		// Each entry is key;text[] ended by a carriage return and line feed; the final check
		// expects exactly Tienda, so the text must be read back without the trailing carriage
		// return.
		File.WriteAllText(spanish, "menu.play;Jugar[]\r\nmenu.shop;Tienda[]\r\n");
		try {
			MenuInSpanish();
		} finally {
			// Deleting the file in finally means later tests again see only the English fallback.
			File.Delete(spanish);
		}
		Assert.Equal("Tienda", App.Text("StoreText"));
	}

	[Fact]
	public void SetupShowsThePrizeOrTheErrorAndKeepsTheChoices() {
		App.Menu();
		App.Do("click Play");
		// The default seats, one human and one CPU, give 10 picodollars, matching the
		// PrizeCalculator row (1, 1) → 10 in RuleTests; switching seat 1 off leaves one player,
		// which replaces the prize line with the error and disables Start.
		Assert.Equal("Win this game to earn 10 picodollars.", App.Text("Information"));
		App.Do("toggle Seat1Off");
		Assert.Equal("At least two players are needed.", App.Text("Information"));
		Assert.False(App.Get<Button>("Start").interactable);
		// Making seat 1 human restores two players, so Start works and half a second later the
		// host is in GAME.
		App.Do("toggle Seat1Human", "type Seat1Name Bea", "toggle DadoRule", "click Start", "wait 0.5");
		Assert.Equal("GAME", Host.scene);
		// After a restart the setup panel must show the same toggles and name; two humans and no
		// CPU now give 5, matching the row (2, 0) → 5.
		App.Restart();
		App.Do("wait 2.5", "click LoginNo", "click Play");
		Assert.True(App.Get<Toggle>("Seat1Human").isOn);
		Assert.True(App.Get<Toggle>("DadoRule").isOn);
		Assert.Equal("Bea", App.Get<InputField>("Seat1Name").text);
		Assert.Equal("Win this game to earn 5 picodollars.", App.Text("Information"));
	}

	[Fact]
	public void NewGameBuildsTheBoardAndDrawsTheFirstPlayer() {
		App.Menu();
		App.Do("click Play", "type Seat0Name Ana", "click Start");
		// Start passes through PRELOADER first, and a single 0.1 second wait is enough to reach
		// GAME.
		Assert.Equal("PRELOADER", Host.scene);
		App.Do("wait 0.1");
		Assert.Equal("GAME", Host.scene);
		// With nothing bought, the classic board and border sprites are used, both tokens start on
		// square 1, and seat 1 shows as CPU.
		Assert.Equal("board_classic", App.Get<tk2dSprite>("Board").spriteName);
		Assert.Equal("border_classic", App.Get<tk2dSprite>("BorderLeft").spriteName);
		Assert.Equal(1, App.Square("FichaAzul"));
		Assert.Equal(1, App.Square("FichaAmarilla"));
		Assert.Equal("Ana", App.Text("Tarjeta0Name"));
		Assert.Equal("CPU", App.Text("Tarjeta1Name"));
		Assert.Equal(4, Object.FindObjectsOfType(typeof(Die_d6)).Length);
		// After five seconds exactly one line of the look output starts with lit, meaning exactly
		// one player card is highlighted as the drawn first player.
		Assert.Equal(1, App.Do("wait 5", "look").Split('\n').Count(l => l.StartsWith("lit")));
	}

	[Fact]
	public void HumanFlingsTheDieAndDragsTheTokenToItsSquare() {
		App.Resume(human: 20, cpu: 1);
		// Dragging House0 to 0,0 flings the die and three seconds lets it settle; the token is
		// then dragged to 20 plus the face, for example face 4 gives Square24, and its collider is
		// off afterwards.
		App.Do("drag House0 0,0", "wait 3");
		int face = App.Face(0);
		Assert.InRange(face, 1, 6);
		App.Do("drag FichaAzul Square" + (20 + face));
		Assert.Equal(20 + face, App.Square("FichaAzul"));
		Assert.False(App.Get<Collider2D>("FichaAzul(Clone)").enabled);
	}

	[Fact]
	public void CpuThrowsAndMovesByItself() {
		App.Resume(human: 1, cpu: 20, inTurn: 1);
		// Polls in 0.1 second steps for at most 100 rounds, about ten seconds, until the yellow
		// token leaves square 20; it must then stand on 20 plus the CPU die face.
		for (int i = 0; i < 100 && App.Square("FichaAmarilla") == 20; i++) App.Do("wait 0.1");
		Assert.Equal(20 + App.Face(1), App.Square("FichaAmarilla"));
	}

	[Fact]
	public void GooseSquareJumpsToTheNextGooseAndRollsAgain() {
		// A forced roll of 4 from square 1 ends on the goose square 5, which sends the token on to
		// 9; the card of seat 0 stays lit and House0 is enabled again for the extra roll.
		App.Resume(human: 1, cpu: 1, roll: 4);
		Assert.Equal("You rolled a 4. Drag your token to its square.", App.Text("AlertText"));
		App.Do("drag FichaAzul Square5", "wait 2");
		Assert.Equal(9, App.Square("FichaAzul"));
		Assert.Contains("lit Tarjeta0", App.Do("look"));
		Assert.True(App.Get<Collider2D>("House0").enabled);
	}

	[Fact]
	public void AHumanWinPaysCountsAndGoesBackToTheMenu() {
		App.Resume(human: 60, cpu: 1, roll: 3);
		// From 60 a roll of 3 reaches 63 exactly; the wallet goes from 100 to 110 with the 10
		// picodollar prize, pWon becomes 1 and the saved game is removed.
		App.Do("click OK", "drag FichaAzul Square63", "wait 4");
		Assert.Equal(110, MonederoTienda.Instance.Picodolares);
		Assert.Equal(1, ES2.Load<int>("pWon"));
		Assert.False(SavedGamesHelper.HasSavedGame());
		Assert.Equal("You win!", App.Text("WinBannerTitle"));
		Assert.Equal("You won 10 picodollars!", App.Text("WinBannerPicos"));
		Assert.NotNull(GameObject.Find("Confetti(Clone)"));
		App.Do("click WinBannerMenu");
		Assert.Equal("PRELOADER", Host.scene);
		App.Do("wait 0.1");
		Assert.Equal("MENU", Host.scene);
	}

	[Fact]
	public void ContinueResumesTheSavedGameWithItsPendingRoll() {
		App.Menu();
		// Without a saved game the menu has no Continue button.
		Assert.Null(GameObject.Find("Continue"));
		App.Do("click Play", "toggle Seat1Human", "click Start", "wait 12");
		// With two humans, whichever card is lit after the draw tells whose die to throw.
		int seat = App.Do("look").Contains("lit Tarjeta0") ? 0 : 1;
		App.Do("drag House" + seat + " 0,0", "wait 3");
		int face = App.Face(seat);
		// The restart comes after the throw but before the token moves, so Continue must bring
		// back the same turn and the same rolled face, and the move from square 1 lands on 1 plus
		// that face.
		App.Restart();
		App.Do("wait 2.5", "click LoginNo", "click Continue", "wait 0.2");
		Assert.Equal("GAME", Host.scene);
		Assert.Contains("lit Tarjeta" + seat, App.Do("wait 1", "look"));
		Assert.Equal(string.Format("You rolled a {0}. Drag your token to its square.", face), App.Text("AlertText"));
		string token = seat == 0 ? "FichaAzul" : "FichaAmarilla";
		App.Do("click OK", "drag " + token + " Square" + (1 + face));
		Assert.Equal(1 + face, App.Square(token));
	}

	[Fact]
	public void SoundsPlayAndTheMusicVolumeIsKept() {
		App.Menu();
		AudioSource music = App.Get<AudioSource>("AmbientMusic");
		Assert.True(music.isPlaying);
		App.Do("click Play", "click Start", "wait 0.5");
		// The same AudioSource instance is found after switching to GAME, so the ambient music
		// survives the scene change.
		Assert.Same(music, App.Get<AudioSource>("AmbientMusic"));
		Assert.True(App.Get<AudioSource>("AudioManager").isPlaying);
		App.Do("click Pause", "slide Volume 0.3");
		Assert.Equal(0.3f, music.volume);
		// The volume of 0.3 set in the pause panel must survive a pause and a restart of the
		// program.
		App.Do("pause");
		App.Restart();
		App.Do("wait 0.1");
		Assert.Equal(0.3f, App.Get<AudioSource>("AmbientMusic").volume);
	}

	[Fact]
	public void WalletStartsWithAHundredTakesGiftsAndResets() {
		App.Menu();
		App.Do("click Store");
		// The wallet starts at 100; Gift adds 100, and ResetWallet returns it to 100 with only
		// PUNTOS_BLANCO_ID kept in the bought list.
		Assert.Equal("100", App.Text("Picodollars"));
		App.Do("click Gift");
		Assert.Equal("200", App.Text("Picodollars"));
		App.Do("click ResetWallet");
		Assert.Equal("100", App.Text("Picodollars"));
		Assert.Equal(new[] { "PUNTOS_BLANCO_ID" }, ES2.LoadList<string>("comprados"));
	}

	[Fact]
	public void BuyingOpensTheLockAndTheDiceJoinThePickers() {
		App.Menu();
		App.Do("click Store", "click Gift", "click BuyTableroDelEspacio");
		Assert.Equal("Buy TableroDelEspacio?", App.Text("AlertText"));
		App.Do("click Yes", "wait 5");
		// After the gift 200 less the board price leaves 150; the bought item's lock opens, its
		// button turns invisible and stops reacting, and the board lock in setup is gone.
		Assert.Equal("150", App.Text("Picodollars"));
		Assert.Equal("lock_open", App.Get<Image>("BuyTableroDelEspacioLock").sprite.name);
		Assert.Equal(0f, App.Get<CanvasGroup>("BuyTableroDelEspacio").alpha);
		Assert.False(App.Get<Button>("BuyTableroDelEspacio").interactable);
		Assert.Null(GameObject.Find("BoardSpaceLock"));
		App.Do("click BuyDadoColorVerde", "click Yes", "click ShopBack", "click Play");
		DiceScrollList picker = App.Get<DiceScrollList>("Seat0Dice");
		// Buying the green die gives the seat 0 picker two entries.
		Assert.Equal(2, picker.content.childCount);
		App.Do("wait 0.5", "drag Seat0Dice 100,350", "wait 0.5");
		Assert.Equal("DadoColorVerde", ES2.Load<string>("Seat0Dice"));
		// After the drag the picker snaps so its content sits at x = -150, and the chosen die is
		// saved under the seat's key.
		Assert.Equal(-150f, picker.content.localPosition.x, 0.01f);
	}

	[Fact]
	public void PicodollarPacksAnswerUnpaidUnlessATestPays() {
		App.Menu();
		App.Do("click Store", "click BuyPack1");
		// Without paidForTests the pack purchase fails with an alert and the wallet stays at 100.
		Assert.Equal("The purchase could not be completed.", App.Text("AlertText"));
		Assert.Equal(100, MonederoTienda.Instance.Picodolares);
		App.Do("click OK");
		// paidForTests is a static flag, so it is cleared in finally to keep it from leaking into
		// other tests.
		OnePF.OpenIAB.paidForTests = true;
		try {
			App.Do("click BuyPack2");
		} finally {
			OnePF.OpenIAB.paidForTests = false;
		}
		// Pack 2 adds 2000, so 100 becomes 2100.
		Assert.Equal(2100, MonederoTienda.Instance.Picodolares);
		Assert.Equal("2000 picodollars were added to your wallet.", App.Text("AlertText"));
	}

	[Fact]
	public void LoginSyncsTheWalletWithTheCloud() {
		// A fresh directory per run keeps the cloud file of this test apart from other runs.
		string service = Path.Combine(Path.GetTempPath(), "goose-tests", Guid.NewGuid().ToString("N"));
		App.Boot(service: service);
		App.Do("wait 2.5", "click LoginYes");
		Assert.True(Facebook.Unity.FB.IsLoggedIn);
		Assert.True(File.Exists(Path.Combine(service, "oca.json")));
		App.Do("click Store", "click Gift");
		// The cloud entry holds the wallet as picodollars followed by item names, the format built
		// by KDatasetUtils.MakeStringList.
		Assert.Contains("\"200,PUNTOS_BLANCO_ID\"", File.ReadAllText(Path.Combine(service, "oca.json")));
		App.Do("click ResetWallet");
		Assert.Contains("\"100,PUNTOS_BLANCO_ID\"", File.ReadAllText(Path.Combine(service, "oca.json")));
	}

	[Fact]
	public void LockedDiceShowTheWinsStillNeeded() {
		App.Menu();
		App.Do("click Store", "click Gift", "click BuyDadoLoco", "click Yes", "click ShopBack", "click Play");
		// With no wins saved, the bought die still needs three wins; saving three and restarting
		// removes the lock label.
		Assert.Equal("Win 3 more games to unlock.", App.Text("DadoLocoLocked"));
		ES2.Save(3, "pWon");
		App.Restart();
		App.Do("wait 2.5", "click Play");
		Assert.Null(GameObject.Find("DadoLocoLocked"));
	}

	[Fact]
	public void AlertsRunTheirActionOnOkAndCloseOnNo() {
		App.Menu();
		int done = 0;
		// The OK action runs exactly once and the alert object is destroyed; on the yes/no alert,
		// No closes it without running the action, so done stays 1.
		MyAlert.CreateAlert("Title", "Body", () => done++);
		Assert.Equal("Body", App.Text("AlertText"));
		App.Do("click OK", "wait 0.1");
		Assert.Equal(1, done);
		Assert.Null(GameObject.Find("Alert(Clone)"));
		MyAlert.CreateAlertWithYesNo("Title", "Sure?", () => done++);
		App.Do("click No", "wait 0.1");
		Assert.Equal(1, done);
		Assert.Null(GameObject.Find("AlertYesNo(Clone)"));
	}

	[Fact]
	public void PrototypeScreensDragSnapAndSwitchTabs() {
		// Boots the Menu scene, the prototype screens, instead of the normal boot path.
		App.Boot("Menu");
		App.Do("wait 10");
		Assert.Equal(10f, GameObject.Find("Spiral").transform.position.x, 0.5f);
		App.Do("click DragTest", "wait 0.1", "drag SlidePanel 0,-300", "wait 30");
		// Thirty seconds after being dragged 300 down, the panel must have moved back above y =
		// -50 with its content visible again.
		Assert.True(App.Get<RectTransform>("SlidePanel").localPosition.y > -50);
		Assert.True(App.Get<CanvasGroup>("PanelContent").alpha > 0.5f);
		App.Do("click CpuTab");
		Assert.Null(GameObject.Find("PlayerPanel"));
		// Switching to the CPU tab hides the player panel and dims the player tab to alpha 0.5.
		Assert.Equal(0.5f, App.Get<Image>("PlayerTab").color.a);
		App.Do("click Back", "wait 0.1", "click DragTest2", "wait 0.1", "drag TabPlayer 300,-200", "wait 2");
		Assert.True(App.Get<PestanyaOtros>("TabPlayer").activated);
		Assert.Equal(new Vector2(200, 150), App.Get<RectTransform>("TabPlayer").sizeDelta);
		App.Do("drag TabOther -300,-200", "wait 2");
		Assert.True(App.Get<PestanyaOtros>("TabOther").activated);
		Assert.False(App.Get<PestanyaOtros>("TabPlayer").activated);
		// The expected label x is 485, given as a sum, with a tolerance of one unit.
		Assert.Equal(300 + 100 + 75 + 10, App.Get<RectTransform>("TabLabel").localPosition.x, 1f);
	}

	[Fact]
	public void BackgroundEffectsFollowTiltWheelAndConfetti() {
		App.Menu();
		App.Do("tilt 0.5 0", "wait 0.1");
		// A tilt of 0.5 on x moves the background to an anchored x of 10.
		Assert.Equal(10, App.Get<RectTransform>("Background").anchoredPosition.x, 0.1f);
		App.Do("click Play", "click Start", "wait 0.5");
		App.Get<Rueda>("Tarjeta0Wheel").RotateToElement(2);
		App.Do("wait 2.5");
		Assert.Equal(180, App.Get<Transform>("Tarjeta0Wheel").rotation.eulerAngles.z, 1f);
		GameObject confetti = (GameObject)Object.Instantiate(App.Get<GooseGame>("GooseGame").confettiPrefab);
		App.Do("wait 0.1");
		Assert.Equal("Foreground", confetti.GetComponent<Renderer>().sortingLayerName);
		App.Do("wait 5");
		// Unity overloads == so a destroyed object compares equal to null; this checks that the
		// confetti removed itself within five seconds.
		Assert.True(confetti == null);
	}

	[Fact]
	public void LibraryCallsGiveWhatTheirCodeComputes() {
		// The first field is the picodollar count and the rest are items; "7" alone yields one
		// empty item, while the count of "7,a,b" is 3 because the number field is counted too.
		Assert.Equal(new[] { "a", "b" }, KDatasetUtils.GetItems("7,a,b"));
		Assert.Equal(new[] { "" }, KDatasetUtils.GetItems("7"));
		Assert.Equal(7, KDatasetUtils.GetPicoDolars("7,a,b"));
		Assert.Equal(3, KDatasetUtils.GetNumberOfItems("7,a,b"));
		Assert.Equal("5,a,b", KDatasetUtils.MakeStringList(new System.Collections.Generic.List<string> { "a", "b" }, 5));
		Global.SetDosDados(2);
		Assert.True(Global.GetDosDados());
		// The value comes first and the seat second, so seat 3 reads back 2.
		Global.SetTipoDeJugador(2, 3);
		Assert.Equal(2, Global.GetTipoDeJugador(3));
		Assert.Equal(1.5f, Global.CalcularTiempoReal(1.5f));
		App.Boot("Menu");
		Assert.False(SavedGamesHelper.HasSavedGame());
		// The SG key alone decides HasSavedGame, and DeleteSavedGame clears it.
		ES2.Save(true, "SG");
		Assert.True(SavedGamesHelper.HasSavedGame());
		SavedGamesHelper.DeleteSavedGame();
		Assert.False(SavedGamesHelper.HasSavedGame());
		// A touch 45 pixels right of (960, 540) maps to x = 1; an unknown finger with false gives
		// Vector3.zero, and the touches are emptied afterwards so later steps see no touch.
		Input.touches = new[] { new Touch { fingerId = 3, position = new Vector2(960 + 45, 540) } };
		Assert.Equal(1, HybridInput.GetInputPosition(3).x, 0.01f);
		Assert.Equal(Vector3.zero, HybridInput.GetInputPosition(4, false));
		Input.touches = new Touch[0];
		GameObject spiral = new GameObject("Spiral2");
		spiral.transform.doKSpiral(1, 1, new Vector3(0, 5, 0));
		App.Do("wait 3");
		Assert.Equal(5, spiral.transform.position.y, 0.2f);
	}
}
