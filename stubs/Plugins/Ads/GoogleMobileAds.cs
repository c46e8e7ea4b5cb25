// Stand-in of the outside service Google Mobile Ads (AdMob): an ad loads at once (AdLoaded), an
// interstitial when shown prints one line and reports its close (AdClosed) on the next frame;
// a banner prints one line when shown.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public enum AdPosition
	{
		Top,
		Bottom
	}

	public class InterstitialAd
	{
		private string m_AdUnitId;
		private bool m_Loaded;

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<EventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdClosed;

		public InterstitialAd(string adUnitId)
		{
			m_AdUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			m_Loaded = true;
			if (AdLoaded != null)
				AdLoaded(this, EventArgs.Empty);
		}

		public bool IsLoaded()
		{
			return m_Loaded;
		}

		// An interstitial plays once; loading it again makes it ready again.
		public void Show()
		{
			if (!m_Loaded)
				return;
			m_Loaded = false;
			AdStandInDriver.Show("AdMob interstitial " + m_AdUnitId, () => {
				if (AdClosed != null)
					AdClosed(this, EventArgs.Empty);
			});
		}
	}

	public class BannerView
	{
		private string m_AdUnitId;
		private AdPosition m_Position;

		public event EventHandler<EventArgs> AdLoaded;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			m_AdUnitId = adUnitId;
			m_Position = position;
		}

		public void LoadAd(AdRequest request)
		{
			if (AdLoaded != null)
				AdLoaded(this, EventArgs.Empty);
		}

		public void Show()
		{
			UnityEngine.Debug.Log("Ad stand-in shown: AdMob banner " + m_AdUnitId + " at " + m_Position);
		}

		public void Hide()
		{
		}
	}
}
