// Replacement of the Reporter log viewer: keeps every log message the engine reports while it is
// enabled, and draws them when ReporterGUI asks (GUI drawing does nothing in the engine stand-in).
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
	public class Log
	{
		public string condition;
		public string stacktrace;
		public LogType logType;
	}

	public List<Log> logs = new List<Log>();

	void OnEnable()
	{
		Application.logMessageReceived += CaptureLog;
	}

	void OnDisable()
	{
		Application.logMessageReceived -= CaptureLog;
	}

	void CaptureLog(string condition, string stacktrace, LogType type)
	{
		logs.Add(new Log { condition = condition, stacktrace = stacktrace, logType = type });
	}

	// Draws the kept messages; drawing has no output in the engine stand-in.
	public void OnGUIDraw()
	{
	}
}
