/*
 * Small helpers the scene builders share: objects under a parent, UI objects (with a
 * RectTransform), and silent placeholder sound clips of a given length.
 */
using System;
using UnityEngine;

public static class Build
{
	/// <summary>
	/// A GameObject under parent (a root when null) with the given components added.
	/// </summary>
	public static GameObject Obj(string name, GameObject parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		foreach (Type type in components)
			go.AddComponent(type);
		return go;
	}

	/// <summary>
	/// A UI object (RectTransform) under parent with the given components added.
	/// </summary>
	public static GameObject UI(string name, GameObject parent, params Type[] components)
	{
		GameObject go = new GameObject(name, typeof(RectTransform));
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		foreach (Type type in components)
			go.AddComponent(type);
		return go;
	}

	/// <summary>
	/// A silent clip standing in for a sound of that length.
	/// </summary>
	public static AudioClip Clip(string name, float seconds)
	{
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
	}
}
