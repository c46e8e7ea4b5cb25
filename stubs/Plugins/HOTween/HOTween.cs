// Replacement of HOTween's HOTween: starts tweens (To, From) and kills them by target. A hidden
// object kept across scene loads steps them every frame, on game time or, for
// TimeScaleIndependentUpdate, on real time.
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
	public class HOTween : MonoBehaviour
	{
		static HOTween s_Instance;
		readonly List<Tweener> m_Tweens = new List<Tweener>();

		public static Tweener To(object p_target, float p_duration, string p_propName, object p_endVal)
		{
			return To(p_target, p_duration, new TweenParms().Prop(p_propName, p_endVal));
		}

		public static Tweener To(object p_target, float p_duration, TweenParms p_parms)
		{
			return Add(new Tweener(p_target, p_duration, p_parms, false));
		}

		// Sets the properties to the given values at once and tweens them back to where they were.
		public static Tweener From(object p_target, float p_duration, TweenParms p_parms)
		{
			return Add(new Tweener(p_target, p_duration, p_parms, true));
		}

		// Removes every tween whose target is p_target.
		public static void Kill(object p_target)
		{
			if (s_Instance == null)
				return;
			s_Instance.m_Tweens.RemoveAll(t => ReferenceEquals(t.target, p_target));
		}

		static Tweener Add(Tweener tweener)
		{
			if (s_Instance == null)
			{
				GameObject go = new GameObject("HOTween");
				DontDestroyOnLoad(go);
				s_Instance = go.AddComponent<HOTween>();
			}
			s_Instance.m_Tweens.Add(tweener);
			return tweener;
		}

		void Update()
		{
			if (m_Tweens.Count == 0)
				return;
			Tweener[] running = m_Tweens.ToArray();
			for (int i = 0; i < running.Length; i++)
			{
				Tweener t = running[i];
				if (!m_Tweens.Contains(t))
					continue;
				float dt = t.updateType == UpdateType.TimeScaleIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
				if (t.Step(dt))
					m_Tweens.Remove(t);
			}
		}
	}
}
