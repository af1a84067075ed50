// Stand-in for Unity's 2D physics (Unity's engine can't be had here).
using System.Collections.Generic;

namespace UnityEngine {
	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;
		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction.normalized;
		}
		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct LayerMask {
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
		// Unity's built-in layers; UI is layer 5.
		public static int GetMask(params string[] layerNames) {
			int mask = 0;
			foreach (string n in layerNames) {
				// Only these six built-in names resolve; a layer named in a project's settings,
				// which Unity's GetMask would include, adds no bit here.
				int i = System.Array.IndexOf(new[] { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" }, n);
				if (i >= 0) mask |= 1 << i;
			}
			return mask;
		}
	}

	public class Collider2D : Behaviour {
		public Collider2D() { Physics2D.colliders.Add(this); }

		internal virtual Rect Box { get { return new Rect(transform.position.x, transform.position.y, 0, 0); } }
		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = Vector2.one;
		public Vector2 offset;

		// An axis-aligned box scaled by the transform's lossyScale.
		internal override Rect Box {
			get {
				// The transform's rotation plays no part in the box, whereas in Unity a
				// BoxCollider2D turns with its object.
				Vector3 s = transform.lossyScale;
				Vector2 half = new Vector2(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y)) * 0.5f;
				Vector2 center = (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y);
				return new Rect(center - half, half * 2f);
			}
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public bool isKinematic;
		/// <summary>
		/// The simulation below never rotates a body, so this flag changes nothing here; in Unity
		/// it keeps contacts from turning the body.
		/// </summary>
		public bool freezeRotation;
		public float gravityScale = 1f;
		internal Vector2? moveTarget;
		internal Vector2 moved;
		internal Rigidbody2D ground;

		public Rigidbody2D() { Physics2D.bodies.Add(this); }

		public Vector2 position {
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}
		// Applied at the next physics step.
		public void MovePosition(Vector2 position) { moveTarget = position; }
	}

	public class Collision2D {
		public Collider2D collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public Vector2 point;
		public float distance;
	}

	// Dynamic bodies fall with gravity and move by their velocity, swept in short moves so that a fast
	// fall lands instead of passing through; each is pushed out of the colliders it meets along the
	// shortest way, and one resting on a kinematic body is carried by that body's move.
	public static class Physics2D {
		public static Vector2 gravity = new Vector2(0, -9.81f);
		internal static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
		internal static readonly List<Collider2D> colliders = new List<Collider2D>();
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
		const float SweepStep = 0.1f;

		static bool Live(Component c) { return !c.destroyed && c.gameObject.activeInHierarchy; }

		internal static void Simulate(float dt) {
			bodies.RemoveAll(b => b.destroyed);
			colliders.RemoveAll(c => c.destroyed);
			foreach (Rigidbody2D body in bodies) {
				body.moved = Vector2.zero;
				if (!body.moveTarget.HasValue) continue;
				if (Live(body)) {
					body.moved = body.moveTarget.Value - body.position;
					body.position = body.moveTarget.Value;
				}
				body.moveTarget = null;
			}
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			foreach (Rigidbody2D body in bodies.ToArray()) {
				if (body.isKinematic || !Live(body)) continue;
				if (body.ground != null && Live(body.ground)) body.position += body.ground.moved;
				body.ground = null;
				body.velocity += gravity * body.gravityScale * dt;
				Collider2D own = body.GetComponent<Collider2D>();
				Vector2 move = body.velocity * dt;
				int steps = Mathf.Max(1, Mathf.CeilToInt(move.magnitude / SweepStep));
				for (int i = 0; i < steps; i++) {
					body.position += move / steps;
					if (own != null && own.Live && Resolve(body, own, now)) break;
				}
			}
			// A pair that stops touching just drops out of contacts with no OnCollisionExit2D,
			// which Unity would send.
			foreach ((Collider2D a, Collider2D b) in now) {
				string message = contacts.Contains((a, b)) ? "OnCollisionStay2D" : "OnCollisionEnter2D";
				Engine.Send(a.gameObject, message, new Collision2D { collider = b });
				Engine.Send(b.gameObject, message, new Collision2D { collider = a });
			}
			contacts = now;
		}

		// Pushes the body out of each collider it overlaps; true when the move was stopped.
		static bool Resolve(Rigidbody2D body, Collider2D own, HashSet<(Collider2D, Collider2D)> touching) {
			bool stopped = false;
			foreach (Collider2D other in colliders.ToArray()) {
				if (other == own || !other.Live || other.gameObject == body.gameObject) continue;
				Rect a = own.Box, b = other.Box;
				float dx = Mathf.Min(a.xMax, b.xMax) - Mathf.Max(a.xMin, b.xMin);
				float dy = Mathf.Min(a.yMax, b.yMax) - Mathf.Max(a.yMin, b.yMin);
				if (dx <= 0 || dy <= 0) continue;
				touching.Add((own, other));
				if (dy <= dx) {
					float sign = a.center.y >= b.center.y ? 1f : -1f;
					body.position += new Vector2(0, sign * dy);
					if (body.velocity.y * sign < 0) {
						body.velocity = new Vector2(body.velocity.x, 0);
						stopped = true;
					}
					if (sign > 0) body.ground = other.GetComponent<Rigidbody2D>();
				} else {
					float sign = a.center.x >= b.center.x ? 1f : -1f;
					body.position += new Vector2(sign * dx, 0);
					if (body.velocity.x * sign < 0) {
						body.velocity = new Vector2(0, body.velocity.y);
						stopped = true;
					}
				}
			}
			return stopped;
		}

		public static Collider2D OverlapPoint(Vector2 point) { return OverlapPoint(point, ~(1 << 2)); }
		// The lowest z wins where several colliders hold the point.
		public static Collider2D OverlapPoint(Vector2 point, int layerMask) {
			Collider2D found = null;
			foreach (Collider2D c in colliders)
				if (c.Live && (layerMask & (1 << c.gameObject.layer)) != 0 && Contains(c.Box, point)
					&& (found == null || c.transform.position.z < found.transform.position.z)) found = c;
			return found;
		}

		// The first collider whose box the ray crosses at that collider's z.
		public static RaycastHit2D GetRayIntersection(Ray ray, float distance) {
			RaycastHit2D hit = new RaycastHit2D();
			foreach (Collider2D c in colliders) {
				if (!c.Live || Mathf.Abs(ray.direction.z) < 1e-6f) continue;
				float t = (c.transform.position.z - ray.origin.z) / ray.direction.z;
				Vector3 p = ray.GetPoint(t);
				if (t < 0 || t > distance || !Contains(c.Box, p) || (hit.collider != null && t >= hit.distance)) continue;
				hit = new RaycastHit2D { collider = c, point = p, distance = t };
			}
			return hit;
		}

		static bool Contains(Rect r, Vector2 p) {
			return p.x >= r.xMin && p.x <= r.xMax && p.y >= r.yMin && p.y <= r.yMax;
		}
	}
}
