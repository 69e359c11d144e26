// Stand-in for the Unity engine's API: 2D physics (bodies under gravity and impulses, box/circle colliders, trigger and collision messages) and LayerMask.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode2D { Force = 0, Impulse = 1 }

	public struct LayerMask
	{
		static readonly string[] names = new string[32];
		static LayerMask()
		{
			names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
			names[8] = "ball";
		}
		int m_Mask;
		public int value { get { return m_Mask; } set { m_Mask = value; } }
		public static implicit operator int(LayerMask m) { return m.m_Mask; }
		public static implicit operator LayerMask(int i) { return new LayerMask { m_Mask = i }; }
		/// <summary>The layer's number from the fixed table (Default 0 ... ball 8); -1 if unknown.</summary>
		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
		public static string LayerToName(int layer) { return layer >= 0 && layer < 32 ? names[layer] ?? "" : ""; }
		public static int GetMask(params string[] layerNames)
		{
			int m = 0;
			foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
			return m;
		}
	}

	public sealed class PhysicsMaterial2D : Object
	{
		public float bounciness { get; set; }
		public float friction { get; set; } = 0.4f;
		public PhysicsMaterial2D() { }
		public PhysicsMaterial2D(string name) { m_name = name; }
	}

	public struct ContactPoint2D
	{
		public Vector2 point { get; internal set; }
		public Vector2 normal { get; internal set; }
		public Collider2D collider { get; internal set; }
		public Collider2D otherCollider { get; internal set; }
	}

	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
		public Collider2D otherCollider { get; internal set; }
		public Rigidbody2D rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		public Rigidbody2D otherRigidbody { get { return otherCollider != null ? otherCollider.attachedRigidbody : null; } }
		public Transform transform { get { return collider.transform; } }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Vector2 relativeVelocity { get; internal set; }
		public ContactPoint2D[] contacts { get; internal set; }
		public bool enabled { get { return true; } }
	}

	public class Rigidbody2D : Component
	{
		[NonSerialized] internal Vector2 m_force;
		[NonSerialized] internal float m_torque;
		[NonSerialized] bool m_sleeping;

		public Rigidbody2D() { Physics2D.bodies.Add(this); }

		public Vector2 velocity { get; set; }
		/// <summary>Degrees per second about z.</summary>
		public float angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public float gravityScale { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public bool isKinematic { get; set; }
		public bool simulated { get; set; } = true;
		public bool fixedAngle { get; set; }
		public bool freezeRotation { get { return fixedAngle; } set { fixedAngle = value; } }
		public PhysicsMaterial2D sharedMaterial { get; set; }

		public Vector2 position
		{
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}
		public float rotation
		{
			get { return transform.eulerAngles.z; }
			set { Vector3 e = transform.eulerAngles; transform.eulerAngles = new Vector3(e.x, e.y, value); }
		}
		public Vector2 worldCenterOfMass { get { return position; } }
		/// <summary>Of a disc or box the size of the body's first collider (1 unit when it has none).</summary>
		public float inertia
		{
			get
			{
				Collider2D c = GetComponent<Collider2D>();
				Vector2 h = c != null ? c.HalfExtents() : new Vector2(0.5f, 0.5f);
				return Math.Max(1e-6f, mass * (h.x * h.x + h.y * h.y) / 2f);
			}
		}

		public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			m_sleeping = false;
			if (mode == ForceMode2D.Impulse) velocity += force / mass; else m_force += force;
		}
		public void AddForceAtPosition(Vector2 force, Vector2 position) { AddForceAtPosition(force, position, ForceMode2D.Force); }
		/// <summary>The force, and the torque it makes about the body's centre.</summary>
		public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode)
		{
			AddForce(force, mode);
			Vector2 r = position - worldCenterOfMass;
			AddTorque(r.x * force.y - r.y * force.x, mode);
		}
		public void AddTorque(float torque) { AddTorque(torque, ForceMode2D.Force); }
		public void AddTorque(float torque, ForceMode2D mode)
		{
			if (mode == ForceMode2D.Impulse) angularVelocity += torque / inertia * Mathf.Rad2Deg; else m_torque += torque;
		}
		public void MovePosition(Vector2 p) { position = p; }
		public void MoveRotation(float angle) { rotation = angle; }
		public void Sleep() { m_sleeping = true; velocity = Vector2.zero; angularVelocity = 0; }
		public void WakeUp() { m_sleeping = false; }
		public bool IsSleeping() { return m_sleeping; }
		public bool IsAwake() { return !m_sleeping; }
	}

	public class Collider2D : Behaviour
	{
		public Collider2D() { Physics2D.colliders.Add(this); }
		public bool isTrigger { get; set; }
		public Vector2 offset { get; set; }
		public PhysicsMaterial2D sharedMaterial { get; set; }
		public Rigidbody2D attachedRigidbody { get { return m_go != null ? m_go.GetComponentInParent<Rigidbody2D>() : null; } }
		public Bounds bounds { get { return new Bounds(WorldCenter(), HalfExtents() * 2f); } }
		public bool OverlapPoint(Vector2 p) { Vector2 c = WorldCenter(), h = HalfExtents(); return Math.Abs(p.x - c.x) <= h.x && Math.Abs(p.y - c.y) <= h.y; }

		internal Vector2 WorldCenter() { return transform.TransformPoint(offset); }
		internal virtual Vector2 LocalHalf() { return Vector2.zero; }
		/// <summary>Half size of the world-aligned box around the shape.</summary>
		internal virtual Vector2 HalfExtents()
		{
			Vector3 s = transform.lossyScale;
			Vector2 h = LocalHalf();
			h = new Vector2(Math.Abs(h.x * s.x), Math.Abs(h.y * s.y));
			Vector3 ax = transform.rotation * Vector3.right, ay = transform.rotation * Vector3.up;
			return new Vector2(Math.Abs(ax.x) * h.x + Math.Abs(ay.x) * h.y, Math.Abs(ax.y) * h.x + Math.Abs(ay.y) * h.y);
		}
		internal virtual float Radius() { return -1f; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
		public Vector2 center { get { return offset; } set { offset = value; } }
		internal override Vector2 LocalHalf() { return size * 0.5f; }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;
		public Vector2 center { get { return offset; } set { offset = value; } }
		internal override Vector2 LocalHalf() { return new Vector2(radius, radius); }
		internal override float Radius() { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); }
		internal override Vector2 HalfExtents() { float r = Radius(); return new Vector2(r, r); }
	}

	/// <summary>
	/// Each frame: bodies move under gravity, forces and velocity; a body's collider that enters a trigger sends
	/// OnTriggerEnter2D to both objects; one that hits a solid collider is pushed out, bounces (the larger
	/// bounciness of the two materials, 0.5 without one) and sends OnCollisionEnter2D to both. World-aligned
	/// boxes and circles.
	/// </summary>
	public static class Physics2D
	{
		internal static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
		internal static readonly List<Collider2D> colliders = new List<Collider2D>();
		static readonly bool[,] ignoreLayers = new bool[32, 32];
		static Dictionary<long, Contact> contacts = new Dictionary<long, Contact>();

		public static Vector2 gravity { get; set; }
		public static float velocityThreshold { get; set; } = 1f;
		/// <summary>Bounciness when neither collider has a material.</summary>
		public static float defaultBounciness { get; set; } = 0.5f;

		static Physics2D() { ResetToDefault(); }

		class Contact { public Collider2D a, b; public bool trigger; public Vector2 point, normal, relVel; }

		internal static void ResetToDefault() { gravity = new Vector2(0, -9.81f); velocityThreshold = 1f; defaultBounciness = 0.5f; Array.Clear(ignoreLayers, 0, ignoreLayers.Length); }
		internal static void Clear() { bodies.Clear(); colliders.Clear(); contacts.Clear(); }

		public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) { ignoreLayers[layer1, layer2] = ignoreLayers[layer2, layer1] = ignore; }
		public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return ignoreLayers[layer1, layer2]; }

		public static Collider2D OverlapPoint(Vector2 point)
		{
			foreach (Collider2D c in Live()) if (c.OverlapPoint(point)) return c;
			return null;
		}

		static List<Collider2D> Live()
		{
			colliders.RemoveAll(c => c.m_destroyed);
			List<Collider2D> l = new List<Collider2D>();
			foreach (Collider2D c in colliders) if (c.m_enableCalled) l.Add(c);
			return l;
		}

		internal static void Step(float dt)
		{
			bodies.RemoveAll(b => b.m_destroyed);
			if (bodies.Count == 0 && contacts.Count == 0) return;
			List<Collider2D> live = Live();
			Dictionary<long, Contact> now = new Dictionary<long, Contact>();
			foreach (Rigidbody2D body in bodies.ToArray())
			{
				if (body.m_destroyed || !body.simulated || !body.m_go.activeInHierarchy) continue;
				Move(body, dt, live, now);
			}
			Dispatch(now);
		}

		static void Move(Rigidbody2D body, float dt, List<Collider2D> live, Dictionary<long, Contact> now)
		{
			if (!body.isKinematic && !body.IsSleeping())
			{
				body.velocity += (gravity * body.gravityScale + body.m_force / body.mass) * dt;
				if (body.drag > 0) body.velocity *= 1f / (1f + body.drag * dt);
				body.angularVelocity += body.m_torque / body.inertia * Mathf.Rad2Deg * dt;
				if (body.angularDrag > 0) body.angularVelocity *= 1f / (1f + body.angularDrag * dt);
			}
			body.m_force = Vector2.zero;
			body.m_torque = 0;
			List<Collider2D> own = new List<Collider2D>();
			foreach (Collider2D c in live) if (c.attachedRigidbody == body) own.Add(c);
			float minHalf = float.MaxValue;
			foreach (Collider2D c in own) { Vector2 h = c.HalfExtents(); minHalf = Math.Min(minHalf, Math.Min(h.x, h.y)); }
			Vector2 move = body.velocity * dt;
			int steps = own.Count == 0 || minHalf <= 0 ? 1 : Math.Min(32, Math.Max(1, (int)Math.Ceiling(move.magnitude / (0.5f * minHalf))));
			for (int s = 0; s < steps; s++)
			{
				Transform t = body.transform;
				Vector2 d = body.velocity * (dt / steps);
				t.position += new Vector3(d.x, d.y, 0);
				foreach (Collider2D mine in own)
					foreach (Collider2D other in live)
					{
						if (other.attachedRigidbody == body || ignoreLayers[mine.m_go.layer, other.m_go.layer]) continue;
						Vector2 n; float depth;
						bool trigger = mine.isTrigger || other.isTrigger;
						float skin = trigger ? 0f : 0.01f * Math.Max(1e-6f, Math.Min(minHalf, Min(other.HalfExtents())));
						if (!Penetration(mine, other, out n, out depth) || depth <= -skin) continue;
						long key = Key(mine, other);
						Contact c;
						if (!now.TryGetValue(key, out c)) now[key] = c = new Contact { a = mine, b = other, trigger = trigger, relVel = body.velocity };
						if (trigger || body.isKinematic || depth <= 0) continue;
						t.position += new Vector3(n.x * depth, n.y * depth, 0);
						float vn = Vector2.Dot(body.velocity, n);
						c.normal = n;
						c.point = mine.WorldCenter() - n * Min(mine.HalfExtents());
						if (vn < 0)
						{
							float e = Math.Max(Bounce(mine), Bounce(other));
							if (-vn < velocityThreshold) e = 0;
							body.velocity -= (1f + e) * vn * n;
						}
					}
			}
			if (!body.fixedAngle && body.angularVelocity != 0) body.transform.Rotate(0, 0, body.angularVelocity * dt, Space.World);
		}

		static float Min(Vector2 v) { return Math.Min(v.x, v.y); }

		static float Bounce(Collider2D c)
		{
			PhysicsMaterial2D m = c.sharedMaterial;
			if (m == null && c.attachedRigidbody != null) m = c.attachedRigidbody.sharedMaterial;
			return m != null ? m.bounciness : defaultBounciness;
		}

		static long Key(Collider2D a, Collider2D b)
		{
			int x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
		}

		/// <summary>Normal pushing a out of b and the overlap depth (negative when apart).</summary>
		static bool Penetration(Collider2D a, Collider2D b, out Vector2 n, out float depth)
		{
			Vector2 ca = a.WorldCenter(), cb = b.WorldCenter();
			float ra = a.Radius(), rb = b.Radius();
			if (ra >= 0 && rb >= 0)
			{
				Vector2 d = ca - cb;
				float dist = d.magnitude;
				n = dist > 1e-6f ? d / dist : Vector2.up;
				depth = ra + rb - dist;
				return true;
			}
			if (ra >= 0 || rb >= 0)
			{
				bool flip = rb >= 0;
				Vector2 cc = flip ? cb : ca, bc = flip ? ca : cb;
				float r = flip ? rb : ra;
				Vector2 h = (flip ? a : b).HalfExtents();
				Vector2 q = new Vector2(Mathf.Clamp(cc.x, bc.x - h.x, bc.x + h.x), Mathf.Clamp(cc.y, bc.y - h.y, bc.y + h.y));
				Vector2 d = cc - q;
				float dist = d.magnitude;
				if (dist > 1e-6f) { n = d / dist; depth = r - dist; }
				else BoxAxis(cc - bc, h + new Vector2(r, r), out n, out depth);
				if (flip) n = -n;
				return true;
			}
			BoxAxis(ca - cb, a.HalfExtents() + b.HalfExtents(), out n, out depth);
			return true;
		}

		static void BoxAxis(Vector2 d, Vector2 h, out Vector2 n, out float depth)
		{
			float dx = h.x - Math.Abs(d.x), dy = h.y - Math.Abs(d.y);
			n = dx < dy ? new Vector2(d.x >= 0 ? 1 : -1, 0) : new Vector2(0, d.y >= 0 ? 1 : -1);
			depth = dx < 0 && dy < 0 ? -(float)Math.Sqrt(dx * dx + dy * dy) : Math.Min(dx, dy);
		}

		static void Dispatch(Dictionary<long, Contact> now)
		{
			Dictionary<long, Contact> before = contacts;
			contacts = now;
			foreach (KeyValuePair<long, Contact> p in now)
			{
				bool stay = before.ContainsKey(p.Key);
				Send(p.Value, p.Value.trigger ? (stay ? "OnTriggerStay2D" : "OnTriggerEnter2D") : (stay ? "OnCollisionStay2D" : "OnCollisionEnter2D"));
			}
			foreach (KeyValuePair<long, Contact> p in before)
				if (!now.ContainsKey(p.Key) && !p.Value.a.m_destroyed && !p.Value.b.m_destroyed)
					Send(p.Value, p.Value.trigger ? "OnTriggerExit2D" : "OnCollisionExit2D");
		}

		static void Send(Contact c, string message)
		{
			if (c.a.m_destroyed || c.b.m_destroyed) return;
			if (c.trigger)
			{
				Engine.Send(c.b.m_go, message, c.a);
				Engine.Send(c.a.m_go, message, c.b);
				return;
			}
			ContactPoint2D cp = new ContactPoint2D { point = c.point, normal = c.normal, collider = c.b, otherCollider = c.a };
			Engine.Send(c.a.m_go, message, new Collision2D { collider = c.b, otherCollider = c.a, relativeVelocity = c.relVel, contacts = new[] { cp } });
			cp = new ContactPoint2D { point = c.point, normal = -c.normal, collider = c.a, otherCollider = c.b };
			Engine.Send(c.b.m_go, message, new Collision2D { collider = c.a, otherCollider = c.b, relativeVelocity = -c.relVel, contacts = new[] { cp } });
		}
	}
}
