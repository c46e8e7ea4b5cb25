/*
 * Moves a UI element's anchored position between two points over time, where the UITweener base
 * class supplies a progress factor to OnUpdate and Begin configures the tween in one call.
 */
using UnityEngine;

/// <summary>
/// Tween the object's position.
/// </summary>

[AddComponentMenu("NGUI/Tween/Tween Anchor Position")]
public class TweenAnchorPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
    private RectTransform mTrans;

	/// <summary>
	/// Looks up the RectTransform on first use and reuses it afterwards.
	/// </summary>
	public RectTransform cachedTransform { get { if (mTrans == null) mTrans = GetComponent<RectTransform>(); return mTrans; } }
    public Vector3 position { get { return cachedTransform.anchoredPosition3D; } set { this.cachedTransform.anchoredPosition3D = value; } }
	

	/// <summary>
	/// Interpolate and update the position.
	/// </summary>

	protected override void OnUpdate (float factor, bool isFinished)
	{
        // Linear blend, so factor 0 gives from and 1 gives to; from (0,0,0), to (100,0,0), factor
        // 0.25 gives (25,0,0).
        this.cachedTransform.anchoredPosition3D = from * (1f - factor) + to * factor;
	}

	/// <summary>
	/// Start the tweening operation.
	/// </summary>

	static public TweenAnchorPosition Begin (GameObject go, float duration, Vector3 start, Vector3 end, float delay, UITweener.Method method)
	{
		TweenAnchorPosition comp = UITweener.Begin<TweenAnchorPosition>(go, duration);
		// The endpoints, delay and easing are assigned on the component returned by the base
		// Begin.
		comp.from = start;
		comp.to = end;
        comp.delay				=	delay;
		comp.method				=	method;
		return comp;
	}
}
