// Stand-in for the Unity engine's API: 2D physics (bodies under gravity and impulses, box/circle colliders, trigger and collision messages) and LayerMask.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode2D { Impulse = 1 }

	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "ball" };
		/// <summary>The layer's number from the fixed table (Default 0 ... ball 8); -1 if unknown.</summary>
		public static int NameToLayer(string layerName) { return layerName == null ? -1 : Array.IndexOf(names, layerName); }
	}

	public sealed class PhysicsMaterial2D : Object
	{
		public float bounciness { get; set; }
		public PhysicsMaterial2D(string name) { m_name = name; }
	}

	public class Collision2D { }

	public class Rigidbody2D : Component
	{
		internal Vector2 velocity;
		internal float angularVelocity; // degrees per second about z

		public Rigidbody2D() { Physics2D.bodies.Add(this); }

		/// <summary>The impulse on a body of mass 1, and the spin it gives about the body's centre.</summary>
		public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode)
		{
			velocity += force;
			Vector2 r = position - (Vector2)transform.position;
			Collider2D c = GetComponent<Collider2D>();
			Vector2 h = c != null ? c.HalfExtents() : new Vector2(0.5f, 0.5f);
			float inertia = Math.Max(1e-6f, (h.x * h.x + h.y * h.y) / 2f);
			angularVelocity += (r.x * force.y - r.y * force.x) / inertia * Mathf.Rad2Deg;
		}
	}

	public class Collider2D : Behaviour
	{
		public Collider2D() { Physics2D.colliders.Add(this); }
		public bool isTrigger { get; set; }
		public PhysicsMaterial2D sharedMaterial { get; set; }
		public Rigidbody2D attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.m_parent) { Rigidbody2D b = t.m_go.GetComponent<Rigidbody2D>(); if (b != null) return b; } return null; }
		}

		internal Vector2 WorldCenter() { return transform.position; }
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
		internal override Vector2 LocalHalf() { return size * 0.5f; }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;
		internal override float Radius() { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); }
		internal override Vector2 HalfExtents() { float r = Radius(); return new Vector2(r, r); }
	}

	/// <summary>
	/// Each frame: bodies move under gravity and their velocity; a body's collider that enters a trigger sends
	/// OnTriggerEnter2D to both objects (once per entry); one that hits a solid collider
	/// is pushed out, bounces (the larger bounciness of the two materials, 0.5 without one; none below 1 unit/s) and
	/// sends OnCollisionEnter2D to both. World-aligned boxes and circles.
	/// </summary>
	public static class Physics2D
	{
		internal static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
		internal static readonly List<Collider2D> colliders = new List<Collider2D>();
		static Dictionary<long, Contact> contacts = new Dictionary<long, Contact>();
		const float DefaultBounciness = 0.5f, VelocityThreshold = 1f;

		static readonly Vector2 gravity = new Vector2(0, -9.81f);

		class Contact { public Collider2D a, b; public bool trigger; }

		internal static void Clear() { bodies.Clear(); colliders.Clear(); contacts.Clear(); }

		internal static void Step(float dt)
		{
			bodies.RemoveAll(b => b.m_destroyed);
			colliders.RemoveAll(c => c.m_destroyed);
			if (bodies.Count == 0 && contacts.Count == 0) return;
			List<Collider2D> live = colliders.FindAll(c => c.m_enableCalled);
			Dictionary<long, Contact> now = new Dictionary<long, Contact>();
			foreach (Rigidbody2D body in bodies.ToArray())
				if (!body.m_destroyed && body.m_go.activeInHierarchy) Move(body, dt, live, now);
			Dispatch(now);
		}

		static void Move(Rigidbody2D body, float dt, List<Collider2D> live, Dictionary<long, Contact> now)
		{
			body.velocity += gravity * dt;
			List<Collider2D> own = live.FindAll(c => c.attachedRigidbody == body);
			float minHalf = float.MaxValue;
			foreach (Collider2D c in own) minHalf = Math.Min(minHalf, Min(c.HalfExtents()));
			// Steps of at most half the body's smallest half-size, so it cannot pass through a wall.
			int steps = own.Count == 0 || minHalf <= 0 ? 1 : Math.Min(32, Math.Max(1, (int)Math.Ceiling((body.velocity * dt).magnitude / (0.5f * minHalf))));
			Transform t = body.transform;
			for (int s = 0; s < steps; s++)
			{
				Vector2 d = body.velocity * (dt / steps);
				t.position += new Vector3(d.x, d.y, 0);
				foreach (Collider2D mine in own)
					foreach (Collider2D other in live)
					{
						if (other.attachedRigidbody == body) continue;
						bool trigger = mine.isTrigger || other.isTrigger;
						// Solids touching within a small skin stay in contact, so a resting body does not re-enter.
						float skin = trigger ? 0f : 0.01f * Math.Max(1e-6f, Math.Min(minHalf, Min(other.HalfExtents())));
						Vector2 n; float depth;
						Penetration(mine, other, out n, out depth);
						if (depth <= -skin || (trigger && depth <= 0)) continue;
						long key = Key(mine, other);
						if (!now.ContainsKey(key)) now[key] = new Contact { a = mine, b = other, trigger = trigger };
						if (trigger || depth <= 0) continue;
						t.position += new Vector3(n.x * depth, n.y * depth, 0);
						float vn = Vector2.Dot(body.velocity, n);
						if (vn >= 0) continue;
						float e = -vn < VelocityThreshold ? 0 : Math.Max(Bounce(mine), Bounce(other));
						body.velocity -= (1f + e) * vn * n;
					}
			}
			if (body.angularVelocity != 0) t.Rotate(new Vector3(0, 0, body.angularVelocity * dt), Space.World);
		}

		static float Min(Vector2 v) { return Math.Min(v.x, v.y); }
		static float Bounce(Collider2D c) { return c.sharedMaterial != null ? c.sharedMaterial.bounciness : DefaultBounciness; }

		static long Key(Collider2D a, Collider2D b)
		{
			int x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
		}

		/// <summary>Normal pushing a out of b and the overlap depth (negative when apart).</summary>
		static void Penetration(Collider2D a, Collider2D b, out Vector2 n, out float depth)
		{
			Vector2 ca = a.WorldCenter(), cb = b.WorldCenter();
			float ra = a.Radius(), rb = b.Radius();
			if (ra >= 0 && rb >= 0)
			{
				Vector2 d = ca - cb;
				float dist = d.magnitude;
				n = dist > 1e-6f ? d / dist : new Vector2(0, 1);
				depth = ra + rb - dist;
			}
			else if (ra >= 0 || rb >= 0)
			{
				bool flip = rb >= 0;
				Vector2 cc = flip ? cb : ca, bc = flip ? ca : cb, h = (flip ? a : b).HalfExtents();
				float r = flip ? rb : ra;
				Vector2 d = cc - new Vector2(Mathf.Clamp(cc.x, bc.x - h.x, bc.x + h.x), Mathf.Clamp(cc.y, bc.y - h.y, bc.y + h.y));
				float dist = d.magnitude;
				if (dist > 1e-6f) { n = d / dist; depth = r - dist; }
				else BoxAxis(cc - bc, h + new Vector2(r, r), out n, out depth);
				if (flip) n = -n;
			}
			else BoxAxis(ca - cb, a.HalfExtents() + b.HalfExtents(), out n, out depth);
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
				if (!before.ContainsKey(p.Key)) Send(p.Value, p.Value.trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D");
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
			Engine.Send(c.a.m_go, message, new Collision2D());
			Engine.Send(c.b.m_go, message, new Collision2D());
		}
	}
}
