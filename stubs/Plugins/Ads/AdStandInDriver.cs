// Stand-in of the outside ad services' delivery: an ad shown by any of the ad stand-ins reports its
// result on the next frame, as a real network answers after its ad has played, not inside the call
// that showed it. A hidden object kept across scene loads runs the waiting reports.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class AdStandInDriver : MonoBehaviour
{
	private static AdStandInDriver s_Instance;
	private readonly List<Action> m_Waiting = new List<Action>();

	// Prints which ad is shown, and runs report on the next frame.
	public static void Show(string what, Action report)
	{
		Debug.Log("Ad stand-in shown: " + what);
		if (s_Instance == null)
		{
			GameObject go = new GameObject("AdStandInDriver");
			DontDestroyOnLoad(go);
			s_Instance = go.AddComponent<AdStandInDriver>();
		}
		s_Instance.m_Waiting.Add(report);
	}

	void Update()
	{
		if (m_Waiting.Count == 0)
			return;
		Action[] due = m_Waiting.ToArray();
		m_Waiting.Clear();
		for (int i = 0; i < due.Length; i++)
			due[i]();
	}
}
