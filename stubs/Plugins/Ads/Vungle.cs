// Stand-in of the outside service Vungle: an ad is available once Vungle is started; when played
// it prints one line and on the next frame reports a completed view (watched for its whole length).
using System;

public class AdFinishedEventArgs : EventArgs
{
	public double TimeWatched;
	public double TotalDuration;
	public bool IsCompletedView;
}

public static class Vungle
{
	private const double AdLength = 15;

	private static bool s_Started;

	public static event Action<AdFinishedEventArgs> onAdFinishedEvent;

	public static void init(string androidAppId, string iosAppId, string windowsAppId)
	{
		s_Started = true;
	}

	public static bool isAdvertAvailable()
	{
		return s_Started;
	}

	public static void playAd(bool incentivized, string user, int orientation)
	{
		if (!s_Started)
			return;
		AdStandInDriver.Show("Vungle " + (incentivized ? "rewarded video" : "video"), () => {
			if (onAdFinishedEvent != null)
				onAdFinishedEvent(new AdFinishedEventArgs { TimeWatched = AdLength, TotalDuration = AdLength, IsCompletedView = true });
		});
	}
}
