// Stand-in for Unity: a small physics with no renderer and no collision response.
// Rigidbodies move by their velocity; colliders are axis-aligned boxes that report when they start to overlap.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Moves each active rigidbody by gravity, drag and velocity, then tests every pair of enabled
	/// box colliders and sends enter messages only when a pair first overlaps; unlike Unity,
	/// overlapping bodies are never pushed apart.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public float drag;
		public bool useGravity = true;

		public void AddForce(Vector3 force) { velocity += force / mass * Time.deltaTime; }
	}

	public class Collider : Behaviour
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public bool isTrigger;

		public Vector3 Min { get { return transform.position + Vector3.Scale(center, transform.lossyScale) - Half; } }
		public Vector3 Max { get { return transform.position + Vector3.Scale(center, transform.lossyScale) + Half; } }

		Vector3 Half
		{
			get
			{
				Vector3 s = Vector3.Scale(size, transform.lossyScale) * 0.5f;
				return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
			}
		}

		public Vector3 ClosestPointOnBounds(Vector3 point)
		{
			Vector3 min = Min, max = Max;
			return new Vector3(Mathf.Clamp(point.x, min.x, max.x), Mathf.Clamp(point.y, min.y, max.y), Mathf.Clamp(point.z, min.z, max.z));
		}

		internal bool Overlaps(Collider other)
		{
			Vector3 a0 = Min, a1 = Max, b0 = other.Min, b1 = other.Max;
			return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z;
		}
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		static List<Collider> LiveColliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Host.objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					if (c is Collider col && col.enabled && col) list.Add(col);
				}
			}
			return list;
		}

		internal static void Step()
		{
			float dt = Time.deltaTime;
			foreach (GameObject go in Host.objects.ToArray())
			{
				Rigidbody body = go.GetComponent<Rigidbody>();
				if (!body || !go.activeInHierarchy) continue;
				if (body.useGravity) body.velocity += gravity * dt;
				body.velocity *= Mathf.Clamp01(1f - body.drag * dt);
				go.transform.position += body.velocity * dt;
			}
			List<Collider> cols = LiveColliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cols.Count; i++)
			{
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					if (!a.Overlaps(b)) continue;
					now.Add((a, b));
					if (contacts.Contains((a, b))) continue;
					// Unlike Unity, neither collider needs a Rigidbody for these messages, and no
					// stay or exit messages are ever sent.
					if (a.isTrigger || b.isTrigger)
					{
						if (a) a.gameObject.SendMessage("OnTriggerEnter", b);
						if (b) b.gameObject.SendMessage("OnTriggerEnter", a);
					}
					else
					{
						if (a) a.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = b });
						if (b) b.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = a });
					}
				}
			}
			contacts = now;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return LiveColliders().FindAll(c => ((1 << c.gameObject.layer) & layerMask) != 0 && Vector3.Distance(c.ClosestPointOnBounds(position), position) <= radius).ToArray();
		}
	}
}
