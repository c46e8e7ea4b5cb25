// Stand-in of UnityEngine.UI.Graphic and MaskableGraphic: the base of Text and Image. It keeps its
// colour; nothing is drawn, so marking the vertices dirty rebuilds no mesh.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField] Color m_Color = Color.white;

		public virtual Color color
		{
			get { return m_Color; }
			set
			{
				if (m_Color == value)
					return;
				m_Color = value;
				SetVerticesDirty();
			}
		}

		public virtual void SetVerticesDirty()
		{
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}
}
