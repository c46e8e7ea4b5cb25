/*
 * Adds a per-character spacing to a UI Text by shifting each glyph's four-vertex quad sideways
 * after the mesh is built. Offsets keep the line anchored to the text's left, center or right
 * alignment.
 */
using UnityEngine;

namespace UnityEngine.UI
{
	[AddComponentMenu("UI/Effects/Letter Spacing", 14)]
	public class LetterSpacing : BaseMeshEffect
	{
		[SerializeField] private float m_spacing;
		protected LetterSpacing() {}
		public float spacing
		{
			get { return m_spacing; }
			set
			{
				// Any real change marks the vertices dirty so Unity rebuilds the mesh and
				// ModifyMesh runs again.
				if (m_spacing == value) return;
				m_spacing = value;
				if (graphic != null)
					graphic.SetVerticesDirty();
			}
		}
		public override void ModifyMesh(VertexHelper verts)
		{
			if (!this.IsActive())
				return;
			Text text = GetComponent<Text>();
			if (text == null) { Debug.LogWarning("LetterSpacing: Missing Text component"); return;	}
			string[] lines = text.text.Split('\n');
			Vector3 currv;
			// The spacing is in hundredths of the font size: spacing 10 at size 40 moves each
			// following letter 4 units.
			float advance = spacing * text.fontSize / 100;
			float alignmentFactor = 0;
			int letterCountTillLine = 0;
			switch (text.alignment)
			{
			case TextAnchor.LowerLeft:
			case TextAnchor.MiddleLeft:
			case TextAnchor.UpperLeft:
				alignmentFactor = 0;
				break;
			case TextAnchor.LowerCenter:
			case TextAnchor.MiddleCenter:
			case TextAnchor.UpperCenter:
				alignmentFactor = 0.5f;
				break;
			case TextAnchor.LowerRight:
			case TextAnchor.MiddleRight:
			case TextAnchor.UpperRight:
				alignmentFactor = 1;
				break;
			}
			
			for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
			{
				string line = lines[lineIndex];
				// Centers or right-aligns the added width: for a centered "abc" with advance 4,
				// offset is 4, so the letters shift by -4, 0 and 4.
				float offset = (line.Length - 1) * advance * alignmentFactor;
				
				for(int i = 0; i < line.Length; i++ ) {
					int startIndex = letterCountTillLine * 4;
					int vert1 = letterCountTillLine * 4 + 1;
					int vert2 = letterCountTillLine * 4 + 2;
					int vert3= letterCountTillLine * 4 + 3;
					
					// Stops once the mesh has fewer quads than characters, so any leftover letters
					// keep their positions.
					if(vert3 > verts.currentVertCount - 1) { return; }
					
					UIVertex uiVertex = new UIVertex();
					verts.PopulateUIVertex(ref uiVertex, startIndex);
					
					UIVertex uiVertex1 = new UIVertex();
					verts.PopulateUIVertex(ref uiVertex1, vert1);
					
					UIVertex uiVertex2 = new UIVertex();
					verts.PopulateUIVertex(ref uiVertex2, vert2);
					
					UIVertex uiVertex3 = new UIVertex();
					verts.PopulateUIVertex(ref uiVertex3, vert3);
					
					currv = Vector3.right * ( advance * i - offset );
					
					uiVertex.position += currv;
					uiVertex1.position += currv;
					uiVertex2.position += currv;
					uiVertex3.position += currv;
					
					verts.SetUIVertex( uiVertex, startIndex);
					verts.SetUIVertex( uiVertex1, vert1);
					verts.SetUIVertex( uiVertex2, vert2);
					verts.SetUIVertex( uiVertex3, vert3);
					
					letterCountTillLine++;
				}
				// The extra step skips the quad counted for the newline that Split removed.
				letterCountTillLine++;
			}
		}
		
	}
}
