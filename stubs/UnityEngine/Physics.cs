// Stand-in of the engine (not the engine itself): bodies, colliders and a plain physics step.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { VelocityChange }

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	/// <summary>
	/// Axis-aligned and centred on its transform.
	/// </summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic;
		public float maxAngularVelocity = 7, sleepThreshold = 0.005f;
		internal bool sleeping;

		public bool IsSleeping() => sleeping;

		/// <summary>
		/// The mode is ignored and the force goes straight into velocity. This matches Unity only
		/// for VelocityChange, the one mode defined here.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity += force;
			sleeping = false;
		}

		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			angularVelocity += torque;
			sleeping = false;
		}
	}

	/// <summary>
	/// Gravity; a sphere lands on the top of a solid box under it and rolls there, slowing at a steady
	/// rate while its spin fades; sleep below the threshold; trigger enter and exit. Bodies never touch.
	/// </summary>
	static class Physics
	{
		const float Gravity = 9.81f, Rolling = 4, SpinFade = 50;
		internal static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();

		internal static void Step(float dt)
		{
			var colliders = Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToList();
			var bodies = colliders.Where(c => c.GetComponent<Rigidbody>() != null).ToList();
			var solids = colliders.OfType<BoxCollider>().Where(b => !b.isTrigger).ToList();
			foreach (var body in bodies.Select(c => c.GetComponent<Rigidbody>()).Where(b => !b.isKinematic && !b.sleeping))
				Move(body, solids, dt);
			foreach (var body in bodies)
				foreach (var trigger in colliders.Where(t => t.isTrigger && t.gameObject != body.gameObject))
				{
					var inside = Overlap(body, trigger);
					if (inside == overlaps.Contains((body, trigger)))
						continue;
					if (inside)
						overlaps.Add((body, trigger));
					else
						overlaps.Remove((body, trigger));
					// Only the moving body is told, with the trigger as argument; Unity also sends
					// OnTriggerEnter and OnTriggerExit to the trigger's own scripts.
					Engine.Message(body.gameObject, inside ? "OnTriggerEnter" : "OnTriggerExit", trigger);
				}
		}

		static void Move(Rigidbody body, IEnumerable<BoxCollider> solids, float dt)
		{
			var t = body.transform;
			var r = body.GetComponent<SphereCollider>()?.radius ?? 0;
			var p = t.position;
			var floor = solids.Select(b => Top(b, p)).Where(y => y <= p.y).DefaultIfEmpty(float.NegativeInfinity).Max();
			body.velocity.y -= Gravity * dt;
			p += body.velocity * dt;
			var ground = p.y - r <= floor;
			if (ground)
			{
				p.y = floor + r;
				body.velocity.y = 0;
				body.velocity = Slow(body.velocity, Rolling * dt);
				body.angularVelocity = Slow(body.angularVelocity, SpinFade * dt);
			}
			if (body.angularVelocity.magnitude > body.maxAngularVelocity)
				body.angularVelocity = body.angularVelocity * (body.maxAngularVelocity / body.angularVelocity.magnitude);
			var w = body.angularVelocity.magnitude;
			t.position = p;
			if (w > 0)
				t.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, body.angularVelocity) * t.rotation;
			var energy = 0.5f * body.velocity.magnitude * body.velocity.magnitude + 0.2f * r * r * w * w;
			if (ground && energy < body.sleepThreshold)
			{
				body.sleeping = true;
				body.velocity = body.angularVelocity = Vector3.zero;
			}
		}

		static float Top(BoxCollider box, Vector3 p)
		{
			var c = box.transform.position;
			var h = box.size * 0.5f;
			return System.Math.Abs(p.x - c.x) <= h.x && System.Math.Abs(p.z - c.z) <= h.z ? c.y + h.y : float.PositiveInfinity;
		}

		static Vector3 Slow(Vector3 v, float by) => v.magnitude > by ? v * (1 - by / v.magnitude) : Vector3.zero;

		static bool Overlap(Collider body, Collider trigger)
		{
			var p = body.transform.position;
			var r = (body as SphereCollider)?.radius ?? 0;
			var c = trigger.transform.position;
			if (trigger is SphereCollider s)
				return Vector3.Distance(p, c) < r + s.radius;
			// Sizes ignore the transform's scale, and boxes ignore its rotation here; Unity's
			// colliders turn and scale with their transforms.
			var h = ((BoxCollider)trigger).size * 0.5f;
			var closest = new Vector3(Mathf.Clamp(p.x, c.x - h.x, c.x + h.x), Mathf.Clamp(p.y, c.y - h.y, c.y + h.y), Mathf.Clamp(p.z, c.z - h.z, c.z + h.z));
			return Vector3.Distance(p, closest) < r;
		}
	}
}
