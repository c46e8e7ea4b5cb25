// Replacement of HOTween's TweenParms: the chained settings of a tween (properties and their end
// values, easing, loops, update kind, completion callback).
using System.Collections.Generic;

namespace Holoville.HOTween
{
	public class TweenParms
	{
		internal class PropData
		{
			public string name;
			public object value;
			public bool isRelative;
		}

		internal List<PropData> props = new List<PropData>();
		/// <summary>
		/// Tweens default to EaseOutQuad in this stub, while HOTween's default ease
		/// (HOTween.defEaseType) is EaseOutExpo, a kind this enum does not have.
		/// </summary>
		internal EaseType easeType = EaseType.EaseOutQuad;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal Holoville.HOTween.UpdateType updateType = Holoville.HOTween.UpdateType.Update;
		internal TweenDelegate.TweenCallbackWParms onComplete;
		internal object[] onCompleteParms;

		public TweenParms Prop(string p_propName, object p_endVal)
		{
			return Prop(p_propName, p_endVal, false);
		}

		public TweenParms Prop(string p_propName, object p_endVal, bool p_isRelative)
		{
			props.Add(new PropData { name = p_propName, value = p_endVal, isRelative = p_isRelative });
			return this;
		}

		public TweenParms Ease(EaseType p_easeType)
		{
			easeType = p_easeType;
			return this;
		}

		// p_loops -1 loops for ever.
		public TweenParms Loops(int p_loops, LoopType p_loopType)
		{
			loops = p_loops;
			loopType = p_loopType;
			return this;
		}

		public TweenParms UpdateType(UpdateType p_updateType)
		{
			updateType = p_updateType;
			return this;
		}

		public TweenParms OnComplete(TweenDelegate.TweenCallbackWParms p_function, params object[] p_funcParms)
		{
			onComplete = p_function;
			onCompleteParms = p_funcParms;
			return this;
		}
	}
}
