// Stand-in for the Unity engine: the host's side. It holds the scene's objects, runs one frame at a
// time (Start, Update, invokes, coroutines, physics, destruction, a pending level load) and builds
// the scenes that the host registers in build order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public const float frameTime = 1 / 60f;
		/// <summary>Layer names by index, as the project's settings give them.</summary>
		public static string[] layers = new string[32];
		/// <summary>Where PlayerPrefs are kept.</summary>
		public static string prefsFile = "PlayerPrefs.txt";
		/// <summary>Set by Application.Quit.</summary>
		public static bool quit;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> pending = new List<GameObject>();
		internal static List<KeyValuePair<Object, double>> destroying = new List<KeyValuePair<Object, double>>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static double time;
		internal static int frame;
		internal static object loading;
		static Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();

		/// <summary>Destroys every object and forgets the scenes, resources, time, input and prefs.</summary>
		public static void Reset() {
			foreach (GameObject go in objects.FindAll(go => !go.keep)) {
				DestroyNow(go);
			}
			foreach (GameObject go in objects.ToArray()) {
				DestroyNow(go);
			}
			pending.Clear();
			destroying.Clear();
			invokes.Clear();
			coroutines.Clear();
			scenes.Clear();
			resources.Clear();
			layers = new string[32];
			time = 0;
			frame = 0;
			loading = null;
			quit = false;
			Input.Clear();
			Input.mousePosition = Vector3.zero;
			Input.held = false;
			Screen.width = 1024;
			Screen.height = 576;
			PlayerPrefs.values = null;
		}

		public static void AddScene(string name, Action build) {
			scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		public static void AddResource(string path, Object asset) {
			resources[path] = asset;
		}

		/// <summary>Takes the object and its children out of the scene: they get no messages until instantiated.</summary>
		public static GameObject Prefab(GameObject root) {
			root.prefab = true;
			pending.Remove(root);
			foreach (Transform child in root.transform.children) {
				Prefab(child.gameObject);
			}
			return root;
		}

		/// <summary>The live objects of the scene.</summary>
		public static List<GameObject> Objects() {
			return objects.FindAll(go => go);
		}

		/// <summary>Runs one frame.</summary>
		public static void Frame() {
			AwakePending();
			frame++;
			foreach (MonoBehaviour mb in Live<MonoBehaviour>()) {
				if (mb && mb.enabled && !mb.started) {
					mb.started = true;
					Call(mb, "Start");
				}
			}
			foreach (MonoBehaviour mb in Live<MonoBehaviour>()) {
				if (mb && mb.enabled && mb.started) {
					Call(mb, "Update");
				}
			}
			foreach (Invocation i in invokes.ToArray()) {
				if (i.cancelled || i.due > time + 1e-6) {
					continue;
				}
				if (!i.target || i.rate < 0) {
					invokes.Remove(i);
				} else {
					i.due = Math.Max(i.due + i.rate, time + frameTime / 2);
				}
				if (i.target) {
					Call(i.target, i.method, true);
				}
			}
			Resume(false);
			Physics.Step();
			Resume(true);
			for (int i = 0; i < destroying.Count; i++) {
				if (destroying[i].Value <= time + 1e-6) {
					DestroyNow(destroying[i].Key);
					destroying.RemoveAt(i--);
				}
			}
			if (loading != null) {
				Load(loading);
			}
			time += frameTime;
			Input.Clear();
		}

		/// <summary>The live components of that type in the scene.</summary>
		internal static List<T> Live<T>() where T : Component {
			List<T> list = new List<T>();
			foreach (GameObject go in objects) {
				foreach (Component c in go.components) {
					if (c is T && c) {
						list.Add((T)c);
					}
				}
			}
			return list;
		}

		static void Resume(bool endOfFrame) {
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.done || (c.wait is WaitForEndOfFrame) != endOfFrame) {
					continue;
				}
				if (c.wait is WaitForSeconds ? c.due <= time + 1e-6 : c.wait is Coroutine ? ((Coroutine)c.wait).done : endOfFrame || frame > c.frame) {
					Step(c);
				}
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void Step(Coroutine c) {
			c.frame = frame;
			try {
				if (!c.owner || !c.routine.MoveNext()) {
					c.done = true;
					return;
				}
			} catch (Exception e) {
				c.done = true;
				Report(e);
				return;
			}
			c.wait = c.routine.Current;
			if (c.wait is WaitForSeconds) {
				c.due = time + ((WaitForSeconds)c.wait).seconds;
			}
		}

		static void Load(object level) {
			loading = null;
			int index = level is int ? (int)level : scenes.FindIndex(s => s.Key == (string)level);
			foreach (GameObject go in objects.ToArray()) {
				if (go.transform.parent == null && !go.keep) {
					DestroyNow(go);
				}
			}
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			scenes[index].Value();
			AwakePending();
		}

		/// <summary>Puts the objects that the host made into the scene and wakes them.</summary>
		internal static void AwakePending() {
			List<GameObject> made = pending.FindAll(go => !go.prefab && !go.destroyed);
			pending.Clear();
			foreach (GameObject go in made) {
				go.live = true;
				objects.Add(go);
			}
			foreach (GameObject go in made) {
				foreach (Component c in go.components.ToArray()) {
					if (c) {
						Awaken(c);
					}
				}
			}
		}

		internal static void Awaken(Component c) {
			c.awake = true;
			c.OnAwaken();
		}

		internal static void DestroyNow(Object obj) {
			if (!obj) {
				return;
			}
			GameObject go = obj as GameObject;
			if (go == null) {
				Kill((Component)obj);
				((Component)obj).go.components.Remove((Component)obj);
				return;
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				DestroyNow(child.gameObject);
			}
			foreach (Component c in go.components) {
				Kill(c);
			}
			go.destroyed = true;
			objects.Remove(go);
			go.transform.Attach(null);
		}

		static void Kill(Component c) {
			if (c.destroyed) {
				return;
			}
			if (c.awake && c is MonoBehaviour) {
				if (((MonoBehaviour)c).enabled) {
					Call(c, "OnDisable");
				}
				Call(c, "OnDestroy");
			}
			c.destroyed = true;
		}

		/// <summary>
		/// Finds a script's method by name among its own, private and inherited ones: one that takes the
		/// value where a value is given and fits, else one that takes none.
		/// </summary>
		internal static MethodInfo Method(Type type, string name, object value) {
			(Type, string, Type) key = (type, name, value == null ? null : value.GetType());
			MethodInfo found;
			if (!methods.TryGetValue(key, out found)) {
				for (int args = value == null ? 0 : 1; args >= 0 && found == null; args--) {
					for (Type t = type; t != null && t.Namespace != "UnityEngine" && found == null; t = t.BaseType) {
						foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
							ParameterInfo[] p = m.GetParameters();
							if (m.Name == name && p.Length == args && (args == 0 || p[0].ParameterType.IsInstanceOfType(value))) {
								found = m;
								break;
							}
						}
					}
				}
				methods[key] = found;
			}
			return found;
		}

		/// <summary>Calls a message on one component; an IEnumerator it returns runs as a coroutine.</summary>
		internal static bool Call(Component c, string name, bool required = false, object value = null) {
			MethodInfo m = Method(c.GetType(), name, value);
			if (m == null) {
				if (required) {
					Debug.LogError("Trying to Invoke method: " + c.GetType().Name + "." + name + " couldn't be called.");
				}
				return false;
			}
			try {
				object result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
				if (result is IEnumerator) {
					((MonoBehaviour)c).StartCoroutine((IEnumerator)result);
				}
			} catch (TargetInvocationException e) {
				Report(e.InnerException);
			}
			return true;
		}

		internal static bool Send(GameObject go, string name, object value) {
			bool received = false;
			foreach (Component c in go.components.ToArray()) {
				if (c is MonoBehaviour && c) {
					received |= Call(c, name, false, value);
				}
			}
			return received;
		}

		static void Report(Exception e) {
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}
	}
}
