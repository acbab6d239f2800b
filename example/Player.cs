using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Plays the game from typed commands, one a line, running the frames between them.
/// </summary>
public static class Player {
	static CultureInfo invariant = CultureInfo.InvariantCulture;

	/// <summary>Starts the game at its first scene; leap puts it in Leap mode, with the stand-in device connected.</summary>
	public static void Boot(bool leap) {
		Engine.Reset();
		LeapInput.m_controller = new Leap.Controller { IsConnected = leap };
		Scenes.Register(leap);
		Application.LoadLevel(0);
		Engine.Frame();
	}

	public static void Run(string line) {
		string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		switch (words[0]) {
		case "wait":
			Wait(Number(words[1]));
			break;
		case "click":
			if (Point(words)) {
				Press(true);
				Press(false);
			}
			break;
		case "down":
			if (Point(words)) {
				Press(true);
			}
			break;
		case "move":
			if (Point(words)) {
				Engine.Frame();
			}
			break;
		case "up":
			Press(false);
			break;
		case "key":
			Input.keys.Add((KeyCode)System.Enum.Parse(typeof(KeyCode), words[1]));
			Engine.Frame();
			break;
		case "finger":
			Finger(words);
			break;
		case "show":
			Show();
			break;
		case "leap":
			LeapInput.m_controller.IsConnected = words[1] == "on";
			Engine.Frame();
			break;
		default:
			Console.WriteLine("unknown command: " + words[0]);
			break;
		}
	}

	static float Number(string word) {
		return float.Parse(word, invariant);
	}

	static void Wait(float seconds) {
		for (int i = 0; i < Math.Round(seconds / Engine.frameTime) && !Engine.quit; i++) {
			Engine.Frame();
		}
	}

	static void Press(bool down) {
		Input.down = down;
		Input.up = !down;
		Input.held = down;
		Engine.Frame();
	}

	/// <summary>Puts the mouse at X Y, or where the nearest camera that shows the named object sees it.</summary>
	static bool Point(string[] words) {
		if (words.Length > 2) {
			Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
			return true;
		}
		if (words.Length < 2) {
			return true;
		}
		GameObject target = Engine.Objects().Find(go => go.name == words[1]);
		if (target == null) {
			Console.WriteLine("no object " + words[1]);
			return false;
		}
		Vector3 best = Seen(target);
		if (best.z == 0) {
			Console.WriteLine(words[1] + " is not on screen");
			return false;
		}
		Input.mousePosition = new Vector3((float)Math.Round(best.x), (float)Math.Round(best.y), 0);
		return true;
	}

	/// <summary>Where the nearest enabled camera that shows the object sees it; z is 0 where none does.</summary>
	static Vector3 Seen(GameObject target) {
		Vector3 best = Vector3.zero;
		foreach (GameObject go in Engine.Objects()) {
			Camera cam = go.GetComponent<Camera>();
			if (cam && cam.enabled) {
				Vector3 p = cam.WorldToScreenPoint(target.transform.position);
				if (p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height && (best.z == 0 || p.z < best.z)) {
					best = p;
				}
			}
		}
		return best;
	}

	/// <summary>finger X Y [SECONDS] puts one finger tip at X Y millimetres, gliding there over SECONDS; finger off takes it away.</summary>
	static void Finger(string[] words) {
		if (words[1] == "off") {
			LeapInput.m_controller.RemoveTip(1);
			Engine.Frame();
			return;
		}
		Leap.Vector to = new Leap.Vector(Number(words[1]), Number(words[2]), 0);
		int frames = words.Length > 3 ? (int)Math.Max(1, Math.Round(Number(words[3]) / Engine.frameTime)) : 1;
		Leap.Vector from = LeapInput.m_controller.TipOf(1) ?? to;
		for (int i = 1; i <= frames; i++) {
			float t = (float)i / frames;
			LeapInput.m_controller.SetTip(1, new Leap.Vector(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t, 0));
			Engine.Frame();
		}
	}

	/// <summary>The scene's name, each enabled renderer on screen with its texture, and each shown text.</summary>
	static void Show() {
		Console.WriteLine("scene " + Application.loadedLevelName);
		foreach (GameObject go in Engine.Objects().FindAll(go => Seen(go).z != 0)) {
			Renderer r = go.GetComponent<Renderer>();
			TextMesh text = go.GetComponent<TextMesh>();
			if (text && (!r || r.enabled)) {
				Console.WriteLine(go.name + " \"" + text.text.Replace("\n", " ") + "\"");
			} else if (r && r.enabled && !text && go.transform.localScale != Vector3.zero) {
				Texture tex = r.sharedMaterial ? r.sharedMaterial.mainTexture : null;
				Console.WriteLine(go.name + ": " + (tex ? tex.name : "-"));
			}
		}
	}
}
