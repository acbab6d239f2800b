// Stand-in for the Unity engine: box and sphere colliders, raycasts, and rigidbodies that fall, move,
// report the colliders they start to touch and stop against those they keep touching (no bounce).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct LayerMask {
		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

		public static int NameToLayer(string layerName) {
			return Array.IndexOf(Engine.layers, layerName);
		}
	}

	public struct RaycastHit {
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	/// <summary>
	/// Carries only the other object, while Unity's Collision also reports contact points and
	/// relative velocity.
	/// </summary>
	public class Collision {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}

	/// <summary>
	/// Only two force modes exist in this stub, while Unity's ForceMode also has Acceleration and
	/// VelocityChange.
	/// </summary>
	public enum ForceMode {
		Force,
		Impulse
	}

	/// <summary>Its shape comes from the transform's position, rotation and scale.</summary>
	public abstract class Collider : Component {
		public bool enabled = true;

		internal abstract bool Raycast(Ray ray, out float distance);
		internal abstract Vector3 ClosestPoint(Vector3 point);

		internal float radius {
			get {
				Vector3 s = transform.lossyScale;
				return 0.5f * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	/// <summary>A unit cube in the transform's space.</summary>
	public class BoxCollider : Collider {
		bool Flat() {
			Vector3 s = transform.lossyScale;
			return s.x == 0 || s.y == 0 || s.z == 0;
		}

		internal override bool Raycast(Ray ray, out float distance) {
			distance = 0;
			if (Flat()) {
				return false;
			}
			Vector3 o = transform.InverseTransformPoint(ray.origin);
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z };
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(ds[i]) < 1e-9f) {
					if (Math.Abs(os[i]) > 0.5f) {
						return false;
					}
					continue;
				}
				float t1 = (-0.5f - os[i]) / ds[i], t2 = (0.5f - os[i]) / ds[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near <= far && near >= 0;
		}

		internal override Vector3 ClosestPoint(Vector3 point) {
			if (Flat()) {
				return Vector3.one * float.MaxValue;
			}
			Vector3 p = transform.InverseTransformPoint(point);
			return transform.TransformPoint(new Vector3(Mathf.Clamp(p.x, -0.5f, 0.5f), Mathf.Clamp(p.y, -0.5f, 0.5f), Mathf.Clamp(p.z, -0.5f, 0.5f)));
		}
	}

	/// <summary>A sphere of diameter 1 in the transform's largest scale.</summary>
	public class SphereCollider : Collider {
		internal override bool Raycast(Ray ray, out float distance) {
			Vector3 oc = ray.origin - transform.position;
			float b = Vector3.Dot(oc, ray.direction), c = Vector3.Dot(oc, oc) - radius * radius;
			float disc = b * b - c;
			distance = -b - Mathf.Sqrt(Math.Max(disc, 0));
			return disc >= 0 && c > 0 && distance >= 0;
		}

		internal override Vector3 ClosestPoint(Vector3 point) {
			Vector3 d = point - transform.position;
			return d.magnitude <= radius ? point : transform.position + d.normalized * radius;
		}
	}

	public class Rigidbody : Component {
		public bool isKinematic;
		public float mass = 1;
		public Vector3 velocity;
		/// <summary>The colliders it touches, with the frame in which each touch began.</summary>
		[NonSerialized]
		internal Dictionary<Collider, int> touching = new Dictionary<Collider, int>();

		public void AddForce(Vector3 force) {
			AddForce(force, ForceMode.Force);
		}

		public void AddForce(Vector3 force, ForceMode mode) {
			if (!isKinematic) {
				// This stub changes velocity at once and scales Force by Time.deltaTime, while
				// Unity applies added forces at its next physics step and scales by the fixed
				// timestep.
				velocity += mode == ForceMode.Impulse ? force / mass : force / mass * Time.deltaTime;
			}
		}
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		/// <summary>The nearest enabled collider on a layer in the mask, within the distance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) {
			hit = new RaycastHit();
			bool found = false;
			foreach (Collider c in Engine.Live<Collider>()) {
				float d;
				if (c.enabled && (layerMask & 1 << c.gameObject.layer) != 0 && c.Raycast(ray, out d) && d <= distance && (!found || d < hit.distance)) {
					found = true;
					hit = new RaycastHit { point = ray.origin + ray.direction * d, distance = d, collider = c };
				}
			}
			return found;
		}

		/// <summary>
		/// Moves each falling body in small steps and reports each collider it starts to touch; a body
		/// that keeps moving into a collider that it touched in an earlier frame stops.
		/// </summary>
		internal static void Step() {
			foreach (Rigidbody body in Engine.Live<Rigidbody>()) {
				if (body.isKinematic) {
					body.touching.Clear();
					continue;
				}
				// Every non-kinematic body gets gravity here, scaled by the frame's deltaTime,
				// while Unity's Rigidbody can switch gravity off with useGravity and Unity steps
				// physics at fixedDeltaTime intervals.
				body.velocity += gravity * Time.deltaTime;
				Collider own = body.collider;
				int steps = own ? (int)Mathf.Clamp((float)Math.Ceiling(body.velocity.magnitude * Time.deltaTime / own.radius), 1, 50) : 1;
				for (int i = 0; i < steps && body && !body.isKinematic; i++) {
					Vector3 before = body.transform.position;
					body.transform.position += body.velocity * (Time.deltaTime / steps);
					if (own && own.enabled && Touch(body, own)) {
						body.transform.position = before;
						body.velocity = Vector3.zero;
						break;
					}
				}
			}
		}

		static bool Touch(Rigidbody body, Collider own) {
			bool blocked = false;
			Vector3 centre = own.transform.position;
			foreach (Collider other in Engine.Live<Collider>()) {
				if (other.gameObject == body.gameObject || !own) {
					continue;
				}
				Vector3 away = centre - other.ClosestPoint(centre);
				bool touches = other.enabled && away.magnitude <= own.radius;
				int began = 0;
				if (touches && !body.touching.TryGetValue(other, out began)) {
					body.touching[other] = Engine.frame;
					Engine.Send(body.gameObject, "OnCollisionEnter", new Collision { gameObject = other.gameObject });
					Engine.Send(other.gameObject, "OnCollisionEnter", new Collision { gameObject = body.gameObject });
				} else if (!touches) {
					body.touching.Remove(other);
				} else if (began < Engine.frame && Vector3.Dot(body.velocity, away) < 0) {
					blocked = true;
				}
			}
			return blocked;
		}
	}
}
