// Stand-in for the Unity engine: Object, GameObject, Component and Behaviour, with the engine's
// null test for destroyed objects, Instantiate (a copy of the serialized fields) and Destroy.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}

	public class Object {
		[NonSerialized]
		string objectName = "";
		[NonSerialized]
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal static bool Alive(Object o) {
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static implicit operator bool(Object o) {
			return Alive(o);
		}

		public static bool operator ==(Object a, Object b) {
			if (!Alive(a) || !Alive(b)) {
				return !Alive(a) && !Alive(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		/// <summary>
		/// Clones the whole hierarchy under the object and wakes the copies; references inside it
		/// point at the copies.
		/// </summary>
		public static Object Instantiate(Object original) {
			GameObject root = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(root, null, map);
			copy.transform.position = root.transform.position;
			copy.transform.rotation = root.transform.rotation;
			copy.name = root.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
				}
			}
			Engine.AwakePending();
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.Attach(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components) {
				if (!(c is Transform)) {
					map[c] = copy.Add((Component)Activator.CreateInstance(c.GetType(), true));
				}
			}
			foreach (Transform child in source.transform.children) {
				CloneTree(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		/// <summary>
		/// Copies what the engine serializes: engine fields not marked NonSerialized, and the
		/// scripts' public fields and private ones marked SerializeField.
		/// </summary>
		static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map) {
			for (Type t = source.GetType(); t != typeof(Object); t = t.BaseType) {
				bool engine = t.Namespace == "UnityEngine";
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || !engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) {
						continue;
					}
					object value = f.GetValue(source);
					// Fields of other reference types, such as lists and plain serializable
					// classes, are skipped, so the copy keeps what its constructor gave; Unity
					// copies those too.
					if (Copyable(f.FieldType)) {
						f.SetValue(copy, Remap(value, map));
					} else if (f.FieldType.IsArray && Copyable(f.FieldType.GetElementType()) && value != null) {
						Array array = (Array)((Array)value).Clone();
						for (int i = 0; i < array.Length; i++) {
							array.SetValue(Remap(array.GetValue(i), map), i);
						}
						f.SetValue(copy, array);
					}
				}
			}
		}

		static bool Copyable(Type t) {
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t);
		}

		static object Remap(object value, Dictionary<Object, Object> map) {
			Object copy;
			return value is Object && map.TryGetValue((Object)value, out copy) ? copy : value;
		}

		public static void Destroy(Object obj, float t = 0) {
			if (obj) {
				Engine.destroying.Add(new KeyValuePair<Object, double>(obj, Engine.time + t));
			}
		}

		public static void DestroyObject(Object obj, float t) {
			Destroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			// Marks whichever object holds the target, child or not, where Unity applies this only
			// to root objects and warns otherwise.
			go.keep = true;
		}

		public static Object FindObjectOfType(Type type) {
			foreach (GameObject go in Engine.objects) {
				foreach (Component c in go.components) {
					if (type.IsInstanceOfType(c) && c) {
						return c;
					}
				}
			}
			return null;
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		internal List<Component> components = new List<Component>();
		internal bool keep;
		internal bool live;
		internal bool prefab;

		public GameObject(string name) {
			this.name = name;
			Add(new Transform());
			// The object joins the scene only when Engine.AwakePending runs, at the next frame or
			// Instantiate, so its scripts' Awake waits until then; in Unity a new object is live
			// at once and AddComponent wakes a component immediately.
			Engine.pending.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		internal Component Add(Component c) {
			c.go = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = (T)Add(new T());
			if (live) {
				Engine.Awaken(c);
			}
			return c;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components) {
				if (c is T && c) {
					return (T)c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>() where T : Component {
			return components.FindAll(c => c is T && c).ConvertAll(c => (T)c).ToArray();
		}

		/// <summary>
		/// Calls the method of that name on each script, with the value where the method takes one.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			if (!Engine.Send(this, methodName, value)) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	}

	public class Component : Object {
		[NonSerialized]
		internal GameObject go;
		[NonSerialized]
		internal bool awake;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public T GetComponent<T>() where T : Component {
			return go.GetComponent<T>();
		}

		public T[] GetComponents<T>() where T : Component {
			return go.GetComponents<T>();
		}

		public void SendMessage(string methodName, object value = null) {
			go.SendMessage(methodName, value);
		}

		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }
		public AudioSource audio { get { return go.audio; } }
		public Camera camera { get { return go.camera; } }
		public Light light { get { return go.light; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }

		internal virtual void OnAwaken() {
		}
	}

	public class Behaviour : Component {
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled != value) {
					isEnabled = value;
					if (awake && !destroyed) {
						Engine.Call(this, value ? "OnEnable" : "OnDisable");
					}
				}
			}
		}
	}
}
