// Stand-in for the Unity engine: Transform, a local pose under a parent.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		[NonSerialized]
		Transform parentTransform;
		[NonSerialized]
		internal List<Transform> children = new List<Transform>();
		[NonSerialized]
		Vector3 localPos = Vector3.zero;
		[NonSerialized]
		Quaternion localRot = Quaternion.identity;
		[NonSerialized]
		Vector3 localSize = Vector3.one;

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localSize; } set { localSize = value; } }

		/// <summary>Setting the parent keeps the world pose.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				Vector3 s = lossyScale;
				Attach(value);
				position = p;
				rotation = r;
				localSize = value ? Divide(s, value.lossyScale) : s;
			}
		}

		internal void Attach(Transform value) {
			if (!ReferenceEquals(parentTransform, null)) {
				parentTransform.children.Remove(this);
			}
			parentTransform = value;
			if (!ReferenceEquals(value, null)) {
				value.children.Add(this);
			}
		}

		public Vector3 position {
			get { return parentTransform ? parentTransform.TransformPoint(localPos) : localPos; }
			set { localPos = parentTransform ? parentTransform.InverseTransformPoint(value) : value; }
		}

		public Quaternion rotation {
			get { return parentTransform ? parentTransform.rotation * localRot : localRot; }
			set { localRot = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * value : value; }
		}

		internal Vector3 lossyScale {
			get { return parentTransform ? Vector3.Scale(parentTransform.lossyScale, localSize) : localSize; }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public int childCount { get { return children.Count; } }

		/// <summary>
		/// An index out of range throws ArgumentOutOfRangeException from the list in this stub,
		/// while Unity throws a UnityException.
		/// </summary>
		public Transform GetChild(int index) {
			return children[index];
		}

		public Transform FindChild(string childName) {
			return children.Find(c => c.name == childName);
		}

		internal Vector3 TransformPoint(Vector3 p) {
			Vector3 inParent = localPos + localRot * Vector3.Scale(localSize, p);
			return parentTransform ? parentTransform.TransformPoint(inParent) : inParent;
		}

		internal Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 inParent = parentTransform ? parentTransform.InverseTransformPoint(p) : p;
			return Divide(Quaternion.Inverse(localRot) * (inParent - localPos), localSize);
		}

		static Vector3 Divide(Vector3 a, Vector3 b) {
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}

		public void LookAt(Vector3 worldPosition) {
			LookAt(worldPosition, Vector3.up);
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp) {
			Vector3 forward = worldPosition - position;
			if (forward != Vector3.zero) {
				rotation = Quaternion.LookRotation(forward, worldUp);
			}
		}

		/// <summary>Turns about an axis in local space by an angle in radians.</summary>
		public void RotateAroundLocal(Vector3 axis, float angle) {
			localRot = localRot * Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis);
		}
	}
}
