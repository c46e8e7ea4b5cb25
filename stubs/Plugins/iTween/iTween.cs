// Replacement of iTween's ValueTo: a component added to the target GameObject that tweens a
// number from "from" to "to" over "time" seconds of game time (iTween's default easeOutExpo),
// sending "onstart" when it begins, "onupdate" with the current value each frame and
// "oncomplete" at the end, by name to the GameObject; then it removes itself. Stop ends and removes
// every tween on a GameObject at once, without "oncomplete".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	float from;
	float to;
	float time = 1f;
	float passed;
	string onstart;
	string onupdate;
	string oncomplete;
	bool started;
	bool done;

	// Pairs the arguments into a Hashtable: name, value, name, value...
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		// Ints and doubles are taken as floats.
		tween.from = Convert.ToSingle(args["from"]);
		tween.to = Convert.ToSingle(args["to"]);
		if (args.Contains("time"))
			tween.time = Convert.ToSingle(args["time"]);
		tween.onstart = args["onstart"] as string;
		tween.onupdate = args["onupdate"] as string;
		tween.oncomplete = args["oncomplete"] as string;
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.done = true;
			Destroy(tween);
		}
	}

	void Update()
	{
		if (done)
			return;
		if (!started)
		{
			started = true;
			if (onstart != null)
				gameObject.SendMessage(onstart, SendMessageOptions.DontRequireReceiver);
		}

		passed += Time.deltaTime;
		bool end = passed >= time;
		float t = end ? 1f : 1f - Mathf.Pow(2f, -10f * passed / time);
		if (onupdate != null)
			gameObject.SendMessage(onupdate, from + (to - from) * t, SendMessageOptions.DontRequireReceiver);

		if (end)
		{
			done = true;
			Destroy(this);
			if (oncomplete != null)
				gameObject.SendMessage(oncomplete, SendMessageOptions.DontRequireReceiver);
		}
	}
}
