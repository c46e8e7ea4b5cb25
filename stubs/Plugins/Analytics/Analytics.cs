// Stand-in of the outside service Unity Analytics (UnityEngine.Analytics): a custom event is
// printed, its name and its values, and sent nowhere.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			StringBuilder line = new StringBuilder("Analytics stand-in event: " + customEventName);
			if (eventData != null)
			{
				string separator = " (";
				foreach (KeyValuePair<string, object> pair in eventData)
				{
					line.Append(separator).Append(pair.Key).Append(" = ").Append(pair.Value);
					separator = ", ";
				}
				if (eventData.Count > 0)
					line.Append(")");
			}
			Debug.Log(line.ToString());
		}
	}
}
