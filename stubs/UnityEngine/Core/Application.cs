// Stand-in of UnityEngine.Application: level loading through the scenes the host registered (applied at the end of the frame), platform facts, log callback, Quit asking the host to end, OpenURL printed.
namespace UnityEngine
{
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		internal static void RaiseLog(string message, LogType type)
		{
			LogCallback handler = logMessageReceived;
			if (handler != null) handler(message, "", type);
		}

		internal static void ClearLogHandlers() { logMessageReceived = null; }

		public static void LoadLevel(string name) { World.RequestLoad(World.SceneIndex(name), name); }
		public static void LoadLevel(int index) { World.RequestLoad(index, index.ToString()); }

		public static int loadedLevel { get { return World.s_LoadedLevel; } }
		public static string loadedLevelName { get { return World.s_LoadedLevelName; } }

		// Asks the host to end the game (EngineHost.QuitRequested).
		public static void Quit() { Debug.Log("Application.Quit"); World.s_QuitRequested = true; }
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
	}
}
