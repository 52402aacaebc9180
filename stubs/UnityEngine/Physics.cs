// Stand-in for Unity's physics, only as much as bullets and rockets need: rigid bodies moved by
// velocity and forces (no gravity), constant forces, sphere colliders, ignored pairs, and
// OnCollisionEnter sent to both sides when a moving body first touches a collider that is not itself
// in flight. Moves are swept, so a fast body cannot pass through a collider between two steps.
// Ignored pairs are dropped once either collider is inactive, as in Unity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public RigidbodyConstraints constraints;
		internal Vector3 force;

		public void AddForce (Vector3 f) { force += f; }
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 relativeForce;
	}

	public class Collider : Component
	{
		public float radius = 0.5f;
		public Vector3 center;

		internal Vector3 Center { get { return transform.position + transform.rotation * center; } }
	}

	public class SphereCollider : Collider { }

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public static class Physics
	{
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)> ();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();

		public static void IgnoreCollision (Collider a, Collider b)
		{
			ignored.Add ((a, b));
			ignored.Add ((b, a));
		}

		static bool Live (Component c) { return c && c.gameObject.InScene && c.gameObject.activeInHierarchy; }

		internal static void Simulate (float dt)
		{
			ignored.RemoveWhere (p => !Live (p.Item1) || !Live (p.Item2));
			touching.RemoveWhere (p => !Live (p.Item1) || !Live (p.Item2) || Vector3.Distance (p.Item1.Center, p.Item2.Center) > p.Item1.radius + p.Item2.radius);
			List<Collider> colliders = Object.FindObjectsOfType<Collider> ().Where (c => !InFlight (c)).ToList ();
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody> ()) {
				if (!Live (body) || body.constraints == RigidbodyConstraints.FreezeAll)
					continue;
				ConstantForce cf = body.GetComponent<ConstantForce> ();
				if (cf != null && cf.enabled)
					body.velocity += body.transform.rotation * cf.relativeForce * dt;
				body.velocity += body.force * dt;
				body.force = Vector3.zero;
				if (body.velocity == Vector3.zero)
					continue;
				Vector3 move = body.velocity * dt;
				Collider own = body.GetComponent<Collider> ();
				Collider hit = null;
				float first = 1f;
				if (own != null)
					foreach (Collider other in colliders) {
						if (!Live (other) || other.gameObject.Root == body.gameObject.Root || ignored.Contains ((own, other)) || touching.Contains ((own, other)))
							continue;
						float t = Sweep (own.Center, move, other.Center, own.radius + other.radius);
						if (t <= first) {
							first = t;
							hit = other;
						}
					}
				body.transform.position += move * (hit == null ? 1f : first);
				if (hit != null)
					Touch (own, hit);
			}
		}

		static bool InFlight (Collider c)
		{
			Rigidbody body = c.GetComponent<Rigidbody> ();
			return body != null && body.velocity != Vector3.zero && body.constraints != RigidbodyConstraints.FreezeAll;
		}

		// The earliest fraction of the move at which the two spheres touch, or 2 if they don't.
		static float Sweep (Vector3 from, Vector3 move, Vector3 center, float r)
		{
			Vector3 d = from - center;
			float a = move.sqrMagnitude, b = Vector3.Dot (d, move), c = d.sqrMagnitude - r * r;
			if (c <= 0f)
				return 0f;
			float disc = b * b - a * c;
			if (a < 1e-12f || disc < 0f)
				return 2f;
			float t = (-b - (float)System.Math.Sqrt (disc)) / a;
			return t >= 0f && t <= 1f ? t : 2f;
		}

		static void Touch (Collider a, Collider b)
		{
			touching.Add ((a, b));
			touching.Add ((b, a));
			Vector3 normal = (a.Center - b.Center).normalized;
			Vector3 point = b.Center + normal * b.radius;
			Send (a, b, point, normal);
			Send (b, a, point, -normal);
		}

		static void Send (Collider to, Collider other, Vector3 point, Vector3 normal)
		{
			Collision c = new Collision { gameObject = other.gameObject, contacts = new[] { new ContactPoint { point = point, normal = normal } } };
			foreach (MonoBehaviour m in to.gameObject.GetComponents<MonoBehaviour> ())
				Engine.Call (m, "OnCollisionEnter", c);
		}
	}
}
