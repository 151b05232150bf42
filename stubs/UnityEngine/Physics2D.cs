// Stand-in for Unity's 2D physics, plain but real: bodies fall (gravity 9.81 times gravityScale), take
// forces over their mass and drag, and a dynamic body is pushed out of solid colliders; contacts are
// checked each fixed step and OnTriggerEnter2D/Stay2D/Exit2D or OnCollisionEnter2D/Stay2D/Exit2D are
// sent to both sides; Linecast and OverlapCircle query layer masks; a spring joint keeps its body within
// its distance of the connected body; friction (0.4 without a material) slows sliding in contact.
// Left out: rotation and torque (colliders are not rotated, a polygon is a box), restitution,
// continuous collision, and every member the game does not call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		internal static readonly Dictionary<string, int> layers = new Dictionary<string, int>();
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
		public static int NameToLayer(string layerName)
		{
			// Only Default and UI are built in here. Unity also names its built-in layers 1, 2 and
			// 4 (TransparentFX, Ignore Raycast and Water), and those give -1 here unless they have
			// been added to layers.
			if (layerName == "Default") return 0;
			if (layerName == "UI") return 5;
			int layer;
			return layers.TryGetValue(layerName, out layer) ? layer : -1;
		}
	}

	public class PhysicsMaterial2D : Object
	{
		public float friction = 0.4f;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f, drag, angularDrag = 0.05f, mass = 1f;
		public bool isKinematic, freezeRotation;
		[NonSerialized] internal Vector2 force;
		public void AddForce(Vector2 f) { force = force + f; }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		public PhysicsMaterial2D sharedMaterial;

		internal Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		internal Vector2 Center { get { return transform.TransformPoint(offset); } }
		internal virtual float Radius { get { return -1f; } }
		internal virtual Vector2 Half { get { return Vector2.zero; } }
		protected Vector3 Scale { get { Vector3 s = transform.lossyScale; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), 1); } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override float Radius { get { return radius * Math.Max(Scale.x, Scale.y); } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal override Vector2 Half { get { return new Vector2(size.x * Scale.x / 2, size.y * Scale.y / 2); } }
	}

	public class PolygonCollider2D : Collider2D
	{
		// a polygon is taken as a box of the size of a small sprite
		internal override Vector2 Half { get { return new Vector2(0.05f * Scale.x, 0.1f * Scale.y); } }
	}

	public class SpringJoint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
		public float distance = 0.3f;
	}

	// as in the Unity the game was written for, gameObject and transform are those of the other
	// side's rigidbody where it has one, else of its collider
	public class Collision2D
	{
		public Collider2D collider;
		internal Rigidbody2D rigidbody { get { return collider.attachedRigidbody; } }
		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
		public Transform transform { get { return gameObject.transform; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		const float Gravity = -9.81f, Skin = 0.01f;
		static List<Pair> contacts = new List<Pair>();

		struct Pair : IEquatable<Pair>
		{
			public Collider2D a, b;
			public bool trigger;
			public bool Equals(Pair o) { return ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b) && trigger == o.trigger; }
			public override int GetHashCode() { return a.GetHashCode() * 31 + b.GetHashCode() + (trigger ? 1 : 0); }
		}

		internal static void Reset() { contacts.Clear(); }

		static List<T> Live<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
					{
						T t = c as T;
						if (t != null && !t.destroyed && !(t is Behaviour && !((Behaviour)(Component)t).enabled)) list.Add(t);
					}
			return list;
		}

		// how far b reaches into a; n points from a towards b
		static bool Overlap(Collider2D a, Collider2D b, out Vector2 n, out float depth)
		{
			Vector2 ca = a.Center, cb = b.Center;
			float ra = a.Radius, rb = b.Radius;
			n = new Vector2(0, 1);
			depth = 0;
			if (ra >= 0 && rb >= 0)
			{
				Vector2 d = cb - ca;
				float m = d.magnitude;
				if (m > 1e-6f) n = d / m;
				depth = ra + rb - m;
			}
			else if (ra < 0 && rb < 0)
			{
				Vector2 ha = a.Half, hb = b.Half;
				float dx = cb.x - ca.x, dy = cb.y - ca.y;
				float px = ha.x + hb.x - Math.Abs(dx), py = ha.y + hb.y - Math.Abs(dy);
				if (px < py) { n = new Vector2(dx < 0 ? -1 : 1, 0); depth = px; }
				else { n = new Vector2(0, dy < 0 ? -1 : 1); depth = py; }
			}
			else if (ra >= 0)
			{
				Vector2 h = b.Half;
				Vector2 q = new Vector2(Math.Max(cb.x - h.x, Math.Min(ca.x, cb.x + h.x)), Math.Max(cb.y - h.y, Math.Min(ca.y, cb.y + h.y)));
				Vector2 v = q - ca;
				float m = v.magnitude;
				if (m > 1e-6f) { n = v / m; depth = ra - m; }
				else
				{
					float left = ca.x - (cb.x - h.x), right = cb.x + h.x - ca.x, down = ca.y - (cb.y - h.y), up = cb.y + h.y - ca.y;
					float least = Math.Min(Math.Min(left, right), Math.Min(down, up));
					n = least == left ? new Vector2(1, 0) : least == right ? new Vector2(-1, 0) : least == down ? new Vector2(0, 1) : new Vector2(0, -1);
					depth = ra + least;
				}
			}
			else
			{
				bool hit = Overlap(b, a, out n, out depth);
				n = -n;
				return hit;
			}
			return depth > 0;
		}

		static bool Dynamic(Rigidbody2D rb) { return rb != null && !rb.isKinematic; }

		internal static void Simulate(float dt)
		{
			foreach (SpringJoint2D joint in Live<SpringJoint2D>())
			{
				Rigidbody2D rb = joint.GetComponent<Rigidbody2D>();
				// A joint with no connected body does nothing here. In Unity such a joint is held
				// to its connected anchor, a fixed point in world space.
				if (!Dynamic(rb) || !joint.connectedBody) continue;
				Vector2 d = (Vector2)joint.connectedBody.transform.position - (Vector2)rb.transform.position;
				float m = d.magnitude;
				// Only a stretched joint acts here: it moves its own body straight back to the
				// distance and removes its outward speed. Unity's SpringJoint2D is a spring with
				// frequency and damping that acts on both bodies and also pushes them apart when
				// they are closer than the distance.
				if (m <= joint.distance || m < 1e-6f) continue;
				Vector2 dir = d / m;
				rb.transform.position = rb.transform.position + (Vector3)(dir * (m - joint.distance));
				float away = rb.velocity.x * dir.x + rb.velocity.y * dir.y;
				if (away < 0) rb.velocity = rb.velocity - dir * away;
			}

			foreach (Rigidbody2D rb in Live<Rigidbody2D>())
			{
				// A kinematic body is not moved here at all. Unity still moves a kinematic
				// Rigidbody2D by its velocity and only leaves out gravity and forces.
				if (rb.isKinematic) { rb.force = Vector2.zero; continue; }
				Vector2 v = rb.velocity + new Vector2(0, Gravity * rb.gravityScale * dt) + rb.force * (dt / rb.mass);
				rb.force = Vector2.zero;
				rb.velocity = v * (1f / (1f + rb.drag * dt));
				rb.transform.position = rb.transform.position + (Vector3)(rb.velocity * dt);
			}

			List<Collider2D> colliders = Live<Collider2D>();
			Rigidbody2D[] bodies = new Rigidbody2D[colliders.Count];
			for (int i = 0; i < colliders.Count; i++) bodies[i] = colliders[i].attachedRigidbody;

			List<Pair> now = new List<Pair>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Rigidbody2D ra = bodies[i], rb = bodies[j];
					if (ra == null && rb == null || ReferenceEquals(ra, rb)) continue;
					Collider2D a = colliders[i], b = colliders[j];
					Vector2 n;
					float depth;
					Overlap(a, b, out n, out depth);
					bool trigger = a.isTrigger || b.isTrigger;
					if (trigger ? depth <= 0 : depth <= -Skin) continue;
					if (!trigger)
					{
						if (!Dynamic(ra) && !Dynamic(rb)) continue;
						if (depth > 0) Separate(ra, rb, n, depth, (float)Math.Sqrt(Friction(a) * Friction(b)));
					}
					now.Add(new Pair { a = a, b = b, trigger = trigger });
				}

			HashSet<Pair> before = new HashSet<Pair>(contacts), after = new HashSet<Pair>(now);
			foreach (Pair p in now)
			{
				bool stay = before.Contains(p);
				Send(p, p.trigger ? (stay ? "OnTriggerStay2D" : "OnTriggerEnter2D") : (stay ? "OnCollisionStay2D" : "OnCollisionEnter2D"));
			}
			foreach (Pair p in contacts)
				if (!after.Contains(p) && p.a && p.b && p.a.gameObject.activeInHierarchy && p.b.gameObject.activeInHierarchy)
					Send(p, p.trigger ? "OnTriggerExit2D" : "OnCollisionExit2D");
			contacts = now;
		}

		static float Friction(Collider2D c) { return c.sharedMaterial != null ? c.sharedMaterial.friction : 0.4f; }

		static void Separate(Rigidbody2D ra, Rigidbody2D rb, Vector2 n, float depth, float friction)
		{
			bool da = Dynamic(ra), db = Dynamic(rb);
			float share = da && db ? 0.5f : 1f;
			if (da) Push(ra, -n, depth * share, friction);
			if (db) Push(rb, n, depth * share, friction);
		}

		// moves a body out along dir, drops its speed into the contact and, by friction, some of its sliding
		static void Push(Rigidbody2D body, Vector2 dir, float amount, float friction)
		{
			body.transform.position = body.transform.position + (Vector3)(dir * amount);
			float into = body.velocity.x * dir.x + body.velocity.y * dir.y;
			if (into >= 0) return;
			Vector2 v = body.velocity - dir * into, tangent = new Vector2(-dir.y, dir.x);
			float slide = v.x * tangent.x + v.y * tangent.y;
			float slowed = Math.Max(0, Math.Abs(slide) + friction * into) * Math.Sign(slide);
			body.velocity = v + tangent * (slowed - slide);
		}

		static void Send(Pair p, string message)
		{
			Deliver(p.a, p.b, message, p.trigger);
			Deliver(p.b, p.a, message, p.trigger);
		}

		static void Deliver(Collider2D self, Collider2D other, string message, bool trigger)
		{
			if (!self || !other) return;
			object arg = trigger ? (object)other : new Collision2D { collider = other };
			Engine.SendMessage(self.gameObject, message, arg);
			Rigidbody2D rb = self.attachedRigidbody;
			if (rb != null && rb.gameObject != self.gameObject) Engine.SendMessage(rb.gameObject, message, arg);
		}

		static bool OnMask(Collider2D c, int mask) { return (mask & (1 << c.gameObject.layer)) != 0; }

		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			RaycastHit2D best = new RaycastHit2D();
			float bestT = float.MaxValue;
			Vector2 d = end - start;
			foreach (Collider2D c in Live<Collider2D>())
			{
				if (!OnMask(c, layerMask)) continue;
				float t = Enter(c, start, d);
				if (t >= 0 && t < bestT) { bestT = t; best.collider = c; }
			}
			return best;
		}

		// where along start + d * t (0..1) the segment enters the collider, or -1
		static float Enter(Collider2D c, Vector2 start, Vector2 d)
		{
			Vector2 center = c.Center;
			float r = c.Radius;
			if (r >= 0)
			{
				Vector2 f = start - center;
				float a = d.x * d.x + d.y * d.y, b = 2 * (f.x * d.x + f.y * d.y), cc = f.x * f.x + f.y * f.y - r * r;
				if (cc <= 0) return 0;
				float disc = b * b - 4 * a * cc;
				if (disc < 0 || a < 1e-12f) return -1;
				float t = (-b - (float)Math.Sqrt(disc)) / (2 * a);
				return t >= 0 && t <= 1 ? t : -1;
			}
			Vector2 h = c.Half;
			float tmin = 0, tmax = 1;
			float[] s = { start.x, start.y }, dd = { d.x, d.y }, lo = { center.x - h.x, center.y - h.y }, hi = { center.x + h.x, center.y + h.y };
			for (int i = 0; i < 2; i++)
			{
				if (Math.Abs(dd[i]) < 1e-9f)
				{
					if (s[i] < lo[i] || s[i] > hi[i]) return -1;
					continue;
				}
				float t1 = (lo[i] - s[i]) / dd[i], t2 = (hi[i] - s[i]) / dd[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
				if (tmin > tmax) return -1;
			}
			return tmin;
		}

		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
		{
			GameObject probe = new GameObject("probe", true);
			probe.transform.position = point;
			CircleCollider2D circle = new CircleCollider2D { radius = radius };
			probe.Attach(circle);
			try
			{
				foreach (Collider2D c in Live<Collider2D>())
				{
					Vector2 n;
					float depth;
					if (OnMask(c, layerMask) && Overlap(circle, c, out n, out depth)) return c;
				}
				return null;
			}
			finally { circle.destroyed = probe.destroyed = true; }
		}
	}
}
