// Stand-in of the outside service Unity Ads (UnityEngine.Advertisements): ready once initialized;
// Show prints one line and on the next frame reports Finished through the ShowOptions' resultCallback.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		private static bool s_Initialized;

		public static void Initialize(string appId)
		{
			s_Initialized = true;
		}

		public static bool IsReady()
		{
			return s_Initialized;
		}

		public static void Show(string zoneId, ShowOptions options)
		{
			if (!s_Initialized)
				return;
			AdStandInDriver.Show("Unity Ads " + zoneId, () => {
				if (options != null && options.resultCallback != null)
					options.resultCallback(ShowResult.Finished);
			});
		}
	}
}
