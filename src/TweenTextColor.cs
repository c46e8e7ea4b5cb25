using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tween the colour of the object's UI graphic (the screen faders).
/// </summary>

[AddComponentMenu("NGUI/Tween/Tween Text Color")]
public class TweenTextColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;
	private Graphic mGraphic;

	public Graphic cachedGraphic { get { if (mGraphic == null) mGraphic = GetComponent<Graphic>(); return mGraphic; } }

	protected override void OnUpdate (float factor, bool isFinished)
	{
		cachedGraphic.color = Color.Lerp(from, to, factor);
	}
}
