// Stand-in of UnityEngine.UI.ScrollRect: keeps the normalized scroll positions that the game sets
// (0 = left or bottom, 1 = right or top); nothing scrolls on screen.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ScrollRect : UIBehaviour
	{
		float m_HorizontalNormalizedPosition;
		float m_VerticalNormalizedPosition = 1f;

		public float horizontalNormalizedPosition
		{
			get { return m_HorizontalNormalizedPosition; }
			set { m_HorizontalNormalizedPosition = value; }
		}

		public float verticalNormalizedPosition
		{
			get { return m_VerticalNormalizedPosition; }
			set { m_VerticalNormalizedPosition = value; }
		}
	}
}
