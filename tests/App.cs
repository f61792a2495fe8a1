// Test helper: starts the app as a new process would, on its own data folder, and plays it
// through the host's commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class App {
	public static string Data;

	/// <summary>A first run on a new data folder, opened at scene 0 or the named scene.</summary>
	public static void Boot(string scene = null, string service = null) {
		Data = Path.Combine(Path.GetTempPath(), "goose-tests", Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Data);
		Environment.SetEnvironmentVariable("COGNITO_SYNC_SERVICE_DIR", service);
		Restart(scene);
	}

	static Dictionary<FieldInfo, object> firstStatics;

	/// <summary>A later run on the same data: the game's static state as a new process has it.</summary>
	public static void Restart(string scene = null) {
		if (firstStatics == null)
			firstStatics = typeof(GooseGame).Assembly.GetTypes().Append(typeof(Facebook.Unity.AccessToken)).Append(typeof(Facebook.Unity.FB))
				.Where(t => !t.ContainsGenericParameters)
				.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				.Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
		foreach (KeyValuePair<FieldInfo, object> f in firstStatics)
			f.Key.SetValue(null, f.Value is Array a ? a.Clone() : f.Value);
		Scenes.Register();
		Host.Boot(scene);
	}

	/// <summary>Runs the commands and returns what the last one printed.</summary>
	public static string Do(params string[] commands) {
		string output = "";
		foreach (string c in commands) output = Commands.Run(c);
		return output;
	}

	/// <summary>A first run waited to its welcome panel, the login prompt declined.</summary>
	public static void Menu() {
		Boot();
		Do("wait 2.5", "click LoginNo");
	}

	public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	public static string Text(string name) { return Get<UnityEngine.UI.Text>(name).text; }

	public static int Square(string token) { return Get<Ficha>(token + "(Clone)").casilla.numero; }

	/// <summary>The face that `look` reports for a house's die.</summary>
	public static int Face(int house) {
		string line = Do("look").Split('\n').First(l => l.StartsWith("die House" + house));
		return int.Parse(line.Split(' ').Last());
	}

	/// <summary>
	/// A game of a human (seat 0) and a CPU (seat 1) saved on the given squares with that seat in
	/// turn and, for a roll of 1 to 6, its move pending; continued from the menu.
	/// </summary>
	public static void Resume(int human, int cpu, int inTurn = 0, int roll = 0, bool picoOca = false, bool dadoRule = false) {
		Menu();
		if (picoOca) Do("click Play", "toggle PicoOcaRule");
		if (dadoRule) Do("click Play", "toggle DadoRule");
		Do("click Play", "click Start", "wait 0.5");
		ES2.Save(GameOptionsPacket.lastValidPacket, "sPACKET");
		ES2.Save(true, "SG");
		ES2.Save(inTurn, "pINTURN");
		ES2.Save(roll > 0, "WithDadoNumber");
		ES2.Save(roll, "DadoNumber");
		int[] squares = { human, cpu, 0, 0 };
		for (int i = 0; i < 4; i++) {
			ES2.Save(0, "GPTurnos" + i);
			ES2.Save(squares[i], "GPCasilla" + i);
		}
		Application.LoadLevel("MENU");
		Do("wait 0.2", "click Continue", "wait 0.2");
	}
}
