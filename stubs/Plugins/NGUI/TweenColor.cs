// Replacement of NGUI's TweenColor: tweens the colour of the object's UI Graphic (Image, Text)
// from `from` to `to`, driven by UITweener.
using UnityEngine;
using UnityEngine.UI;

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	Graphic mGraphic;

	Color currentColor
	{
		get
		{
			if (mGraphic == null)
				mGraphic = GetComponent<Graphic>();
			return mGraphic != null ? mGraphic.color : to;
		}
		set
		{
			if (mGraphic == null)
				mGraphic = GetComponent<Graphic>();
			if (mGraphic != null)
				mGraphic.color = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		currentColor = new Color(
			from.r + (to.r - from.r) * factor,
			from.g + (to.g - from.g) * factor,
			from.b + (to.b - from.b) * factor,
			from.a + (to.a - from.a) * factor);
	}

	// Tweens go's colour from its current one to color; with no duration it is set at once.
	static public TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor comp = UITweener.Begin<TweenColor>(go, duration);
		comp.from = comp.currentColor;
		comp.to = color;
		if (duration <= 0f)
		{
			comp.currentColor = color;
			comp.enabled = false;
		}
		return comp;
	}
}
