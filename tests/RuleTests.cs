// The rules, branches and error paths that the jobs rest on.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class RuleTests {

	[Fact]
	public void SetupNeedsTwoPlayersAndAHumanAndCountsALockedSeatAsOff() {
		App.Menu();
		// Setting seat 0 to CPU leaves no human, so the human rule is reported first; switching
		// seat 0 off then leaves too few players.
		App.Do("click Play", "toggle Seat0CPU");
		Assert.Equal("At least one player must be human.", App.Text("Information"));
		App.Do("toggle Seat0Off");
		Assert.Equal("At least two players are needed.", App.Text("Information"));
		// Seat 2 is covered by a lock, so a click cannot reach it; even forcing the toggle on in
		// code still counts as two players too few, as a locked seat counts as off.
		Assert.Contains("covered by Seat2Lock", App.Do("toggle Seat2Human"));
		App.Get<Toggle>("Seat2Human").isOn = true;
		Assert.Equal("At least two players are needed.", App.Text("Information"));
		Assert.False(App.Get<Button>("Start").interactable);
	}

	[Fact]
	public void PrizesForAWinAndALossFollowTheTables() {
		// Each row holds the two seat counts followed by the expected win and loss prizes, for
		// example (1, 3) gives 40 for a win and 4 for a loss; with zero in the first count, as in
		// (0, 2), both prizes are -1.
		int[,] table = { { 1, 1, 10, 1 }, { 1, 2, 20, 2 }, { 1, 3, 40, 4 }, { 2, 0, 5, 1 }, { 2, 1, 7, 1 }, { 2, 2, 10, 2 }, { 3, 0, 6, 1 }, { 3, 1, 8, 1 }, { 4, 0, 10, 1 }, { 0, 2, -1, -1 } };
		for (int i = 0; i < table.GetLength(0); i++) {
			Assert.Equal(table[i, 2], PrizeCalculator.CalculateWinPrize(table[i, 0], table[i, 1]));
			Assert.Equal(table[i, 3], PrizeCalculator.CalculateLosePrize(table[i, 0], table[i, 1]));
		}
	}

	[Fact]
	public void ARollPast63BouncesBackAndARollBackToTheSameSquarePassesTheTurn() {
		// From 60 a roll of 5 would reach 65; the two extra steps bounce back from 63 to 61.
		App.Resume(human: 60, cpu: 1, roll: 5);
		App.Do("drag FichaAzul Square61");
		Assert.Equal(61, App.Square("FichaAzul"));
		// From 61 a roll of 4 goes to 63, bounces back two and ends on 61 again, so the turn
		// passes to seat 1 and the token stays undraggable.
		App.Resume(human: 61, cpu: 1, roll: 4);
		Assert.Contains("lit Tarjeta1", App.Do("wait 1", "look"));
		Assert.Equal(61, App.Square("FichaAzul"));
		Assert.False(App.Get<Collider2D>("FichaAzul(Clone)").enabled);
	}

	[Fact]
	public void EachSquareKindSendsTheTokenOnAndSaysWhetherToRollAgain() {
		App.Resume(human: 1, cpu: 1);
		Ficha token = App.Get<Ficha>("FichaAzul(Clone)");
		GameOptionsPacket rules = GameOptionsPacket.lastValidPacket;
		// Runs the landing effect of square n on the blue token, waits for it to finish and
		// returns the token's square and whether the effect asked for another roll.
		Func<int, Tuple<int, bool>> land = n => {
			bool again = false;
			App.Get<CasillaScript>("Square" + n).DoExtraThing(token, r => again = r);
			App.Do("wait 2.1");
			return Tuple.Create(token.casilla.numero, again);
		};
		Assert.Equal(Tuple.Create(9, true), land(5));
		Assert.Equal(Tuple.Create(63, true), land(59));
		// rules is the shared live packet, so changing its flags changes how the squares act on
		// the next landing.
		rules.ocaDefault = false;
		Assert.Equal(Tuple.Create(14, true), land(5));
		Assert.Equal(Tuple.Create(12, true), land(6));
		Assert.Equal(Tuple.Create(53, true), land(26));
		rules.dadoDefault = false;
		Assert.Equal(Tuple.Create(53, true), land(26));
		Assert.Equal(Tuple.Create(30, false), land(42));
		Assert.Equal(Tuple.Create(1, false), land(58));
		Assert.Equal(Tuple.Create(1, false), land(10));
		// A free spot on square 1 must lie within 1.5 units in x and 0.7 units in y of the
		// square's centre.
		Vector2 spread = App.Get<CasillaScript>("Square1").GetFreePosition(token) - (Vector2)Scenes.SquarePosition(1);
		Assert.True(Math.Abs(spread.x) <= 1.5f && Math.Abs(spread.y) <= 0.7f);
	}

	[Fact]
	public void LostTurnsAreSkippedThenTheCardLeaves() {
		App.Resume(human: 16, cpu: 1, roll: 3);
		// From 16 a roll of 3 lands on 19, which sets one lost turn and adds the inn card to seat
		// 0.
		App.Do("drag FichaAzul Square19", "wait 2");
		GoosePlayer human = Object.FindObjectsOfType(typeof(GoosePlayer)).Cast<GoosePlayer>().First(p => p.PlayerColor == 0);
		Transform card = App.Get<Transform>("Tarjeta0");
		Func<bool> innCardKept = () => Enumerable.Range(0, card.childCount).Any(i => card.GetChild(i).name == "CardInn(Clone)");
		Assert.Equal(1, human.TurnosSinJugar);
		Assert.True(innCardKept());
		// Waits up to 30 seconds for the lost turn to be used up; the card must then be gone while
		// the token stays on 19.
		for (int i = 0; i < 60 && human.TurnosSinJugar > 0; i++) App.Do("wait 0.5");
		App.Do("wait 3");
		Assert.Equal(0, human.TurnosSinJugar);
		Assert.False(innCardKept());
		Assert.Equal(19, App.Square("FichaAzul"));
	}

	[Fact]
	public void ATokenDroppedAwayFromItsSquareGoesBackAndCanBeDraggedAgain() {
		App.Resume(human: 1, cpu: 1, roll: 4);
		// A drop on the wrong square returns the token to within one unit of square 1, and it can
		// still be dragged to the correct square 5.
		App.Do("drag FichaAzul Square20", "wait 1");
		Assert.Equal(1, App.Square("FichaAzul"));
		Assert.True(Vector3.Distance(Scenes.SquarePosition(1), App.Get<Transform>("FichaAzul(Clone)").position) < 1);
		App.Do("drag FichaAzul Square5");
		Assert.Equal(5, App.Square("FichaAzul"));
	}

	[Fact]
	public void APurchaseWithTooFewPicodollarsOnlyAlerts() {
		App.Menu();
		App.Do("click Store", "click BuyDadoLoco");
		// Too few picodollars give a single alert with no No button, leave the wallet at 100 and
		// keep the buy button usable.
		Assert.Equal("You don't have enough picodollars for DadoLoco.", App.Text("AlertText"));
		Assert.Null(GameObject.Find("No"));
		Assert.Equal(100, MonederoTienda.Instance.Picodolares);
		Assert.True(App.Get<Button>("BuyDadoLoco").interactable);
	}

	[Fact]
	public void TheNewerWalletWinsByItemsThenPicodollarsAcrossDevices() {
		// More items win even against more picodollars; with equal items the larger picodollar
		// count wins; with both equal the second argument is returned, and a null or empty side
		// loses.
		Assert.Equal("5,a,b", KDatasetUtils.GetNewerStringList("5,a,b", "9,a"));
		Assert.Equal("9,a", KDatasetUtils.GetNewerStringList("5,a", "9,a"));
		Assert.Equal("9,b", KDatasetUtils.GetNewerStringList("9,a", "9,b"));
		Assert.Equal("1", KDatasetUtils.GetNewerStringList(null, "1"));
		Assert.Null(KDatasetUtils.GetNewerStringList("", null));

		string service = Path.Combine(Path.GetTempPath(), "goose-tests", Guid.NewGuid().ToString("N"));
		App.Boot(service: service);
		// Each boot keeps its own data directory, so a later restart can act as that device
		// through PERSISTENT_DATA_PATH.
		string deviceA = App.Data;
		App.Do("wait 2.5", "click LoginYes", "click Store", "click Gift");
		App.Boot(service: service);
		string deviceB = App.Data;
		App.Do("wait 2.5", "click LoginYes", "click Store");
		Assert.Equal("200", App.Text("Picodollars"));

		// With the service directory unset the purchase stays local, so the cloud file has no
		// entry for the board.
		Environment.SetEnvironmentVariable("COGNITO_SYNC_SERVICE_DIR", null);
		App.Do("click BuyTableroDelEspacio", "click Yes");
		Assert.DoesNotContain("TableroDelEspacio", File.ReadAllText(Path.Combine(service, "oca.json")));

		Environment.SetEnvironmentVariable("COGNITO_SYNC_SERVICE_DIR", service);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", deviceA);
		App.Restart();
		App.Do("wait 2.5", "click Store", "click Gift");
		// Device A gifts again, which pushes 300 with one item to the cloud.
		Assert.Contains("\"300,PUNTOS_BLANCO_ID\"", File.ReadAllText(Path.Combine(service, "oca.json")));

		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", deviceB);
		App.Restart();
		App.Do("wait 2.5");
		// Device B's local 150 with two items beats the cloud's 300 with one, since items count
		// first.
		Assert.Contains("\"150,PUNTOS_BLANCO_ID,TableroDelEspacio\"", File.ReadAllText(Path.Combine(service, "oca.json")));

		service = Path.Combine(Path.GetTempPath(), "goose-tests", Guid.NewGuid().ToString("N"));
		App.Boot(service: service);
		// Two offline gifts bring the wallet to 300 before a later login, and a second device
		// logging in must see 300.
		App.Do("wait 2.5", "click LoginNo", "click Store", "click Gift", "click Gift", "click ShopBack", "click FacebookLogin");
		App.Boot(service: service);
		App.Do("wait 2.5", "click LoginYes", "click Store");
		Assert.Equal("300", App.Text("Picodollars"));
	}

	[Fact]
	public void ALoginAfterAGameShowsTheWalletOfThisRun() {
		App.Boot(service: Path.Combine(Path.GetTempPath(), "goose-tests", Guid.NewGuid().ToString("N")));
		// Playing a game and going back to the menu before logging in must not lose the gift of
		// this run, so 200 shows.
		App.Do("wait 2.5", "click LoginNo", "click Play", "click Start", "wait 1", "click Pause", "click BackToMenu", "wait 0.5");
		App.Do("click Store", "click Gift", "click ShopBack", "click FacebookLogin", "click Store");
		Assert.Equal("200", App.Text("Picodollars"));
	}
}
