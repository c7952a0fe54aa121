// Stand-in for the Unity engine: plain box physics (x right, y up). A Collider is an axis-aligned box
// centred on its transform; bodies fall, are dragged and pushed, and stop flush against solid boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Only two values exist here, whereas Unity's RigidbodyConstraints is a flag set that can also
	/// freeze single position and rotation axes.
	/// </summary>
	public enum RigidbodyConstraints { None, FreezeAll }

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public bool useGravity { get; set; } = true;
		public float drag { get; set; }
		public float mass { get; set; } = 1;
		public float angularDrag { get; set; } = 0.05f;
		public RigidbodyConstraints constraints { get; set; }
		internal Vector3 force;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public void AddForce(Vector3 f) { force = force + f; }
	}

	public class Collider : Component
	{
		public Vector3 size { get; set; } = new Vector3(1, 1, 1);
		public bool isTrigger { get; set; }

		internal Vector3 Min(Vector3 at) { return at - size / 2; }
		internal Vector3 Max(Vector3 at) { return at + size / 2; }
	}

	public class Collision
	{
		internal Collision(GameObject other) { gameObject = other; }
		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }
	}

	public static class Physics
	{
		const float Eps = 1e-4f;
		static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static HashSet<(Collider, Collider)> pairs = new HashSet<(Collider, Collider)>();

		/// <summary>True where the segment meets a collider that does not hold its origin.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance)
		{
			direction = direction.normalized;
			foreach (var c in Colliders())
			{
				Vector3 min = c.Min(c.transform.position), max = c.Max(c.transform.position);
				if (Touch(min, max, origin, origin)) continue;
				float near = 0, far = distance;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					if (Math.Abs(direction[i]) < 1e-9f)
					{
						if (origin[i] < min[i] || origin[i] > max[i]) far = -1;
						continue;
					}
					float t1 = (min[i] - origin[i]) / direction[i], t2 = (max[i] - origin[i]) / direction[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far) return true;
			}
			return false;
		}

		static List<Collider> Colliders()
		{
			return new List<Object>(Object.FindObjectsOfType(typeof(Collider))).ConvertAll(c => (Collider)c);
		}

		static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax)
		{
			for (int i = 0; i < 3; i++)
				if (amin[i] >= bmax[i] - Eps || bmin[i] >= amax[i] - Eps) return false;
			return true;
		}

		static bool Touch(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax)
		{
			for (int i = 0; i < 3; i++)
				if (amin[i] > bmax[i] + Eps || bmin[i] > amax[i] + Eps) return false;
			return true;
		}

		internal static void Step(float dt)
		{
			var colliders = Colliders();
			foreach (var o in Engine.objects.ToArray())
			{
				var body = o.GetComponent<Rigidbody>();
				if (body == null || body.constraints == RigidbodyConstraints.FreezeAll) continue;
				Vector3 v = body.velocity;
				if (body.useGravity) v = v + gravity * dt;
				v = (v + body.force / body.mass * dt) * (1 - body.drag * dt);
				body.force = new Vector3(0, 0, 0);
				body.velocity = v;
				// Only x and y are moved, and z and angularVelocity are never integrated, unlike
				// Unity, which moves bodies on all three axes and rotates them.
				Move(body, colliders, 0, v.x * dt);
				Move(body, colliders, 1, v.y * dt);
			}

			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || (a.rigidbody == null && b.rigidbody == null)) continue;
					if (!Touch(a.Min(a.transform.position), a.Max(a.transform.position), b.Min(b.transform.position), b.Max(b.transform.position))) continue;
					now.Add((a, b));
					bool fresh = !pairs.Contains((a, b));
					// Contacts send only OnTriggerEnter, OnTriggerStay and OnCollisionEnter,
					// unlike Unity, which also sends OnTriggerExit, OnCollisionStay and
					// OnCollisionExit.
					if (a.isTrigger || b.isTrigger)
					{
						if (fresh) { Engine.Send(a.gameObject, "OnTriggerEnter", b); Engine.Send(b.gameObject, "OnTriggerEnter", a); }
						Engine.Send(a.gameObject, "OnTriggerStay", b);
						Engine.Send(b.gameObject, "OnTriggerStay", a);
					}
					else if (fresh)
					{
						Engine.Send(a.gameObject, "OnCollisionEnter", new Collision(b.gameObject));
						Engine.Send(b.gameObject, "OnCollisionEnter", new Collision(a.gameObject));
					}
				}
			pairs = now;
		}

		/// <summary>Moves a body along one axis; a move that would newly overlap a solid box stops flush against it.</summary>
		static void Move(Rigidbody body, List<Collider> colliders, int axis, float d)
		{
			if (d == 0) return;
			Vector3 at = body.transform.position, to = at;
			to[axis] += d;
			float allowed = d;
			bool blocked = false;
			foreach (var mine in colliders)
			{
				if (mine.gameObject != body.gameObject || mine.isTrigger) continue;
				Vector3 fromMin = mine.Min(at), fromMax = mine.Max(at);
				Vector3 sweptMin = fromMin, sweptMax = fromMax;
				sweptMin[axis] = Math.Min(fromMin[axis], mine.Min(to)[axis]);
				sweptMax[axis] = Math.Max(fromMax[axis], mine.Max(to)[axis]);
				foreach (var other in colliders)
				{
					if (other.gameObject == body.gameObject || other.isTrigger) continue;
					Vector3 omin = other.Min(other.transform.position), omax = other.Max(other.transform.position);
					if (Overlap(fromMin, fromMax, omin, omax) || !Overlap(sweptMin, sweptMax, omin, omax)) continue;
					float room = d > 0 ? omin[axis] - fromMax[axis] : omax[axis] - fromMin[axis];
					if (!blocked || Math.Abs(room) < Math.Abs(allowed)) { allowed = room; blocked = true; }
				}
			}
			at[axis] += allowed;
			body.transform.position = at;
			if (blocked)
			{
				Vector3 v = body.velocity;
				v[axis] = 0;
				body.velocity = v;
			}
		}
	}
}
