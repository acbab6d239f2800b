// Stand-in for the Unity engine: Application, Screen, Input, Time, PlayerPrefs, Resources,
// QualitySettings and Debug. The host sets the input; prefs are kept in Engine.prefsFile.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public enum RuntimePlatform {
		OSXEditor,
		WindowsEditor,
		LinuxPlayer,
		IPhonePlayer,
		Android
	}

	public enum KeyCode {
		Return,
		Escape,
		KeypadEnter
	}

	public static class Application {
		public static bool runInBackground;
		/// <summary>A desktop player.</summary>
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName = "";
		public static int loadedLevel;

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) {
			Engine.loading = name;
		}

		public static void LoadLevel(int index) {
			Engine.loading = index;
		}

		public static void Quit() {
			Engine.quit = true;
		}
	}

	public static class Screen {
		public static int width = 1024;
		public static int height = 576;
		public static bool fullScreen;
		public static bool showCursor = true;

		/// <summary>
		/// Holds only the current screen size, where Unity lists every full-screen resolution the
		/// display supports.
		/// </summary>
		public static Resolution[] resolutions {
			get { return new[] { new Resolution { width = width, height = height } }; }
		}

		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class QualitySettings {
		/// <summary>
		/// Empty here, so the quality level never changes, where Unity switches to the level of
		/// that index.
		/// </summary>
		public static void SetQualityLevel(int index) {
		}
	}

	/// <summary>The host moves the mouse, presses and releases the left button and presses keys; each press and release lasts one frame.</summary>
	public static class Input {
		public static Vector3 mousePosition;
		public static bool down, up, held;
		public static List<KeyCode> keys = new List<KeyCode>();

		internal static void Clear() {
			down = false;
			up = false;
			keys.Clear();
		}

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && down;
		}

		public static bool GetMouseButtonUp(int button) {
			return button == 0 && up;
		}

		public static bool GetMouseButton(int button) {
			return button == 0 && held;
		}

		public static bool GetKeyDown(KeyCode key) {
			return keys.Contains(key);
		}
	}

	public static class Time {
		public static float time { get { return (float)Engine.time; } }
		public static float deltaTime { get { return Engine.frameTime; } }
	}

	public static class PlayerPrefs {
		internal static Dictionary<string, int> values;

		static Dictionary<string, int> Values() {
			if (values == null) {
				values = new Dictionary<string, int>();
				if (File.Exists(Engine.prefsFile)) {
					foreach (string line in File.ReadAllLines(Engine.prefsFile)) {
						string[] pair = line.Split('=');
						values[pair[0]] = int.Parse(pair[1]);
					}
				}
			}
			return values;
		}

		/// <summary>0 when missing.</summary>
		public static int GetInt(string key) {
			int value;
			return Values().TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value) {
			Values()[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in values) {
				lines.Add(pair.Key + "=" + pair.Value);
			}
			// The whole file is rewritten on every SetInt, where Unity keeps changes in memory
			// until PlayerPrefs.Save or quit.
			File.WriteAllLines(Engine.prefsFile, lines);
		}
	}

	public static class Resources {
		/// <summary>What the host registered under that path.</summary>
		public static Object Load(string path) {
			Object asset;
			Engine.resources.TryGetValue(path, out asset);
			return asset;
		}

		public static void UnloadUnusedAssets() {
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogWarning(object message) {
			Console.WriteLine(message);
		}

		public static void LogError(object message) {
			Console.WriteLine(message);
		}

		public static void print(object message) {
			Console.WriteLine(message);
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color) {
		}
	}
}
