using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start program does, from empty prefs, and plays typed commands;
/// Printed holds what the game printed.
/// </summary>
public abstract class Play : IDisposable {
	StringWriter output = new StringWriter();
	TextWriter console = Console.Out;

	protected Play() {
		Console.SetOut(output);
		Engine.prefsFile = Path.Combine(Path.GetTempPath(), "spider-test-prefs.txt");
		File.Delete(Engine.prefsFile);
		Spider.CanRessetOnClick = false;
		Application.platform = RuntimePlatform.LinuxPlayer;
	}

	public void Dispose() {
		Console.SetOut(console);
	}

	protected string Printed { get { return output.ToString(); } }

	protected static GameController Controller { get { return ControllerGenerator.gameController; } }

	protected void Boot(bool leap = false) {
		Player.Boot(leap);
	}

	/// <summary>Starts the game and skips the tutorial once the Menu is up.</summary>
	protected void ToMenu(bool leap = false) {
		Boot(leap);
		Run("wait 1.5", "key Return", "wait 0.1");
	}

	/// <summary>Plays a level from the level select, until its first spider sits in the sling.</summary>
	protected void ToLevel(int level) {
		ToMenu();
		Run("click Play", "wait 2", "click Level" + level, "wait 6");
	}

	protected void Run(params string[] lines) {
		foreach (string line in lines) {
			Player.Run(line);
		}
	}

	protected static GameObject Find(string name) {
		return Engine.Objects().Find(go => go.name == name);
	}

	protected static T Find<T>(string name) where T : Component {
		return Find(name).GetComponent<T>();
	}
}
