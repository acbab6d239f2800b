using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Starts the game and plays it from standard input; --leap starts it in Leap mode, --mobile as a
/// mobile player, --screen WIDTHxHEIGHT on a screen of that size.
/// </summary>
public static class Program {
	public static void Main(string[] args) {
		if (args.Contains("--mobile")) {
			Application.platform = RuntimePlatform.Android;
		}
		Player.Boot(args.Contains("--leap"));
		int size = Array.IndexOf(args, "--screen");
		if (size >= 0) {
			string[] wh = args[size + 1].Split('x');
			Screen.SetResolution(int.Parse(wh[0]), int.Parse(wh[1]), true);
		}
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			try {
				Player.Run(line);
			} catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) {
				Console.WriteLine("bad command: " + line);
			}
		}
	}
}
