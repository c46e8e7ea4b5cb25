// Stand-in of UnityEngine.Input: key, button and touch state set by the host (EngineHost); "Down" holds only in the frame the press is seen; Jump and Fire1 also follow their default keys.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A Touch here carries only position and phase, unlike Unity's, which also has fingerId,
	/// deltaPosition and more; tapped touches never pass through Moved or Stationary.
	/// </summary>
	public struct Touch
	{
		internal Vector2 m_Position;
		internal TouchPhase m_Phase;

		public Vector2 position { get { return m_Position; } }
		public TouchPhase phase { get { return m_Phase; } }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_KeysPrev = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
		static readonly HashSet<string> s_Buttons = new HashSet<string>();
		static HashSet<string> s_ButtonsPrev = new HashSet<string>();
		static readonly HashSet<string> s_ButtonsDown = new HashSet<string>();
		static readonly List<Touch> s_Touches = new List<Touch>();
		static readonly List<Vector2> s_PendingTaps = new List<Vector2>();

		// Unity's default input manager: the keys behind the named buttons.
		static readonly Dictionary<string, KeyCode> s_ButtonKeys = new Dictionary<string, KeyCode>
		{
			{ "Jump", KeyCode.Space },
			{ "Fire1", KeyCode.LeftControl },
		};

		internal static void Reset()
		{
			s_Keys.Clear();
			s_KeysPrev.Clear();
			s_KeysDown.Clear();
			s_Buttons.Clear();
			s_ButtonsPrev.Clear();
			s_ButtonsDown.Clear();
			s_Touches.Clear();
			s_PendingTaps.Clear();
		}

		internal static void SetKey(KeyCode key, bool held)
		{
			if (held) s_Keys.Add(key);
			else s_Keys.Remove(key);
		}

		internal static void SetButton(string button, bool held)
		{
			if (held) s_Buttons.Add(button);
			else s_Buttons.Remove(button);
		}

		internal static void Tap(Vector2 position) { s_PendingTaps.Add(position); }

		// Called at the start of each frame.
		internal static void BeginFrame()
		{
			s_KeysDown.Clear();
			foreach (KeyCode k in s_Keys) if (!s_KeysPrev.Contains(k)) s_KeysDown.Add(k);
			s_KeysPrev = new HashSet<KeyCode>(s_Keys);

			HashSet<string> buttons = CurrentButtons();
			s_ButtonsDown.Clear();
			foreach (string b in buttons) if (!s_ButtonsPrev.Contains(b)) s_ButtonsDown.Add(b);
			s_ButtonsPrev = buttons;

			for (int i = s_Touches.Count - 1; i >= 0; i--)
			{
				Touch t = s_Touches[i];
				if (t.m_Phase == TouchPhase.Ended) s_Touches.RemoveAt(i);
				else
				{
					t.m_Phase = TouchPhase.Ended;
					s_Touches[i] = t;
				}
			}
			foreach (Vector2 p in s_PendingTaps)
			{
				Touch t = new Touch();
				t.m_Position = p;
				t.m_Phase = TouchPhase.Began;
				s_Touches.Add(t);
			}
			s_PendingTaps.Clear();
		}

		static HashSet<string> CurrentButtons()
		{
			HashSet<string> set = new HashSet<string>(s_Buttons);
			foreach (KeyValuePair<string, KeyCode> pair in s_ButtonKeys)
				if (s_Keys.Contains(pair.Value)) set.Add(pair.Key);
			return set;
		}

		public static bool GetKey(KeyCode key) { return s_Keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_KeysDown.Contains(key); }
		/// <summary>
		/// A button name that is not set up gives false here; Unity throws an ArgumentException for
		/// it.
		/// </summary>
		public static bool GetButton(string buttonName) { return CurrentButtons().Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return s_ButtonsDown.Contains(buttonName); }
		public static int touchCount { get { return s_Touches.Count; } }
		public static Touch GetTouch(int index) { return s_Touches[index]; }
	}
}
