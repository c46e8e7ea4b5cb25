// Stand-in only: what the host program needs to play Unity's part (reset the world, register and load scenes,
// run frames, set input, see the clips played, name and list the prefs, find objects, quit). Game code never calls it.
using System;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		// Unscaled seconds one Step() lasts.
		public static float frameTime = 1f / 30f;

		// Empty world: objects, scenes, time, input gone; PlayerPrefs back in memory and empty.
		public static void Reset()
		{
			World.Reset();
			ResetComponents();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reset();
			Random.Reseed(0);
			Application.ClearLogHandlers();
		}

		// The order of registration is the build index LoadLevel(int) uses.
		public static void RegisterScene(string name, Action build)
		{
			World.RegisterScene(name, build);
		}

		// Loads that scene now, as a real load does: what is not kept is destroyed, the builder runs, then Awake/OnEnable,
		// then OnLevelWasLoaded to every active object.
		public static void LoadScene(string name)
		{
			int index = World.SceneIndex(name);
			if (index < 0)
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
				return;
			}
			World.LoadNow(index);
		}

		// One frame of frameTime unscaled seconds; pending destroys and level loads are applied at its end.
		public static void Step()
		{
			World.Step(frameTime);
		}

		// Frames for that many unscaled seconds (ends even while Time.timeScale is 0).
		public static void Run(float seconds)
		{
			double end = Time.s_UnscaledTime + seconds;
			while (Time.s_UnscaledTime + frameTime * 0.5 <= end)
				Step();
		}

		// PlayerPrefs are read from this file now and written to it by PlayerPrefs.Save().
		public static void UsePrefsFile(string path)
		{
			PlayerPrefs.UseFile(path);
		}

		// The saved values, "key = value", sorted by key (the host's prefs command).
		public static string[] PrefsEntries()
		{
			return PlayerPrefs.Entries();
		}

		public static void SetKey(KeyCode key, bool held) { Input.SetKey(key, held); }

		public static void SetButton(string button, bool held) { Input.SetButton(button, held); }

		// A touch that begins in the next frame and ends in the one after.
		public static void Tap(Vector2 screenPosition) { Input.Tap(screenPosition); }

		// The clip the game last played by name on that Animation, once, or null (the host runs its events).
		public static string TakePlayedClip(Animation animation)
		{
			string played = animation.m_Played;
			animation.m_Played = null;
			return played;
		}

		// Whether the game called Application.Quit.
		public static bool QuitRequested { get { return World.s_QuitRequested; } }

		// The game ends as Unity ends it: OnApplicationQuit to every active object, PlayerPrefs saved.
		public static void Quit()
		{
			foreach (GameObject go in World.LiveObjects().ToArray())
				Messages.Send(go, "OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		// A GameObject by name or path, active or not.
		public static GameObject FindAny(string path) { return World.FindByPath(path, true); }

		// The root GameObjects of the world, in creation order.
		public static GameObject[] Roots { get { return World.Roots().ToArray(); } }
	}
}
