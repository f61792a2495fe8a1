// The host's part that Unity's scene and prefab files play: each scene and prefab built in code
// from the game's components and wired as the game expects. No game rule lives here.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Goods = ShopItemsAvaliables.VirtualGoods;

/// <summary>
/// Stands in for the game's scene and prefab files by building every scene and prefab in code from
/// the game's components. Register, run once, hands Host factories for the assets looked up by
/// Resources path and for the scene builders. The theme packs and the confetti are assets without a
/// path, and the GAME and MENU builders read them from static fields. Each scene builder starts
/// from Canvas(), lays out UI through the UI, Button, Label, Toggle and Lock helpers, then wires
/// component fields and click listeners. Sounds come from one shared array of named clips that
/// builders pick by index. Images decide what Commands' hit test treats as covering.
/// </summary>
public static class Scenes {
	static bool registered;
	static GameObject classicPack, spacePack, autumnPack, confetti;
	/// <summary>
	/// Forty placeholder clips named clip0 to clip39; the builders below pick fixed slots, such as
	/// 21 to 28 for the game audio manager and the maze, and 30 to 34 for cards, menu and game
	/// sounds.
	/// </summary>
	static AudioClip[] clips = new AudioClip[40];

	/// <summary>Registers the scenes by build index and the assets under Resources, once a run.</summary>
	public static void Register() {
		if (registered) return;
		registered = true;
		for (int i = 0; i < clips.Length; i++) clips[i] = new AudioClip { name = "clip" + i };
		for (int i = 0; i < 4; i++) Host.Asset(() => clips[i], "Audio/Dado/" + i);
		for (int i = 0; i < 3; i++) Host.Asset(() => clips[4 + i], "Audio/Ficha/" + i);
		for (int i = 0; i < 14; i++) Host.Asset(() => clips[7 + i], "Audio/Buenos/" + i);
		// One token prefab for each of the four colours, built by Token under its own name.
		foreach (string ficha in new[] { "FichaAzul", "FichaAmarilla", "FichaRoja", "FichaVerde" }) Host.Asset(() => Token(ficha), ficha);
		// The white dice id and every VirtualGoods name that starts with "Dado".
		string[] dice = new[] { "PUNTOS_BLANCO_ID" }.Concat(Enum.GetNames(typeof(Goods)).Where(n => n.StartsWith("Dado"))).ToArray();
		foreach (string id in dice) {
			// Each dice id gives two assets: the die under its id and its icon under DiceIcons/.
			Host.Asset(() => Die(id), id);
			Host.Asset(() => DiceIcon(id), "DiceIcons/" + id);
		}
		Host.Asset(() => Alert("Alert", false), "Alert");
		Host.Asset(() => Alert("AlertYesNo", true), "AlertYesNo");
		// Kept in fields so BuildMenu can hand each pack to EnterGame.
		classicPack = Host.Asset(() => ThemePack("Classic"));
		spacePack = Host.Asset(() => ThemePack("Space"));
		autumnPack = Host.Asset(() => ThemePack("Autumn"));
		confetti = Host.Asset(() => {
			GameObject g = new GameObject("Confetti", typeof(ParticleSystem), typeof(Renderer), typeof(ParticleSortLayers), typeof(CartelesAutoDestroy));
			return g;
		});

		// The Boot scene holds one object carrying Initializer and InitalConfiguration.
		Host.AddScene("Boot", () => new GameObject("Initializer", typeof(Initializer), typeof(InitalConfiguration)));
		Host.AddScene("MENU", BuildMenu);
		Host.AddScene("Title", () => new GameObject("Loader", typeof(Loader)));
		// The PRELOADER scene is one 100 by 100 spinning image at the middle of a new canvas.
		Host.AddScene("PRELOADER", () => UI("Spinner", Canvas().transform, 0, 0, 100, 100, typeof(Image), typeof(Rotate)));
		Host.AddScene("GAME", BuildGame);
		Host.AddScene("Menu", BuildPrototypeMenu);
		Host.AddScene("drag_test", BuildDragTest);
		Host.AddScene("drag_test2", BuildDragTest2);
	}

	// ---------- helpers ----------

	static GameObject Canvas() {
		// Every scene built through Canvas() gets a camera tagged MainCamera at z -10; Camera.main
		// finds it by that tag, and Commands uses it to place world objects on screen.
		new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" }.transform.position = new Vector3(0, 0, -10);
		return new GameObject("Canvas", typeof(Canvas));
	}

	static RectTransform UI(string name, Transform parent, float x, float y, float w, float h, params Type[] types) {
		GameObject g = new GameObject(name, types);
		// A RectTransform that came with the given types is reused, otherwise one is added.
		RectTransform r = g.GetComponent<RectTransform>() ?? g.AddComponent<RectTransform>();
		// Parenting without keeping the world position makes the anchored position below relative
		// to the parent; a null parent leaves the object at the root, as prefabs are.
		if (parent != null) r.SetParent(parent, false);
		r.anchoredPosition = new Vector2(x, y);
		r.sizeDelta = new Vector2(w, h);
		return r;
	}

	static Button Button(string name, Transform parent, float x, float y, UnityAction click) {
		// The Image makes the button visible to Commands' hit test; the child label has none, so
		// it never counts as covering its button.
		Button b = UI(name, parent, x, y, 160, 60, typeof(Image), typeof(Button)).GetComponent<Button>();
		if (click != null) b.onClick.AddListener(click);
		// The label child is named after the button plus "Label" and shows the button's own name.
		Label(name + "Label", b.transform, 0, 0, name, 150);
		return b;
	}

	static Text Label(string name, Transform parent, float x, float y, string text, float w = 300) {
		Text t = UI(name, parent, x, y, w, 40, typeof(Text)).GetComponent<Text>();
		t.text = text;
		return t;
	}

	static Text Translated(string name, Transform parent, float x, float y, string key) {
		Text t = Label(name, parent, x, y, "");
		// The text starts empty, and the key goes to uGUITextTranslator.
		t.gameObject.AddComponent<uGUITextTranslator>().key = key;
		return t;
	}

	static Toggle Toggle(string name, Transform parent, float x, float y, ToggleGroup group, bool on) {
		Toggle t = UI(name, parent, x, y, 140, 60, typeof(Image), typeof(Toggle)).GetComponent<Toggle>();
		// The group is set before isOn, so the starting state is applied with the group already in
		// place.
		t.group = group;
		t.isOn = on;
		Label(name + "Label", t.transform, 0, 0, name, 130);
		return t;
	}

	/// <summary>An image over an object that blocks touches to it, hidden once the goods are bought.</summary>
	static GameObject Lock(string name, Transform parent, float x, float y, float w, Transform owner, params Goods[] goods) {
		GameObject l = UI(name, parent, x, y, w, 70, typeof(Image)).gameObject;
		// The component that hides the lock goes on the owner, not on the lock, so it stays active
		// after the lock is hidden.
		StoreUGUIGameObjectDisabledIfBought s = owner.gameObject.AddComponent<StoreUGUIGameObjectDisabledIfBought>();
		s.itemsId = goods;
		// A lock added after the controls it sits over comes later in the hit order, so Commands
		// reports those controls as covered by it until the goods are bought.
		s.gOToDisable = l;
		return l;
	}

	// ---------- prefabs ----------

	static GameObject Token(string name) {
		GameObject g = new GameObject(name, typeof(SpriteRenderer), typeof(Collider2D), typeof(Ficha));
		// A new token starts with its collider off, so a touch on it is refused with "doesn't take
		// a touch now".
		g.GetComponent<Collider2D>().enabled = false;
		new GameObject("Particles", typeof(ParticleAnimator), typeof(ParticleEmitter)).transform.SetParent(g.transform);
		return g;
	}

	static GameObject Die(string id) {
		GameObject g = new GameObject(id, typeof(Rigidbody), typeof(Collider), typeof(DiceScript), typeof(Die_d6));
		// The kinematic body keeps the die from moving under physics forces.
		g.GetComponent<Rigidbody>().isKinematic = true;
		new GameObject("Mesh", typeof(MeshRenderer)).transform.SetParent(g.transform);
		return g;
	}

	static GameObject DiceIcon(string id) {
		GameObject g = UI(id, null, 0, 0, 100, 70, typeof(Image)).gameObject;
		// DadoLoco unlocks after 3 wins and DadoAlien after 5; any other die gets no LockedItem.
		int wins = id == "DadoLoco" ? 3 : id == "DadoAlien" ? 5 : 0;
		if (wins > 0) {
			LockedItem l = g.AddComponent<LockedItem>();
			l.winsToUnlock = wins;
			l.blockingText = Label(id + "Locked", g.transform, 0, 0, "", 100);
		}
		return g;
	}

	static GameObject Alert(string name, bool yesNo) {
		// The alert is a full-screen image, so while it is shown it covers whatever lies beneath
		// it in the hit order.
		RectTransform r = UI(name, null, 0, 0, 1920, 1080, typeof(Image), typeof(MyAlert));
		MyAlert alert = r.GetComponent<MyAlert>();
		alert.title = Label("AlertTitle", r, 0, 150, "", 800);
		alert.description = Label("AlertText", r, 0, 50, "", 800);
		// The yes/no alert puts Yes at -150 and No at 150, with No calling DestroyAlert; the plain
		// alert has a single OK in the middle.
		Button(yesNo ? "Yes" : "OK", r, yesNo ? -150 : 0, -150, alert.DoOKAction);
		if (yesNo) Button("No", r, 150, -150, alert.DestroyAlert);
		return r.gameObject;
	}

	static GameObject ThemePack(string theme) {
		GameThemePack pack = new GameObject(theme + "Pack", typeof(GameThemePack)).GetComponent<GameThemePack>();
		// The theme name is lowercased into the sprite names, so "Space" gives "board_space" and
		// "border_space".
		pack.tablero = "board_" + theme.ToLower();
		pack.bordeSprite = "border_" + theme.ToLower();
		// Bridge, Dice, Maze and Skull cards destroy themselves; Inn, Well and Prison cards do
		// not.
		pack.puente = Card(theme, "Bridge", true);
		pack.posada = Card(theme, "Inn", false);
		pack.dados = Card(theme, "Dice", true);
		pack.pozo = Card(theme, "Well", false);
		pack.laberinto = Card(theme, "Maze", true);
		pack.prision = Card(theme, "Prison", false);
		pack.calavera = Card(theme, "Skull", true);
		return pack.gameObject;
	}

	static GameObject Card(string theme, string kind, bool autoDestruible) {
		RectTransform r = UI("Card" + kind, null, 0, 0, 120, 160, typeof(CartaConfigurator));
		CartaConfigurator c = r.GetComponent<CartaConfigurator>();
		c.numero = Label("CardNumber", r, 0, 60, "", 100);
		c.titulo = Label("CardTitle", r, 0, 20, kind, 100);
		c.descripcion = Label("CardText", r, 0, -20, theme + " " + kind, 100);
		c.colorSuperior = UI("CardColour", r, 0, 70, 120, 20, typeof(Image)).GetComponent<Image>();
		c.imagen = UI("CardImage", r, 0, -50, 100, 50, typeof(Image)).GetComponent<Image>();
		// Every card of every theme uses the same clip, slot 30.
		c.sound = clips[30];
		c.autoDestruible = autoDestruible;
		return r.gameObject;
	}

	// ---------- MENU ----------

	static void BuildMenu() {
		Transform canvas = Canvas().transform;
		UI("Background", canvas, 0, 0, 2200, 1300, typeof(Image), typeof(Fondo_Parallax), typeof(Parallax)).GetComponent<Fondo_Parallax>().canvas = canvas.GetComponent<Canvas>();
		MenuPrincipal menu = new GameObject("MenuPrincipal", typeof(MenuPrincipal)).GetComponent<MenuPrincipal>();
		menu.rootCanvas = canvas.GetComponent<Canvas>();
		// The panels carry no Image, so only the controls on them take hits.
		menu.canvasOneRectTransform = UI("Splash", canvas, 0, 0, 1920, 1080);
		Translated("SplashTitle", menu.canvasOneRectTransform, 0, 0, "menu.play");
		RectTransform welcome = menu.panelWelcomeRect = UI("Welcome", canvas, 0, 0, 1920, 1080);
		RectTransform options = menu.panelOptions = UI("Options", canvas, 0, 0, 1920, 1080);
		RectTransform info = menu.panelInfo = UI("Info", canvas, 0, 0, 1920, 1080);
		RectTransform shop = menu.panelShop = UI("Shop", canvas, 0, 0, 1920, 1080);

		// The welcome buttons run down the middle at y 100, 0 and -100, with their translated
		// captions beside them at x -250.
		Button("Play", welcome, 0, 100, menu.EnterOptions);
		Button("Credits", welcome, 0, 0, menu.EnterInfo);
		Button("Store", welcome, 0, -100, menu.EnterShop);
		ImageTransalator logo = UI("Logo", welcome, 0, 350, 400, 120, typeof(ImageTransalator)).GetComponent<ImageTransalator>();
		logo.english = new Sprite { name = "logo_english" };
		logo.catalan = new Sprite { name = "logo_catalan" };
		Translated("PlayText", welcome, -250, 100, "menu.play");
		Translated("CreditsText", welcome, -250, 0, "menu.info");
		Translated("StoreText", welcome, -250, -100, "menu.shop");

		Button("OptionsBack", options, 850, 480, menu.HideOptions);
		Button("InfoBack", info, 850, 480, menu.HideCredits);
		Button("ShopBack", shop, 850, 480, menu.HideShop);
		Button credits = Button("CreditsLink", info, 0, 0, null);
		OpenURL link = credits.gameObject.AddComponent<OpenURL>();
		// The listener is added after OpenURL is attached, so the lambda can use that component.
		credits.onClick.AddListener(() => link.OpenStringURL("https://example.org/credits"));

		// Game setup: seats, rules, boards, Start and Continue.
		EnterGame enter = new GameObject("EnterGame", typeof(EnterGame)).GetComponent<EnterGame>();
		for (int i = 0; i < 4; i++) {
			// Seat rows run downwards from 350 at steps of 150: 350, 200, 50 and -100.
			float y = 350 - 150 * i;
			RectTransform seat = UI("Seat" + i, options, 0, y, 1600, 120, typeof(PlayerMenuPrincipal));
			PlayerMenuPrincipal p = seat.GetComponent<PlayerMenuPrincipal>();
			ToggleGroup group = seat.gameObject.AddComponent<ToggleGroup>();
			p.playerPosition = i;
			// By default seat 0 is human, seat 1 is CPU and seats 2 and 3 are off; the three
			// toggles share the seat's group, so one is on at a time.
			p.desactivado = Toggle("Seat" + i + "Off", seat, -700, 0, group, i > 1);
			p.cpu = Toggle("Seat" + i + "CPU", seat, -550, 0, group, i == 1);
			p.player = Toggle("Seat" + i + "Human", seat, -400, 0, group, i == 0);
			p.inputField = UI("Seat" + i + "Name", seat, -150, 0, 250, 60, typeof(Image), typeof(InputField)).GetComponent<InputField>();
			p.inputField.text = "Player " + (i + 1);
			DiceScrollList list = UI("Seat" + i + "Dice", seat, 300, 0, 300, 80, typeof(Image), typeof(DiceScrollList)).GetComponent<DiceScrollList>();
			list.content = UI("Seat" + i + "DiceContent", list.transform, 0, 0, 100, 70);
			p.scrollList = list;
			// Seat 2 waits on PuestoJugadorRosa and seat 3 on PuestoJugadorVerde; the lock spans
			// the whole row and comes after its toggles, so it covers them.
			if (i >= 2) p.candadoGameobject = Lock("Seat" + i + "Lock", seat, 0, 0, 1600, seat, i == 2 ? Goods.PuestoJugadorRosa : Goods.PuestoJugadorVerde);
			enter.playersMenus[i] = p;
		}
		RectTransform boards = UI("Boards", options, 0, -280, 1600, 100);
		ToggleGroup boardGroup = boards.gameObject.AddComponent<ToggleGroup>();
		// The two rule toggles have no group and start off; the three board toggles share
		// boardGroup, with Classic on.
		enter.picoOca = Toggle("PicoOcaRule", boards, -700, 0, null, false);
		enter.dado = Toggle("DadoRule", boards, -550, 0, null, false);
		enter.tableroClassic = Toggle("BoardClassic", boards, -200, 0, boardGroup, true);
		enter.tableroEspacial = Toggle("BoardSpace", boards, 0, 0, boardGroup, false);
		enter.tableroOtonyo = Toggle("BoardAutumn", boards, 200, 0, boardGroup, false);
		// Each board lock sits at the same x as its toggle and is 150 wide against the toggle's
		// 140, so it covers it.
		Lock("BoardSpaceLock", boards, 0, 0, 150, boards, Goods.TableroDelEspacio);
		Lock("BoardAutumnLock", boards, 200, 0, 150, boards, Goods.TableroAutumm);
		enter.GameThemePackClassic = classicPack;
		enter.GameThemePackSpace = spacePack;
		enter.GameThemePackAutumm = autumnPack;
		enter.informationLabel = Label("Information", options, -300, -420, "", 900);
		enter.startButton = Button("Start", options, 600, -420, enter.StartGameNow);
		// Continue lives on the welcome panel, not the options panel where Start is.
		enter.continueButton = Button("Continue", welcome, 0, -200, enter.ContinueGameNow).gameObject;

		// Wallet, shop, billing and sign-in.
		new GameObject("Wallet", typeof(MonederoTienda));
		Label("Picodollars", shop, -700, 480, "", 200).gameObject.AddComponent<PicoDollarShower>();
		Button("Gift", shop, -400, 480, null).gameObject.AddComponent<Regalo>();
		Button("ResetWallet", shop, -200, 480, () => MonederoTienda.Instance.ReiniciarDatosUsuario());
		OpenIABManager billing = new GameObject("Billing", typeof(OpenIABManager)).GetComponent<OpenIABManager>();
		for (int pack = 1; pack <= 4; pack++) {
			// A copy of the loop variable for the lambda, since a for loop shares one variable
			// across iterations; packs 1 to 4 sit at x -350, -100, 150 and 400.
			int n = pack;
			Button("BuyPack" + n, shop, -600 + 250 * pack, -420, () => billing.BuyPackPicos(n));
		}
		Goods[] goods = (Goods[])Enum.GetValues(typeof(Goods));
		for (int i = 0; i < goods.Length; i++) {
			// Six items to a row, 300 apart across and 200 apart down; item 7 sits at (-450, 100).
			RectTransform b = UI("Buy" + goods[i], shop, -750 + 300 * (i % 6), 300 - 200 * (i / 6), 160, 60, typeof(Image), typeof(CanvasGroup), typeof(StoreUGUIButton));
			StoreUGUIButton store = b.GetComponent<StoreUGUIButton>();
			store.description = Label("Buy" + goods[i] + "Text", b, 0, 50, goods[i].ToString(), 280);
			store.idsAComprar = new[] { goods[i] };
			// Prices cycle through 50, 75, 100, 125 and 150; item 6 costs 75.
			store.precio = 50 + 25 * (i % 5);
			b.GetComponent<Button>().onClick.AddListener(store.BuyItem);
			// A small lock icon sits at the right edge of each buy button, with its open sprite
			// set.
			UI("Buy" + goods[i] + "Lock", b, 60, 0, 30, 30, typeof(Image), typeof(Candado)).GetComponent<Candado>().candadoOpen = new Sprite { name = "lock_open" };
		}
		ProfileManager profile = new GameObject("ProfileManager", typeof(ProfileManager)).GetComponent<ProfileManager>();
		profile.facebookButton = Button("FacebookLogin", welcome, 600, -400, () => ProfileManager.Instance.LogIn()).gameObject;

		// Sound.
		MenuSoundEffectPlayer sounds = new GameObject("MenuSounds", typeof(AudioSource), typeof(MenuSoundEffectPlayer)).GetComponent<MenuSoundEffectPlayer>();
		sounds.compraClip = clips[31];
		sounds.candadoFX = clips[32];
		// The ambient music object is tagged "Ambient".
		GameObject ambient = new GameObject("AmbientMusic", typeof(AudioSource), typeof(AmbientSound)) { tag = "Ambient" };
		ambient.GetComponent<AudioSource>().clip = clips[33];

		// The login prompt, shown over everything.
		RectTransform login = UI("LoginScreen", canvas, 0, 0, 1920, 1080, typeof(Image));
		menu.LoginScreen = login.gameObject;
		Translated("LoginText", login, 0, 100, "menu.login");
		// Yes turns the sign-in choice on, starts the login and hides the prompt; No turns it off
		// and only hides it.
		Button("LoginYes", login, -150, -100, () => { menu.UseFacebook(true); ProfileManager.Instance.LogIn(); login.gameObject.SetActive(false); });
		Button("LoginNo", login, 150, -100, () => { menu.UseFacebook(false); login.gameObject.SetActive(false); });
		// It starts hidden, and Commands' hit test skips it until it is shown.
		login.gameObject.SetActive(false);
	}

	// ---------- GAME ----------

	static readonly int[] geese = { 5, 9, 14, 18, 23, 27, 32, 36, 41, 45, 50, 54, 59 };

	/// <summary>Squares snake across the board in rows of nine, three units apart.</summary>
	public static Vector3 SquarePosition(int n) {
		// For n = 10 the row is 1 and the column 0, which the odd row flips to 8, giving
		// (12,-6,0); square 1 is (-12,-9,0) and square 63 is (12,9,0).
		int row = (n - 1) / 9, col = (n - 1) % 9;
		if (row % 2 == 1) col = 8 - col;
		return new Vector3(-12 + 3 * col, -9 + 3 * row, 0);
	}

	static void BuildGame() {
		Transform canvas = Canvas().transform;
		// The game object is tagged "Script".
		GooseGame game = new GameObject("GooseGame", typeof(GooseGame)) { tag = "Script" }.GetComponent<GooseGame>();
		game.tablero = new GameObject("Board", typeof(tk2dSprite)).GetComponent<tk2dSprite>();
		game.bordeDerecho = new GameObject("BorderRight", typeof(tk2dSprite)).GetComponent<tk2dSprite>();
		game.bordeIzquierdo = new GameObject("BorderLeft", typeof(tk2dSprite)).GetComponent<tk2dSprite>();
		game.initSound = clips[34];
		game.confettiPrefab = confetti;
		MyAudioManager audio = new GameObject("AudioManager", typeof(AudioSource), typeof(MyAudioManager)) { tag = "AudioManager" }.GetComponent<MyAudioManager>();
		audio.ocaSound = clips[21];
		audio.preCalaveraSound = clips[22];
		audio.cartelTurnos = clips[23];
		audio.click = clips[24];
		audio.puente = clips[25];
		audio.ganar = clips[26];
		audio.perder = clips[27];

		for (int n = 1; n <= 63; n++) {
			// Each of the 63 squares is tagged "Casilla" and placed with SquarePosition; numero is
			// set once Square has chosen its component.
			GameObject square = new GameObject("Square" + n) { tag = "Casilla" };
			square.transform.position = SquarePosition(n);
			CasillaScript s = Square(square, n);
			s.numero = n;
		}

		for (int i = 0; i < 4; i++) {
			GameObject house = new GameObject("House" + i, typeof(Collider2D), typeof(GooseHouse)) { tag = "Casa" };
			// The houses sit at the corners: 0 at (-14,11), 1 at (-14,-11), 2 at (14,-11) and 3 at
			// (14,11).
			house.transform.position = new Vector3(i < 2 ? -14 : 14, i == 0 || i == 3 ? 11 : -11, 0);
			GooseHouse h = house.GetComponent<GooseHouse>();
			h.playerNumber = i;
			h.dadoPosicion = new GameObject("House" + i + "Dice").transform;
			h.dadoPosicion.SetParent(house.transform, false);
			// The die slot sits one unit nearer the camera than its house.
			h.dadoPosicion.localPosition = new Vector3(0, 0, -1);

			// Each player card takes the screen corner that matches its house, at plus or minus
			// 800 across and 300 up or down.
			RectTransform card = UI("Tarjeta" + i, canvas, i < 2 ? -800 : 800, i == 0 || i == 3 ? 300 : -300, 260, 200, typeof(TarjetaJugador));
			TarjetaJugador t = card.GetComponent<TarjetaJugador>();
			t.playerName = Label("Tarjeta" + i + "Name", card, 0, 70, "", 240);
			t.cartaPos = UI("Tarjeta" + i + "Slot", card, 0, -20, 120, 160);
			t.rueda = UI("Tarjeta" + i + "Wheel", card, 90, -20, 60, 60, typeof(Image), typeof(Rueda)).GetComponent<Rueda>();
			t.colorete = UI("Tarjeta" + i + "Colour", card, -90, -20, 60, 60, typeof(Image)).GetComponent<Image>();
			t.colorEsperando = new Color(0.5f, 0.5f, 0.5f);
			// Grey means waiting and this colour means playing; Commands' look command prints a
			// card as lit when its colour patch matches colorJugando.
			t.colorJugando = new Color(1, 0.8f, 0);
		}

		GameObject pause = Button("Pause", canvas, 880, 500, null).gameObject;
		// Both banners start 3000 units above the centre, off screen, so Commands reports their
		// buttons as off screen until they are moved in.
		game.cartelWin = Banner("WinBanner", canvas, game, pause, "pause.winstandart");
		game.cartelLose = Banner("LoseBanner", canvas, game, pause, "pause.lose");
		RectTransform panel = UI("PauseMenu", canvas, 0, 0, 1920, 1080, typeof(Image));
		MenuPausa menuPausa = panel.gameObject.AddComponent<MenuPausa>();
		menuPausa.slider = UI("Volume", panel, 0, 100, 400, 40, typeof(Image), typeof(Slider)).GetComponent<Slider>();
		Button("Resume", panel, -150, -100, () => panel.gameObject.SetActive(false));
		Button("BackToMenu", panel, 150, -100, game.VolverAlMenuPrincipal);
		panel.gameObject.SetActive(false);
		// The pause button shows the hidden pause panel, and its Resume button hides it again.
		pause.GetComponent<Button>().onClick.AddListener(() => panel.gameObject.SetActive(true));
	}

	static CasillaScript Square(GameObject square, int n) {
		int goose = Array.IndexOf(geese, n);
		if (goose >= 0) {
			CasillaOca oca = square.AddComponent<CasillaOca>();
			// The normal jump goes to the next goose and the pico jump two geese on, with 63 when
			// the list runs out; 5 gives 9 and 14, 54 gives 59 and 63, and 59 gives 63 and 63.
			oca.casillaDestinoNormal = goose + 1 < geese.Length ? geese[goose + 1] : 63;
			oca.casillaDestinoPico = goose + 2 < geese.Length ? geese[goose + 2] : 63;
			return oca;
		}
		switch (n) {
		case 1: return square.AddComponent<CasillaInicio>();
		case 6: case 12:
			// The two bridges send each to the other: 6 to 12 and 12 to 6.
			square.AddComponent<CasillaPuente>().casillaDestino = n == 6 ? 12 : 6;
			return Shows(square, GameThemePack.Cards.Puente);
		case 19: case 31: case 56:
			// Inn 19 loses one turn, Well 31 two and Prison 56 three, each showing its own card.
			square.AddComponent<CasillaPierdeTurnos>().numeroDeTurnosPerdidos = n == 19 ? 1 : n == 31 ? 2 : 3;
			return Shows(square, n == 19 ? GameThemePack.Cards.Posada : n == 31 ? GameThemePack.Cards.Pozo : GameThemePack.Cards.Prision);
		case 26: case 53:
			// The dice squares link 26 and 53 both ways.
			square.AddComponent<CasillaDados>().casillaDestino = n == 26 ? 53 : 26;
			return Shows(square, GameThemePack.Cards.Dados);
		case 42:
			square.AddComponent<CasillaLaberinto>().audioClip = clips[28];
			return Shows(square, GameThemePack.Cards.Laberinto);
		case 58:
			square.AddComponent<Calavera>();
			return Shows(square, GameThemePack.Cards.Calavera);
		default: return square.AddComponent<CasillaScript>();
		}
	}

	static CasillaScript Shows(GameObject square, GameThemePack.Cards card) {
		square.AddComponent<CartelShower>().cartaID = card;
		// GetComponent<CasillaScript> fetches the square component added just before this call.
		return square.GetComponent<CasillaScript>();
	}

	static CartelWin Banner(string name, Transform canvas, GooseGame game, GameObject pause, string titleKey) {
		RectTransform r = UI(name, canvas, 0, 3000, 900, 500, typeof(Image), typeof(CartelWin));
		CartelWin banner = r.GetComponent<CartelWin>();
		banner.title = Translated(name + "Title", r, 0, 100, titleKey);
		banner.picodollarsShower = Label(name + "Picos", r, 0, 0, "", 400);
		// The pause button is the object the banner is given to disable.
		banner.goToDisable = new[] { pause };
		Button(name + "Menu", r, 0, -150, game.VolverAlMenuPrincipal);
		return banner;
	}

	// ---------- prototype screens ----------

	static void BuildPrototypeMenu() {
		Transform canvas = Canvas().transform;
		// The prototype menu also carries TargetFrame, and its two buttons open the drag test
		// scenes.
		Menu menu = new GameObject("Menu", typeof(Menu), typeof(TargetFrame)).GetComponent<Menu>();
		Button("DragTest", canvas, 0, 100, menu.LoadMenu1);
		Button("DragTest2", canvas, 0, -100, menu.LoadMenu2);
		new GameObject("Spiral", typeof(TEST));
	}

	static void BuildDragTest() {
		Transform canvas = Canvas().transform;
		Menu menu = new GameObject("Menu", typeof(Menu)).GetComponent<Menu>();
		RectTransform slide = UI("SlidePanel", canvas, 0, -110, 1000, 600, typeof(Image), typeof(CanvasDrag));
		CanvasDrag drag = slide.GetComponent<CanvasDrag>();
		// The panel drags its own transform; the arrow, the content group and the two tab buttons,
		// which switch between player and CPU panels, are handed to CanvasDrag.
		drag.gui_Transform = slide;
		drag.flecha = UI("Arrow", slide, 0, 280, 80, 40, typeof(Image)).GetComponent<Image>();
		RectTransform content = UI("PanelContent", slide, 0, 0, 900, 400, typeof(CanvasGroup));
		drag.content = content.GetComponent<CanvasGroup>();
		drag.panelPlayer = Label("PlayerPanel", content, 0, -50, "Players", 400).gameObject;
		drag.panelCpu = Label("CpuPanel", content, 0, -50, "CPU", 400).gameObject;
		drag.playerImage = Button("PlayerTab", content, -200, 150, drag.SetPlayerPanel).GetComponent<Image>();
		drag.cpuImage = Button("CpuTab", content, 200, 150, drag.SetCpuPanel).GetComponent<Image>();
		Button("Back", canvas, 850, 480, menu.GoToMenu);
	}

	static void BuildDragTest2() {
		Transform canvas = Canvas().transform;
		Menu menu = new GameObject("Menu", typeof(Menu)).GetComponent<Menu>();
		RectTransform tabs = UI("Tabs", canvas, 0, -400, 1600, 300, typeof(ControladorPestanyas));
		PestanyaOtros other = UI("TabOther", tabs, -300, 0, 200, 100, typeof(Image), typeof(PestanyaOtros)).GetComponent<PestanyaOtros>();
		Pestanya_player player = UI("TabPlayer", tabs, 300, 0, 200, 100, typeof(Image), typeof(Pestanya_player)).GetComponent<Pestanya_player>();
		// The player tab goes into the same array as the other tab, after it.
		tabs.GetComponent<ControladorPestanyas>().pestanyas = new PestanyaOtros[] { other, player };
		Positioner label = Label("TabLabel", tabs, 0, 0, "Player", 150).gameObject.AddComponent<Positioner>();
		// The label is given the player tab as parentIn.
		label.parentIn = (RectTransform)player.transform;
		Button("Back", canvas, 850, 480, menu.GoToMenu);
	}
}
