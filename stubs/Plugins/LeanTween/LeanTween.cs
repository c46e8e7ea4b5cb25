// Replacement of LeanTween's int-id API with Hashtable options: move, rotate and scale a
// GameObject's transform, or tween a value sent by name to the GameObject (SendMessage), with the
// "ease" and "onComplete" options; cancel by object or id. A hidden object kept across scene loads
// steps every tween on game time.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
	linear,
	easeOutQuad,
	easeInQuad,
}

public class LeanTween : MonoBehaviour
{
	enum Kind
	{
		Move,
		Rotate,
		Scale,
		Value,
	}

	class Tween
	{
		public int id;
		public GameObject gameObject;
		public Kind kind;
		public Vector3 from;
		public Vector3 to;
		public float time;
		public float passed;
		public LeanTweenType ease = LeanTweenType.linear;
		public string onUpdate;
		public string onComplete;
	}

	static LeanTween s_Instance;
	static int s_LastId;
	readonly List<Tween> m_Tweens = new List<Tween>();

	public static int move(GameObject gameObject, Vector3 to, float time)
	{
		return move(gameObject, to, time, null);
	}

	public static int move(GameObject gameObject, Vector3 to, float time, Hashtable optional)
	{
		return Add(gameObject, Kind.Move, gameObject.transform.position, to, time, null, optional);
	}

	// Turns the euler angles to `to` the short way round on each axis.
	public static int rotate(GameObject gameObject, Vector3 to, float time, Hashtable optional)
	{
		Vector3 from = gameObject.transform.eulerAngles;
		to = new Vector3(Nearest(from.x, to.x), Nearest(from.y, to.y), Nearest(from.z, to.z));
		return Add(gameObject, Kind.Rotate, from, to, time, null, optional);
	}

	public static int scale(GameObject gameObject, Vector3 to, float time, Hashtable optional)
	{
		return Add(gameObject, Kind.Scale, gameObject.transform.localScale, to, time, null, optional);
	}

	public static int value(GameObject gameObject, string callOnUpdate, float from, float to, float time)
	{
		return value(gameObject, callOnUpdate, from, to, time, null);
	}

	// Sends callOnUpdate(float) to gameObject each frame with the current value.
	public static int value(GameObject gameObject, string callOnUpdate, float from, float to, float time, Hashtable optional)
	{
		return Add(gameObject, Kind.Value, new Vector3(from, 0f, 0f), new Vector3(to, 0f, 0f), time, callOnUpdate, optional);
	}

	public static void cancel(GameObject gameObject)
	{
		if (s_Instance != null)
			s_Instance.m_Tweens.RemoveAll(t => t.gameObject == gameObject);
	}

	public static void cancel(GameObject gameObject, int id)
	{
		if (s_Instance != null)
			s_Instance.m_Tweens.RemoveAll(t => t.id == id && t.gameObject == gameObject);
	}

	static int Add(GameObject gameObject, Kind kind, Vector3 from, Vector3 to, float time, string onUpdate, Hashtable optional)
	{
		if (s_Instance == null)
		{
			GameObject go = new GameObject("~LeanTween");
			DontDestroyOnLoad(go);
			s_Instance = go.AddComponent<LeanTween>();
		}

		Tween tween = new Tween();
		tween.id = ++s_LastId;
		tween.gameObject = gameObject;
		tween.kind = kind;
		tween.from = from;
		tween.to = to;
		tween.time = time;
		tween.onUpdate = onUpdate;
		// Only "ease" and "onComplete" are read here; other options such as "delay" or
		// "onCompleteTarget" are ignored, unlike LeanTween, which acts on them, so onComplete
		// always goes to the tweened object itself.
		if (optional != null)
		{
			if (optional["ease"] is LeanTweenType)
				tween.ease = (LeanTweenType)optional["ease"];
			tween.onComplete = optional["onComplete"] as string;
		}
		s_Instance.m_Tweens.Add(tween);
		return tween.id;
	}

	static float Nearest(float from, float to)
	{
		float best = to;
		if (Mathf.Abs(to - 360f - from) < Mathf.Abs(best - from))
			best = to - 360f;
		if (Mathf.Abs(to + 360f - from) < Mathf.Abs(best - from))
			best = to + 360f;
		return best;
	}

	static float Ease(LeanTweenType ease, float t)
	{
		switch (ease)
		{
			case LeanTweenType.easeOutQuad:
				return 1f - (1f - t) * (1f - t);
			case LeanTweenType.easeInQuad:
				return t * t;
			default:
				return t;
		}
	}

	void Update()
	{
		if (m_Tweens.Count == 0)
			return;
		Tween[] running = m_Tweens.ToArray();
		for (int i = 0; i < running.Length; i++)
		{
			Tween tween = running[i];
			if (!m_Tweens.Contains(tween))
				continue;
			if (tween.gameObject == null)
			{
				m_Tweens.Remove(tween);
				continue;
			}

			tween.passed += Time.deltaTime;
			bool done = tween.passed >= tween.time;
			float t = done ? 1f : Ease(tween.ease, tween.passed / tween.time);
			Vector3 from = tween.from, to = tween.to;
			Vector3 val = new Vector3(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t, from.z + (to.z - from.z) * t);

			Transform trans = tween.gameObject.transform;
			switch (tween.kind)
			{
				case Kind.Move:
					trans.position = val;
					break;
				case Kind.Rotate:
					trans.eulerAngles = val;
					break;
				case Kind.Scale:
					trans.localScale = val;
					break;
				case Kind.Value:
					tween.gameObject.SendMessage(tween.onUpdate, val.x);
					break;
			}

			if (done)
			{
				m_Tweens.Remove(tween);
				if (tween.onComplete != null && tween.gameObject != null)
					tween.gameObject.SendMessage(tween.onComplete);
			}
		}
	}
}
