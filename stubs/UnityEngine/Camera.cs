// Stand-in for UnityEngine.Camera (Unity's renderer can't be had here): an orthographic view that
// looks along its forward axis, with the conversions between screen, viewport and world points.
using System.Collections.Generic;

namespace UnityEngine {
	public class Camera : Behaviour {
		internal static readonly List<Camera> all = new List<Camera>();
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);
		public Color backgroundColor = Color.black;

		public Camera() { all.Add(this); }

		public static Camera main {
			get {
				all.RemoveAll(c => c.destroyed);
				foreach (Camera c in all)
					if (c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}

		float HalfWidth { get { return orthographicSize * (Screen.width * rect.width) / (Screen.height * rect.height); } }

		public Vector3 ScreenToViewportPoint(Vector3 p) {
			return new Vector3((p.x / Screen.width - rect.x) / rect.width, (p.y / Screen.height - rect.y) / rect.height, p.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 v = ScreenToViewportPoint(p);
			Vector3 local = new Vector3((v.x * 2f - 1f) * HalfWidth, (v.y * 2f - 1f) * orthographicSize, p.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float vx = local.x / HalfWidth * 0.5f + 0.5f;
			float vy = local.y / orthographicSize * 0.5f + 0.5f;
			return new Vector3((rect.x + vx * rect.width) * Screen.width, (rect.y + vy * rect.height) * Screen.height, local.z);
		}
		public Ray ScreenPointToRay(Vector3 p) {
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.rotation * Vector3.forward);
		}
	}
}
