// Stand-in of UnityEngine.UI.BaseMeshEffect, VertexHelper and UnityEngine.UIVertex: a mesh effect
// finds its Graphic and edits the vertices held by a VertexHelper when ModifyMesh is called.
// The VertexHelper really keeps the vertices, so an effect's changes can be read back.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public struct UIVertex
	{
		public Vector3 position;
	}
}

namespace UnityEngine.UI
{
	public class VertexHelper : IDisposable
	{
		List<UIVertex> m_Vertices = new List<UIVertex>();

		public int currentVertCount
		{
			get { return m_Vertices.Count; }
		}

		public void AddVert(UIVertex v)
		{
			m_Vertices.Add(v);
		}

		public void PopulateUIVertex(ref UIVertex vertex, int i)
		{
			vertex = m_Vertices[i];
		}

		public void SetUIVertex(UIVertex vertex, int i)
		{
			m_Vertices[i] = vertex;
		}

		public void Dispose()
		{
			m_Vertices.Clear();
		}
	}

	public abstract class BaseMeshEffect : UIBehaviour
	{
		Graphic m_Graphic;

		protected BaseMeshEffect() {}

		protected Graphic graphic
		{
			get
			{
				if (m_Graphic == null)
					m_Graphic = GetComponent<Graphic>();
				return m_Graphic;
			}
		}

		public abstract void ModifyMesh(VertexHelper vh);
	}
}
