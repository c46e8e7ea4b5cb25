// Stand-in of UnityEngine.UI.Image: keeps its colour (from Graphic) and its fill amount, clamped
// to 0..1 as in Unity; nothing is drawn.
namespace UnityEngine.UI
{
	public class Image : MaskableGraphic
	{
		[SerializeField] float m_FillAmount = 1f;

		public float fillAmount
		{
			get { return m_FillAmount; }
			set
			{
				value = Mathf.Clamp01(value);
				if (m_FillAmount == value)
					return;
				m_FillAmount = value;
				SetVerticesDirty();
			}
		}
	}
}
