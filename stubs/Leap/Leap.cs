// Stand-in for the Leap Motion device (namespace Leap). The host, or a test's own call, says whether
// the device is connected and where each finger tip is, in millimetres; the device works out each
// tip's velocity from its movement between the frames that LeapInput reads.
// ToUnityTranslated turns millimetres into metres (scale 1/1000), with Leap's z, toward the user,
// as the engine's -z.
using System.Collections.Generic;
using UnityEngine;

namespace Leap {
	public class Vector {
		public float x, y, z;

		public Vector(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public class Pointable {
		public int Id;
		public Vector TipPosition;
		public Vector TipVelocity = new Vector(0, 0, 0);
		internal Vector read;
	}

	public class Hand {
		public int Id;
		public Pointable[] Pointables = new Pointable[0];
	}

	public class Controller {
		public bool IsConnected;
		Dictionary<int, Pointable> tips = new Dictionary<int, Pointable>();
		float readAt;

		/// <summary>Puts the finger tip with that id at a position.</summary>
		public void SetTip(int id, Vector position) {
			if (!tips.ContainsKey(id)) {
				tips[id] = new Pointable { Id = id, read = position };
			}
			tips[id].TipPosition = position;
		}

		/// <summary>Where the finger tip with that id is, or null.</summary>
		public Vector TipOf(int id) {
			return tips.ContainsKey(id) ? tips[id].TipPosition : null;
		}

		public void RemoveTip(int id) {
			tips.Remove(id);
		}

		/// <summary>The tips present now, each with its velocity since the last read.</summary>
		internal List<Pointable> Read() {
			float elapsed = Time.time - readAt;
			readAt = Time.time;
			foreach (Pointable p in tips.Values) {
				if (elapsed > 0) {
					p.TipVelocity = new Vector((p.TipPosition.x - p.read.x) / elapsed, (p.TipPosition.y - p.read.y) / elapsed, (p.TipPosition.z - p.read.z) / elapsed);
				}
				p.read = p.TipPosition;
			}
			return IsConnected ? new List<Pointable>(tips.Values) : new List<Pointable>();
		}
	}

	public static class UnityVectorExtension {
		public static Vector3 ToUnityTranslated(this Vector v) {
			return new Vector3(v.x, v.y, -v.z) / 1000;
		}
	}
}
