// Stands in for the Unity engine's 2D physics, plainly: a Rigidbody2D integrates its velocity
// (gravity times gravityScale, forces) unless kinematic; box colliders overlap as axis-aligned
// boxes; each step every overlapping pair of enabled colliders on active objects sends
// OnTriggerEnter2D, OnTriggerStay2D and OnTriggerExit2D to both objects. Nothing is solid.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum RigidbodyConstraints2D { None }

	public class Rigidbody2D : Component
	{
		internal Vector2 velocity;
		internal float angularVelocity;
		internal float mass = 1f;
		public bool isKinematic;
		public float gravityScale = 1f;
		public RigidbodyConstraints2D constraints;

		// Forces act over one fixed physics step of 0.02 s, as the engine's default force mode.
		public void AddForce (Vector2 force)
		{
			velocity = new Vector2 (velocity.x + force.x / mass * 0.02f, velocity.y + force.y / mass * 0.02f);
		}

		/// <summary>
		/// The position is ignored, so no torque results, unlike Unity, where a force off the
		/// centre of mass also turns the body.
		/// </summary>
		public void AddForceAtPosition (Vector2 force, Vector2 position) { AddForce (force); }

		public void AddTorque (float torque) { angularVelocity += torque / mass * 0.02f * Mathf.Rad2Deg; }

		public void Sleep ()
		{
			velocity = Vector2.zero;
			angularVelocity = 0f;
		}
	}

	public class Collider2D : Behaviour
	{
		internal virtual bool Overlaps (Collider2D other) { return false; }

		public virtual bool OverlapPoint (Vector2 point) { return false; }

		internal Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D> (); } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public Vector2 offset;

		/// <summary>
		/// The box ignores the transform's rotation, where Unity's box collider turns with its
		/// object.
		/// </summary>
		internal void Bounds (out Vector2 min, out Vector2 max)
		{
			Vector3 s = transform.lossyScale;
			Vector3 p = transform.position;
			float cx = p.x + offset.x * s.x, cy = p.y + offset.y * s.y;
			float hx = Math.Abs (size.x * s.x) / 2f, hy = Math.Abs (size.y * s.y) / 2f;
			min = new Vector2 (cx - hx, cy - hy);
			max = new Vector2 (cx + hx, cy + hy);
		}

		public override bool OverlapPoint (Vector2 point)
		{
			Vector2 min, max;
			Bounds (out min, out max);
			return point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y;
		}

		internal override bool Overlaps (Collider2D other)
		{
			BoxCollider2D b = other as BoxCollider2D;
			if (b == null) return false;
			Vector2 amin, amax, bmin, bmax;
			Bounds (out amin, out amax);
			b.Bounds (out bmin, out bmax);
			return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y;
		}
	}

	static class Physics2D
	{
		static readonly Vector2 gravity = new Vector2 (0f, -9.81f);
		internal static readonly HashSet<KeyValuePair<Collider2D, Collider2D>> touching = new HashSet<KeyValuePair<Collider2D, Collider2D>> ();

		internal static void Step (float dt)
		{
			foreach (Rigidbody2D rb in Host.All<Rigidbody2D> ()) {
				if (rb.isKinematic) continue;
				rb.velocity = new Vector2 (rb.velocity.x + gravity.x * rb.gravityScale * dt, rb.velocity.y + gravity.y * rb.gravityScale * dt);
				rb.transform.position = rb.transform.position + new Vector3 (rb.velocity.x * dt, rb.velocity.y * dt, 0f);
				if (rb.angularVelocity != 0f) rb.transform.rotation = Quaternion.Euler (0f, 0f, rb.angularVelocity * dt) * rb.transform.rotation;
			}

			Collider2D[] all = Host.All<Collider2D> ().Where (c => c.isEnabled).ToArray ();
			HashSet<KeyValuePair<Collider2D, Collider2D>> now = new HashSet<KeyValuePair<Collider2D, Collider2D>> ();
			// Pairs where neither collider has a Rigidbody2D still report here, where Unity sends
			// trigger messages only when at least one of the two has a body.
			for (int i = 0; i < all.Length; i++) {
				for (int j = i + 1; j < all.Length; j++) {
					Collider2D a = all[i], b = all[j];
					if (ReferenceEquals (a.gameObject, b.gameObject)) continue;
					Rigidbody2D ra = a.attachedRigidbody;
					if ((object)ra != null && ReferenceEquals (ra, b.attachedRigidbody)) continue;
					if (a.Overlaps (b)) now.Add (new KeyValuePair<Collider2D, Collider2D> (a, b));
				}
			}
			foreach (var p in now) {
				string message = touching.Contains (p) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
				Tell (p.Key, p.Value, message);
				Tell (p.Value, p.Key, message);
			}
			foreach (var p in touching.ToArray ()) {
				if (now.Contains (p)) continue;
				Tell (p.Key, p.Value, "OnTriggerExit2D");
				Tell (p.Value, p.Key, "OnTriggerExit2D");
			}
			touching.Clear ();
			touching.UnionWith (now);
		}

		// The collider's object hears it, and so does its body's object when that is another one.
		static void Tell (Collider2D self, Collider2D other, string message)
		{
			if (self.destroyed || !self.gameObject.activeInHierarchy) return;
			Host.SendAll (self.gameObject, message, other);
			Rigidbody2D rb = self.attachedRigidbody;
			if ((object)rb != null && !ReferenceEquals (rb.gameObject, self.gameObject)) Host.SendAll (rb.gameObject, message, other);
		}
	}
}
