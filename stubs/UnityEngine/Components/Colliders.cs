// Stand-in of UnityEngine.Collider and the kinds the game uses (BoxCollider, SphereCollider,
// CapsuleCollider, WheelCollider) plus PhysicMaterial: they keep their values, and bounds is the world
// axis-aligned box around the collider's local shape (center/size/radius/height) placed by the transform
// (position, rotation and scale), which Physics.Raycast and the contacts use.
namespace UnityEngine
{
	public enum PhysicMaterialCombine
	{
		Average = 0,
		Minimum = 2,
		Multiply = 1,
		Maximum = 3
	}

	public class PhysicMaterial : Object
	{
		public PhysicMaterial() { }

		public PhysicMaterialCombine frictionCombine { get; set; }
	}

	public abstract class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] bool m_IsTrigger;
		[SerializeField] PhysicMaterial m_Material;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }

		// Null until one is assigned, as in Unity.
		public PhysicMaterial sharedMaterial { get { return m_Material; } set { m_Material = value; } }

		// The Rigidbody on this object or the nearest parent that has one.
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

		public Bounds bounds
		{
			get
			{
				Vector3 lo, hi;
				LocalBox(out lo, out hi);
				Transform t = transform;
				Bounds b = new Bounds(t.TransformPoint(lo), Vector3.zero);
				for (int i = 1; i < 8; i++)
				{
					Vector3 corner = new Vector3((i & 1) != 0 ? hi.x : lo.x, (i & 2) != 0 ? hi.y : lo.y, (i & 4) != 0 ? hi.z : lo.z);
					b.Encapsulate(t.TransformPoint(corner));
				}
				return b;
			}
		}

		// The collider's shape as a box in the object's local space.
		internal abstract void LocalBox(out Vector3 min, out Vector3 max);
	}

	public class BoxCollider : Collider
	{
		[SerializeField] Vector3 m_Center;
		[SerializeField] Vector3 m_Size = Vector3.one;

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 size { get { return m_Size; } set { m_Size = value; } }

		internal override void LocalBox(out Vector3 min, out Vector3 max)
		{
			min = m_Center - m_Size * 0.5f;
			max = m_Center + m_Size * 0.5f;
		}
	}

	public class SphereCollider : Collider
	{
		[SerializeField] Vector3 m_Center;
		[SerializeField] float m_Radius = 0.5f;

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public float radius { get { return m_Radius; } set { m_Radius = value; } }

		internal override void LocalBox(out Vector3 min, out Vector3 max)
		{
			Vector3 r = new Vector3(m_Radius, m_Radius, m_Radius);
			min = m_Center - r;
			max = m_Center + r;
		}
	}

	public class CapsuleCollider : Collider
	{
		[SerializeField] Vector3 m_Center;
		[SerializeField] float m_Radius = 0.5f;
		[SerializeField] float m_Height = 2f;
		[SerializeField] int m_Direction = 1;

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public float radius { get { return m_Radius; } set { m_Radius = value; } }
		public float height { get { return m_Height; } set { m_Height = value; } }
		// The axis of the height: 0 = X, 1 = Y, 2 = Z.
		public int direction { get { return m_Direction; } set { m_Direction = value; } }

		internal override void LocalBox(out Vector3 min, out Vector3 max)
		{
			Vector3 e = new Vector3(m_Radius, m_Radius, m_Radius);
			if (m_Direction >= 0 && m_Direction < 3)
				e[m_Direction] = Mathf.Max(m_Height * 0.5f, m_Radius);
			min = m_Center - e;
			max = m_Center + e;
		}
	}

	public class WheelCollider : Collider
	{
		[SerializeField] Vector3 m_Center;
		[SerializeField] float m_Radius = 0.5f;
		[SerializeField] float m_MotorTorque;

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public float radius { get { return m_Radius; } set { m_Radius = value; } }
		public float motorTorque { get { return m_MotorTorque; } set { m_MotorTorque = value; } }
		// Wheels never turn without a physics engine.
		public float rpm { get { return 0f; } }

		internal override void LocalBox(out Vector3 min, out Vector3 max)
		{
			Vector3 r = new Vector3(m_Radius, m_Radius, m_Radius);
			min = m_Center - r;
			max = m_Center + r;
		}
	}
}
