// Stand-in of the rendering types the game touches: Renderer and MeshRenderer, Material, Shader, Mesh,
// MeshFilter, Terrain and TerrainData. Nothing is drawn; they keep their values. Renderer.material, as
// in Unity, gives the renderer its own copy of the shared material the first time it is read. A mesh
// of the default 16-bit index format, as in Unity, takes no more than 65535 vertices.
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
	public enum IndexFormat
	{
		UInt16 = 0,
		UInt32 = 1
	}
}

namespace UnityEngine
{
	public class Shader : Object
	{
		Shader() { }

		// Any name is found: a shader of that name.
		public static Shader Find(string name)
		{
			Shader shader = new Shader();
			shader.name = name;
			return shader;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			foreach (KeyValuePair<string, Color> pair in source.m_Colors)
				m_Colors[pair.Key] = pair.Value;
			foreach (KeyValuePair<string, Vector2> pair in source.m_Offsets)
				m_Offsets[pair.Key] = pair.Value;
		}

		public Shader shader { get; set; }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public void SetColor(string name, Color color) { m_Colors[name] = color; }

		public Color GetColor(string name)
		{
			Color c;
			return m_Colors.TryGetValue(name, out c) ? c : Color.white;
		}

		public void SetTextureOffset(string name, Vector2 value) { m_Offsets[name] = value; }

		public Vector2 GetTextureOffset(string name)
		{
			Vector2 v;
			return m_Offsets.TryGetValue(name, out v) ? v : Vector2.zero;
		}

		// The usual shader's "_Color" and "_MainTex", and whatever has been set.
		public bool HasProperty(string name)
		{
			return name == "_Color" || name == "_MainTex" || m_Colors.ContainsKey(name) || m_Offsets.ContainsKey(name);
		}
	}

	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] Material m_SharedMaterial;
		bool m_OwnMaterial;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		public Material sharedMaterial
		{
			get { return m_SharedMaterial; }
			set { m_SharedMaterial = value; m_OwnMaterial = false; }
		}

		public Material material
		{
			get
			{
				if (!m_OwnMaterial)
				{
					m_SharedMaterial = m_SharedMaterial != null ? new Material(m_SharedMaterial) : new Material(Shader.Find("Standard"));
					m_OwnMaterial = true;
				}
				return m_SharedMaterial;
			}
			set { sharedMaterial = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];
		Vector2[] m_Uv = new Vector2[0];
		int[] m_Triangles = new int[0];

		public Mesh() { }

		public Rendering.IndexFormat indexFormat { get; set; }

		public Vector3[] vertices
		{
			get { return (Vector3[])m_Vertices.Clone(); }
			set
			{
				if (indexFormat == Rendering.IndexFormat.UInt16 && value.Length > 65535)
				{
					Debug.LogError("Mesh.vertices is too large. A mesh may not have more than 65535 vertices with the 16-bit index format.");
					return;
				}
				m_Vertices = (Vector3[])value.Clone();
			}
		}
		public Vector2[] uv { get { return (Vector2[])m_Uv.Clone(); } set { m_Uv = (Vector2[])value.Clone(); } }
		public int[] triangles { get { return (int[])m_Triangles.Clone(); } set { m_Triangles = (int[])value.Clone(); } }
		public Bounds bounds { get; set; }

		public void Clear()
		{
			m_Vertices = new Vector3[0];
			m_Uv = new Vector2[0];
			m_Triangles = new int[0];
		}

		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0)
			{
				bounds = new Bounds();
				return;
			}
			Bounds b = new Bounds(m_Vertices[0], Vector3.zero);
			foreach (Vector3 v in m_Vertices)
				b.Encapsulate(v);
			bounds = b;
		}
	}

	public class MeshFilter : Component
	{
		[SerializeField] Mesh m_Mesh;

		// Reading it makes an empty mesh when there is none.
		public Mesh mesh
		{
			get
			{
				if (m_Mesh == null)
					m_Mesh = new Mesh();
				return m_Mesh;
			}
			set { m_Mesh = value; }
		}

		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }
	}

	public class TerrainData : Object
	{
		public int heightmapResolution { get; set; } = 33;

		// A flat terrain.
		public float GetHeight(int x, int y) { return 0f; }
	}

	public class Terrain : Behaviour
	{
		[SerializeField] TerrainData m_TerrainData = new TerrainData();

		public static Terrain activeTerrain { get { return Object.FindObjectOfType<Terrain>(); } }

		public TerrainData terrainData { get { return m_TerrainData; } set { m_TerrainData = value; } }
	}
}
