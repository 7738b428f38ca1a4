// Stand-in for Unity's physics: bodies move by their velocity, no gravity; sphere colliders that
// start to overlap send OnTriggerEnter or OnCollisionEnter as Unity does; ray and sphere queries
// test the same spheres.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1;
		public bool isKinematic;

		/// <summary>
		/// The mode is ignored, so every call adds force over mass to the velocity at once, as
		/// Unity's Impulse does; Unity scales Force and Acceleration by the step time, and
		/// Acceleration and VelocityChange ignore mass. AddTorque likewise ignores its mode.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode) => velocity += force / mass;
		public void AddTorque(Vector3 torque, ForceMode mode) => angularVelocity += torque / mass;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform => collider is null ? null : collider.transform;
	}

	public static class Physics
	{
		static HashSet<(int, int)> ignored = new HashSet<(int, int)>();
		static HashSet<(int, int)> touching = new HashSet<(int, int)>();

		public static void IgnoreLayerCollision(int layer1, int layer2) => ignored.Add((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));

		static List<SphereCollider> Colliders() =>
			World.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<SphereCollider>()).Where(c => c.enabled).ToList();

		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
		{
			var hits = new List<RaycastHit>();
			foreach (var c in Colliders())
			{
				var oc = ray.origin - c.transform.position;
				float b = Vector3.Dot(oc, ray.direction), cc = Vector3.Dot(oc, oc) - c.radius * c.radius, disc = b * b - cc;
				if (disc < 0) continue;
				float t = cc <= 0 ? 0 : -b - (float)Math.Sqrt(disc);
				if (t >= 0 && t <= maxDistance) hits.Add(new RaycastHit { collider = c });
			}
			return hits.ToArray();
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) =>
			Colliders().Where(c => Vector3.Distance(c.transform.position, position) <= radius + c.radius).ToArray<Collider>();

		internal static void Step(float dt)
		{
			foreach (var rb in World.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
			{
				if (rb.isKinematic) continue;
				rb.transform.position += rb.velocity * dt;
				if (rb.angularVelocity != Vector3.zero)
					rb.transform.rotation = Quaternion.AngleAxis(rb.angularVelocity.magnitude * Mathf.Rad2Deg * dt, rb.angularVelocity) * rb.transform.rotation;
			}
			var cols = Colliders();
			var now = new HashSet<(int, int)>();
			var entered = new List<(SphereCollider, SphereCollider)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					SphereCollider a = cols[i], b = cols[j];
					int la = a.gameObject.layer, lb = b.gameObject.layer;
					if (ignored.Contains((Math.Min(la, lb), Math.Max(la, lb)))) continue;
					if (Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) continue;
					var key = (Math.Min(a.id, b.id), Math.Max(a.id, b.id));
					now.Add(key);
					if (!touching.Contains(key)) entered.Add((a, b));
				}
			touching = now;
			foreach (var (a, b) in entered)
			{
				var ra = a.GetComponent<Rigidbody>();
				var rb = b.GetComponent<Rigidbody>();
				if ((a.isTrigger || b.isTrigger) && (ra || rb))
				{
					World.Send(a.gameObject, "OnTriggerEnter", b, true);
					World.Send(b.gameObject, "OnTriggerEnter", a, true);
				}
				else if ((ra && !ra.isKinematic) || (rb && !rb.isKinematic))
				{
					World.Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b }, true);
					World.Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a }, true);
				}
			}
		}

		internal static void Reset()
		{
			ignored.Clear();
			touching.Clear();
		}
	}
}
