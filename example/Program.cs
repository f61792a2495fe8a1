// The host program: registers the scenes, opens the app at scene 0 (or at the scene named on the
// command line) and reads one command a line from standard input.
using System;
using UnityEngine;

public static class Program {
	public static void Main(string[] args) {
		Scenes.Register();
		Host.Boot(args.Length > 0 ? args[0] : null);
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			string output = Commands.Run(line);
			if (output.Length > 0) Console.WriteLine(output);
		}
	}
}
