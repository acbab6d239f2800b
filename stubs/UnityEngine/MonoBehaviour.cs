// Stand-in for the Unity engine: MonoBehaviour with Invoke and coroutines by method name, run in
// game time by Engine.Frame.
using System.Collections;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		[System.NonSerialized]
		internal bool started;

		public void Invoke(string methodName, float time) {
			InvokeRepeating(methodName, time, -1);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.invokes.Add(new Invocation { target = this, method = methodName, due = Engine.time + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName) {
			foreach (Invocation i in Engine.invokes.FindAll(i => i.target == this && i.method == methodName)) {
				i.cancelled = true;
				Engine.invokes.Remove(i);
			}
		}

		public bool IsInvoking(string methodName) {
			return Engine.invokes.Exists(i => i.target == this && i.method == methodName);
		}

		public Coroutine StartCoroutine(IEnumerator routine) {
			return StartCoroutine(routine, null);
		}

		/// <summary>
		/// A name with no parameterless method gives a null method here and so a
		/// NullReferenceException, where Unity logs an error that the coroutine couldn't be
		/// started.
		/// </summary>
		public Coroutine StartCoroutine(string methodName) {
			return StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName, null).Invoke(this, null), methodName);
		}

		Coroutine StartCoroutine(IEnumerator routine, string methodName) {
			Coroutine c = new Coroutine { routine = routine, owner = this, name = methodName };
			Engine.coroutines.Add(c);
			Engine.Step(c);
			return c;
		}

		public void StopCoroutine(string methodName) {
			foreach (Coroutine c in Engine.coroutines) {
				if (c.owner == this && c.name == methodName) {
					c.done = true;
				}
			}
		}

		public static void print(object message) {
			Debug.Log(message);
		}

		internal override void OnAwaken() {
			Engine.Call(this, "Awake");
			if (enabled && !destroyed) {
				Engine.Call(this, "OnEnable");
			}
		}
	}

	class Invocation {
		public MonoBehaviour target;
		public string method;
		public double due;
		public float rate;
		public bool cancelled;
	}

	public class YieldInstruction {
	}

	public sealed class Coroutine : YieldInstruction {
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal string name;
		internal object wait;
		internal double due;
		internal int frame;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction {
	}
}
