// Stand-in of the outside service Chartboost: a rewarded video is ready as soon as it is cached;
// when shown it prints one line and on the next frame reports a completed view with a reward of 1,
// then its dismissal and close, as the network does after a full view.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");

		private readonly string m_Name;

		private CBLocation(string name)
		{
			m_Name = name;
		}

		public override string ToString()
		{
			return m_Name;
		}
	}

	public static class Chartboost
	{
		private static bool s_AutoCacheAds;
		private static readonly List<CBLocation> s_CachedRewardedVideos = new List<CBLocation>();

		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action<CBLocation> didCloseRewardedVideo;
		public static event Action<CBLocation> didDismissRewardedVideo;

		public static void setAutoCacheAds(bool autoCacheAds)
		{
			s_AutoCacheAds = autoCacheAds;
		}

		public static void cacheRewardedVideo(CBLocation location)
		{
			if (!s_CachedRewardedVideos.Contains(location))
				s_CachedRewardedVideos.Add(location);
		}

		public static bool hasRewardedVideo(CBLocation location)
		{
			return s_CachedRewardedVideos.Contains(location);
		}

		// Plays the cached video; with auto caching on, the next one is cached at once.
		public static void showRewardedVideo(CBLocation location)
		{
			if (!hasRewardedVideo(location))
				return;
			if (!s_AutoCacheAds)
				s_CachedRewardedVideos.Remove(location);
			AdStandInDriver.Show("Chartboost rewarded video at " + location, () => {
				if (didCompleteRewardedVideo != null)
					didCompleteRewardedVideo(location, 1);
				if (didDismissRewardedVideo != null)
					didDismissRewardedVideo(location);
				if (didCloseRewardedVideo != null)
					didCloseRewardedVideo(location);
			});
		}
	}
}
