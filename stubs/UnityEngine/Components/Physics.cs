// Stand-in of UnityEngine.Physics and RaycastHit: no dynamics. Raycast answers from the world bounds
// (axis-aligned boxes) of the enabled colliders on active objects, nearest hit first, honouring the
// layer mask; a ray that starts inside a collider does not hit it, as in Unity. IgnoreCollision pairs are
// kept, and the contacts that EngineHost delivers leave those pairs out.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Raycasts and ignored pairs are answered here, but nothing is simulated: gravity is only
	/// stored. IgnoreCollision changes only what GetIgnoreCollision and EngineHost's contacts
	/// report, whereas in Unity it also stops the physics engine's own contacts between the two
	/// colliders.
	/// </summary>
	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		static readonly HashSet<(Collider, Collider)> s_Ignored = new HashSet<(Collider, Collider)>(new PairComparer());

		internal static void Reset()
		{
			s_Ignored.Clear();
			gravity = new Vector3(0f, -9.81f, 0f);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			if (direction.sqrMagnitude < 1E-12f)
				return false;
			Vector3 dir = direction.normalized;
			bool found = false;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (c == null || !c.enabled || !c.gameObject.activeInHierarchy)
					continue;
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				float distance;
				Vector3 normal;
				if (!HitBounds(c.bounds, origin, dir, out distance, out normal))
					continue;
				if (distance > maxDistance || (found && distance >= hitInfo.distance))
					continue;
				hitInfo = new RaycastHit(c, origin + dir * distance, normal, distance);
				found = true;
			}
			return found;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
		{
			if (ignore)
				s_Ignored.Add((collider1, collider2));
			else
			{
				s_Ignored.Remove((collider1, collider2));
				s_Ignored.Remove((collider2, collider1));
			}
		}

		public static bool GetIgnoreCollision(Collider collider1, Collider collider2)
		{
			return s_Ignored.Contains((collider1, collider2)) || s_Ignored.Contains((collider2, collider1));
		}

		// Slab test against a box; a ray starting inside it (entry behind the origin) does not hit.
		static bool HitBounds(Bounds b, Vector3 o, Vector3 d, out float distance, out Vector3 normal)
		{
			distance = 0f;
			normal = Vector3.zero;
			Vector3 lo = b.min, hi = b.max;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = -1;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(d[i]) < 1E-12f)
				{
					if (o[i] < lo[i] || o[i] > hi[i])
						return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i];
				float t2 = (hi[i] - o[i]) / d[i];
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				if (t1 > tmin) { tmin = t1; axis = i; }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax)
					return false;
			}
			if (tmin < 0f || axis < 0)
				return false;
			distance = tmin > 0f ? tmin : 0f;
			// The normal is the face of the box that the ray enters through, so it is always one
			// of the six axis directions. Unity gives the normal of the collider's real surface,
			// such as a sphere's. A ray that starts exactly on a face hits at distance 0.
			normal[axis] = d[axis] > 0f ? -1f : 1f;
			return true;
		}

		class PairComparer : IEqualityComparer<(Collider, Collider)>
		{
			public bool Equals((Collider, Collider) a, (Collider, Collider) b)
			{
				return ReferenceEquals(a.Item1, b.Item1) && ReferenceEquals(a.Item2, b.Item2);
			}

			public int GetHashCode((Collider, Collider) p)
			{
				return RuntimeHelpers.GetHashCode(p.Item1) * 31 + RuntimeHelpers.GetHashCode(p.Item2);
			}
		}
	}

	public struct RaycastHit
	{
		Collider m_Collider;
		Vector3 m_Point;
		Vector3 m_Normal;
		float m_Distance;

		internal RaycastHit(Collider collider, Vector3 point, Vector3 normal, float distance)
		{
			m_Collider = collider;
			m_Point = point;
			m_Normal = normal;
			m_Distance = distance;
		}

		public Collider collider { get { return m_Collider; } }
		public Vector3 point { get { return m_Point; } set { m_Point = value; } }
		public Vector3 normal { get { return m_Normal; } set { m_Normal = value; } }
		public float distance { get { return m_Distance; } set { m_Distance = value; } }
		public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
		public Rigidbody rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }
	}
}
