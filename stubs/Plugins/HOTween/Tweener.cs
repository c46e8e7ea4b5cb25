// Replacement of HOTween's Tweener: one running tween. It sets the named fields or properties of
// its target by reflection (float, Vector2, Vector3, Color) between their start and end values,
// eased, looped (Restart or Yoyo) and ended with its completion callback.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	public class Tweener
	{
		class PropTween
		{
			public PropertyInfo property;
			public FieldInfo field;
			public object from;
			public object to;

			public object Get(object target)
			{
				return property != null ? property.GetValue(target, null) : field.GetValue(target);
			}

			public void Set(object target, object value)
			{
				if (property != null)
					property.SetValue(target, value, null);
				else
					field.SetValue(target, value);
			}
		}

		internal readonly object target;
		internal readonly UpdateType updateType;
		readonly float duration;
		readonly TweenParms parms;
		readonly List<PropTween> props = new List<PropTween>();
		float elapsed;

		internal Tweener(object p_target, float p_duration, TweenParms p_parms, bool p_isFrom)
		{
			target = p_target;
			duration = p_duration;
			parms = p_parms;
			updateType = p_parms.updateType;

			Type type = target.GetType();
			foreach (TweenParms.PropData data in p_parms.props)
			{
				PropTween prop = new PropTween();
				prop.property = type.GetProperty(data.name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if (prop.property == null)
					prop.field = type.GetField(data.name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if (prop.property == null && prop.field == null)
				{
					Debug.LogWarning("HOTween: " + type.Name + " has no property " + data.name);
					continue;
				}
				object current = prop.Get(target);
				object given = data.isRelative ? Add(current, data.value) : data.value;
				if (p_isFrom)
				{
					prop.from = given;
					prop.to = current;
					prop.Set(target, given);
				}
				else
				{
					prop.from = current;
					prop.to = given;
				}
				props.Add(prop);
			}
		}

		// Advances the tween; true once it has ended (or its target was destroyed).
		internal bool Step(float dt)
		{
			UnityEngine.Object unityTarget = target as UnityEngine.Object;
			if (!ReferenceEquals(unityTarget, null) && unityTarget == null)
				return true;

			elapsed += dt;
			bool complete = parms.loops >= 0 && elapsed >= duration * parms.loops;
			float t;
			if (complete)
			{
				t = (parms.loopType == LoopType.Yoyo && parms.loops % 2 == 0) ? 0f : 1f;
			}
			else if (duration <= 0f)
			{
				t = 1f;
			}
			else
			{
				int loop = (int)(elapsed / duration);
				t = (elapsed - loop * duration) / duration;
				if (parms.loopType == LoopType.Yoyo && loop % 2 == 1)
					t = 1f - t;
			}

			float eased = (t <= 0f || t >= 1f) ? t : Ease(parms.easeType, t);
			foreach (PropTween prop in props)
				prop.Set(target, Lerp(prop.from, prop.to, eased));

			if (complete && parms.onComplete != null)
				parms.onComplete(new TweenEvent(parms.onCompleteParms));
			return complete;
		}

		static float Ease(EaseType ease, float t)
		{
			switch (ease)
			{
				case EaseType.EaseInBack:
					const float s = 1.70158f;
					return t * t * ((s + 1f) * t - s);
				case EaseType.EaseOutQuint:
					float u = 1f - t;
					return 1f - u * u * u * u * u;
				case EaseType.EaseOutBounce:
					if (t < 1f / 2.75f)
						return 7.5625f * t * t;
					if (t < 2f / 2.75f)
					{
						t -= 1.5f / 2.75f;
						return 7.5625f * t * t + 0.75f;
					}
					if (t < 2.5f / 2.75f)
					{
						t -= 2.25f / 2.75f;
						return 7.5625f * t * t + 0.9375f;
					}
					t -= 2.625f / 2.75f;
					return 7.5625f * t * t + 0.984375f;
				default:
					return 1f - (1f - t) * (1f - t);
			}
		}

		static object Add(object a, object b)
		{
			if (a is float)
				return (float)a + Convert.ToSingle(b);
			if (a is Vector2)
			{
				Vector2 va = (Vector2)a, vb = (Vector2)b;
				return new Vector2(va.x + vb.x, va.y + vb.y);
			}
			if (a is Vector3)
			{
				Vector3 va = (Vector3)a, vb = (Vector3)b;
				return new Vector3(va.x + vb.x, va.y + vb.y, va.z + vb.z);
			}
			if (a is Color)
			{
				Color ca = (Color)a, cb = (Color)b;
				return new Color(ca.r + cb.r, ca.g + cb.g, ca.b + cb.b, ca.a + cb.a);
			}
			// A relative end value of any type other than float, Vector2, Vector3 or Color is used
			// as an absolute value here, while HOTween adds it to the current value through its
			// plugin for that type.
			return b;
		}

		// Unclamped, so back and bounce easings may overshoot.
		static object Lerp(object a, object b, float t)
		{
			if (a is float)
			{
				float fa = (float)a, fb = Convert.ToSingle(b);
				return fa + (fb - fa) * t;
			}
			if (a is Vector2)
			{
				Vector2 va = (Vector2)a, vb = (Vector2)b;
				return new Vector2(va.x + (vb.x - va.x) * t, va.y + (vb.y - va.y) * t);
			}
			if (a is Vector3)
			{
				Vector3 va = (Vector3)a, vb = (Vector3)b;
				return new Vector3(va.x + (vb.x - va.x) * t, va.y + (vb.y - va.y) * t, va.z + (vb.z - va.z) * t);
			}
			if (a is Color)
			{
				Color ca = (Color)a, cb = (Color)b;
				return new Color(ca.r + (cb.r - ca.r) * t, ca.g + (cb.g - ca.g) * t, ca.b + (cb.b - ca.b) * t, ca.a + (cb.a - ca.a) * t);
			}
			// Any other type, such as int, Quaternion or Rect, keeps its start value until the end
			// and then jumps to its end value, while HOTween's plugins tween such types smoothly.
			return t >= 1f ? b : a;
		}
	}
}
