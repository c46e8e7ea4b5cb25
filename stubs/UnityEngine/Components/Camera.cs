// Stand-in of UnityEngine.Camera and Screen: nothing is drawn. Camera.main is the first enabled camera on
// an active object tagged "MainCamera". ScreenPointToRay and WorldToScreenPoint use a real projection
// (the camera transform, fieldOfView or orthographicSize, its viewport rect and the screen size), so a
// point's screen position fed back through ScreenPointToRay gives a ray through that point.
// The screen is a fixed 1280x720 at 96 dpi.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static float dpi { get { return 96f; } }
	}

	public class Camera : Behaviour
	{
		[SerializeField] float m_FieldOfView = 60f;
		[SerializeField] bool m_Orthographic;
		[SerializeField] float m_OrthographicSize = 5f;
		[SerializeField] float m_NearClipPlane = 0.3f;
		[SerializeField] float m_Depth;
		[SerializeField] Rect m_Rect = new Rect(0f, 0f, 1f, 1f);

		public static Camera main
		{
			get
			{
				foreach (Camera c in Object.FindObjectsOfType<Camera>())
					if (c != null && c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera"))
						return c;
				return null;
			}
		}

		// Vertical field of view in degrees.
		public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
		public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }
		public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
		public float nearClipPlane { get { return m_NearClipPlane; } set { m_NearClipPlane = value; } }
		public float depth { get { return m_Depth; } set { m_Depth = value; } }

		// The viewport on the screen, 0..1 on each axis, y from the bottom.
		public Rect rect { get { return m_Rect; } set { m_Rect = value; } }

		public Rect pixelRect
		{
			get { return new Rect(m_Rect.x * Screen.width, m_Rect.y * Screen.height, m_Rect.width * Screen.width, m_Rect.height * Screen.height); }
		}

		public float aspect
		{
			get
			{
				Rect p = pixelRect;
				return p.height > 0f ? p.width / p.height : 1f;
			}
		}

		// Pixel position (from the bottom left) through the camera: the ray starts on the near plane.
		public Ray ScreenPointToRay(Vector3 position)
		{
			Rect p = pixelRect;
			float nx = (position.x - p.x) / p.width * 2f - 1f;
			float ny = (position.y - p.y) / p.height * 2f - 1f;
			Transform t = transform;
			if (m_Orthographic)
			{
				Vector3 local = new Vector3(nx * m_OrthographicSize * aspect, ny * m_OrthographicSize, m_NearClipPlane);
				return new Ray(t.position + t.rotation * local, t.rotation * Vector3.forward);
			}
			float tan = Mathf.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
			Vector3 dir = new Vector3(nx * tan * aspect, ny * tan, 1f);
			return new Ray(t.position + t.rotation * (dir * m_NearClipPlane), t.rotation * dir);
		}

		// Pixel position (from the bottom left) of a world point; z is its distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Transform t = transform;
			Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
			float nx, ny;
			if (m_Orthographic)
			{
				nx = local.x / (m_OrthographicSize * aspect);
				ny = local.y / m_OrthographicSize;
			}
			else
			{
				float tan = Mathf.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
				float z = Mathf.Abs(local.z) < 1E-6f ? 1E-6f : local.z;
				nx = local.x / (z * tan * aspect);
				ny = local.y / (z * tan);
			}
			Rect p = pixelRect;
			return new Vector3(p.x + (nx + 1f) * 0.5f * p.width, p.y + (ny + 1f) * 0.5f * p.height, local.z);
		}
	}
}
