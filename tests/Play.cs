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
	/// <summary>Pulls that send the first spider of a level through each hole, onto the web, and onto the Comp.</summary>
	public const string ToHole1 = "608 150", ToHole2 = "512 160", ToHole3 = "416 150", ToWeb = "560 200", ToComp = "470 205";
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

	/// <summary>Skips the tutorial and goes to the level select.</summary>
	protected void ToLevels() {
		Run("wait 1.5", "key Return", "click Play", "wait 2");
	}

	/// <summary>Plays a level from the level select, until its first spider sits in the sling.</summary>
	protected void ToLevel(int level) {
		Boot();
		ToLevels();
		Run("click Level" + level, "wait 6");
	}

	/// <summary>Takes the sling, pulls it to a screen point and lets go.</summary>
	protected void Shoot(string pull) {
		Run("down Sling", "wait 0.3", "move " + pull, "wait 1", "up");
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

	protected static string Texture(string name) {
		return Find<Renderer>(name).sharedMaterial.mainTexture.name;
	}
}
