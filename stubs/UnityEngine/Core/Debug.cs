// Stand-in of UnityEngine.Debug: log messages printed to the console; line drawing does nothing.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Messages go to standard output with a type prefix and to the log handlers; DrawLine draws
	/// nothing here, unlike Unity's Scene-view lines.
	/// </summary>
	public static class Debug
	{
		internal static void Write(LogType type, string message)
		{
			switch (type)
			{
				case LogType.Log: Console.WriteLine(message); break;
				case LogType.Warning: Console.WriteLine("Warning: " + message); break;
				default: Console.WriteLine(type + ": " + message); break;
			}
			Application.RaiseLog(message, type);
		}

		static string Text(object message) { return message == null ? "Null" : message.ToString(); }

		public static void Log(object message) { Write(LogType.Log, Text(message)); }
		public static void LogWarning(object message) { Write(LogType.Warning, Text(message)); }
		public static void LogError(object message) { Write(LogType.Error, Text(message)); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception.ToString()); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
	}
}
