using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Starts the game and plays it from standard input; --leap starts it in Leap mode.
/// </summary>
public static class Program {
	public static void Main(string[] args) {
		Player.Boot(args.Contains("--leap"));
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
