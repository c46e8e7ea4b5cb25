// Replacement of HOTween's small types: the easing, loop and update kinds the game names, the
// completion delegate and the event it receives (with the extra arguments given to OnComplete).
namespace Holoville.HOTween
{
	public enum EaseType
	{
		EaseInBack,
		EaseOutQuad,
		EaseOutQuint,
		EaseOutBounce,
	}

	public enum LoopType
	{
		Restart,
		Yoyo,
	}

	public enum UpdateType
	{
		Update,
		TimeScaleIndependentUpdate,
	}

	public class TweenDelegate
	{
		public delegate void TweenCallbackWParms(TweenEvent p_callbackData);
	}

	public class TweenEvent
	{
		internal TweenEvent(object[] p_parms)
		{
			parms = p_parms;
		}

		// The arguments given to OnComplete after the callback.
		public object[] parms { get; private set; }
	}
}
