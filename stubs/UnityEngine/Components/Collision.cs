// Stand-in of UnityEngine.Collision and ContactPoint: what OnCollisionEnter/Stay/Exit receive; made by
// EngineHost.Collide (the other object's collider, rigidbody and one contact point).
namespace UnityEngine
{
	/// <summary>
	/// Each value given to the constructor comes back unchanged. contacts gives back the same
	/// stored array on every read, whereas Unity's Collision.contacts makes a new array each time.
	/// </summary>
	public struct ContactPoint
	{
		Vector3 m_Point;
		Vector3 m_Normal;
		Collider m_ThisCollider;
		Collider m_OtherCollider;

		internal ContactPoint(Vector3 point, Vector3 normal, Collider thisCollider, Collider otherCollider)
		{
			m_Point = point;
			m_Normal = normal;
			m_ThisCollider = thisCollider;
			m_OtherCollider = otherCollider;
		}

		public Vector3 point { get { return m_Point; } }
		// Points from the other collider's surface towards this one.
		public Vector3 normal { get { return m_Normal; } }
		public Collider thisCollider { get { return m_ThisCollider; } }
		public Collider otherCollider { get { return m_OtherCollider; } }
	}

	public class Collision
	{
		Collider m_Collider;
		ContactPoint[] m_Contacts;
		Vector3 m_RelativeVelocity;

		internal Collision(Collider other, ContactPoint[] contacts, Vector3 relativeVelocity)
		{
			m_Collider = other;
			m_Contacts = contacts;
			m_RelativeVelocity = relativeVelocity;
		}

		public Collider collider { get { return m_Collider; } }
		public GameObject gameObject { get { return m_Collider != null ? m_Collider.gameObject : null; } }
		public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
		public Rigidbody rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }
		public ContactPoint[] contacts { get { return m_Contacts; } }
		public Vector3 relativeVelocity { get { return m_RelativeVelocity; } }
	}
}
