// Stand-in for the Unity engine: Camera, perspective or orthographic, over the whole screen.
using System;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float fieldOfView = 60;
		public bool orthographic;
		public float orthographicSize = 5;

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main {
			get {
				return Engine.Live<Camera>().Find(c => c.enabled && c.gameObject.tag == "MainCamera");
			}
		}

		public static Camera mainCamera { get { return main; } }

		public float GetScreenWidth() {
			return Screen.width;
		}

		public float GetScreenHeight() {
			return Screen.height;
		}

		float aspect { get { return (float)Screen.width / Screen.height; } }
		float tan { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }

		/// <summary>The screen point's offset from the centre in half heights of the view.</summary>
		Vector3 Offset(Vector3 screen) {
			float h = orthographic ? orthographicSize : tan;
			return new Vector3((screen.x / Screen.width * 2 - 1) * h * aspect, (screen.y / Screen.height * 2 - 1) * h);
		}

		public Ray ScreenPointToRay(Vector3 position) {
			Vector3 o = Offset(position);
			Quaternion r = transform.rotation;
			if (orthographic) {
				return new Ray(transform.position + r * o, transform.forward);
			}
			return new Ray(transform.position, r * new Vector3(o.x, o.y, 1));
		}

		/// <summary>z is the given distance in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			Vector3 o = Offset(position);
			Vector3 local = orthographic ? new Vector3(o.x, o.y, position.z) : new Vector3(o.x, o.y, 1) * position.z;
			return transform.position + transform.rotation * local;
		}

		/// <summary>Pixels, and z the distance in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = orthographic ? orthographicSize : tan * local.z;
			return new Vector3((local.x / (h * aspect) + 1) / 2 * Screen.width, (local.y / h + 1) / 2 * Screen.height, local.z);
		}
	}
}
