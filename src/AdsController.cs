/*
 * Shows interstitial and rewarded video ads from several networks and hands each outcome back
 * through one pending AdsCallback. Init starts Unity Ads, an AdMob interstitial and Chartboost
 * rewarded video. PrepareInterstitialForLevel then picks the interstitial network and id from the
 * level's monetization string, and ShowAd shows through whichever network it picked. Rewarded
 * video tries Chartboost first and falls back to Vungle. Every network's result events end in
 * ResultCallback or ResultCallbackRV, which call the stored callback once and clear it, so a later
 * event for the same ad is dropped.
 */
using UnityEngine;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class AdsController : GameComponent
{
	/// <summary>
	/// Zone passed to Advertisement.Show for Unity Ads interstitials.
	/// </summary>
	private string defaultZoneID = "defaultZone";
	private string RewardedZoneId = "rewardedVideoZone";

	/// <summary>
	/// The one pending result callback shared by every network; each show replaces it, and the
	/// result handlers clear it after the first result.
	/// </summary>
	private AdsCallback m_CallBack;

	private InterstitialAd m_AdmobInterstitials = null;
	/// <summary>
	/// True only while a Vungle ad started by ShowRewardedAd is playing; tells
	/// OnVungleFinishedEvent to judge the view as rewarded.
	/// </summary>
	private bool m_VungleRVTrigger = false;
	
	private string m_Admob_IOS_CallaNix_InterstitialId = "YOUR_ADMOB_IOS_PRIMARY_INTERSTITIAL_ID";
	private string m_Admob_ANDROID_CallaNix_InterstitialId = "YOUR_ADMOB_ANDROID_PRIMARY_INTERSTITIAL_ID";

	private string m_Admob_IOS_Others_InterstitialId = "YOUR_ADMOB_IOS_SECONDARY_INTERSTITIAL_ID";
	private string m_Admob_ANDROID_Others_InterstitialId = "YOUR_ADMOB_ANDROID_SECONDARY_INTERSTITIAL_ID";

	private string m_UnityAds_IOS_CallaNix_AppId = "YOUR_UNITYADS_IOS_PRIMARY_GAME_ID";
	private string m_UnityAds_ANDROID_CallaNix_AppId = "YOUR_UNITYADS_ANDROID_PRIMARY_GAME_ID";

	private string m_UnityAds_IOS_Others_AppId = "YOUR_UNITYADS_IOS_SECONDARY_GAME_ID";
	private string m_UnityAds_ANDROID_Others_AppId = "YOUR_UNITYADS_ANDROID_SECONDARY_GAME_ID";

	private string m_Vungle_IOS_CallaNix_AppId = "YOUR_VUNGLE_IOS_PRIMARY_APP_ID";
	private string m_Vungle_ANDROID_CallaNix_AppId = "YOUR_VUNGLE_ANDROID_PRIMARY_APP_ID";

	private string m_Vungle_IOS_Others_AppId = "YOUR_VUNGLE_IOS_SECONDARY_APP_ID";
	private string m_Vungle_ANDROID_Others_AppId = "YOUR_VUNGLE_ANDROID_SECONDARY_APP_ID";

	public static string m_BannerIdGoogle = "YOUR_ADMOB_ANDROID_BANNER_ID";
	public static string m_BannerIdIos = "YOUR_ADMOB_IOS_BANNER_ID";


	public AdsController() : base()
	{
	}

	public override void Init()
	{
		Debug.Log("Unity Ads Initialize MY On Init");
		// On iOS and Android this starts Unity Ads with the Others game id; any other platform,
		// such as the editor, keeps the iOS CallaNix id.
		string unityAdPlatformId = m_UnityAds_IOS_CallaNix_AppId;
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			unityAdPlatformId = m_UnityAds_IOS_Others_AppId;
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			unityAdPlatformId = m_UnityAds_ANDROID_Others_AppId;
		}
		Advertisement.Initialize(unityAdPlatformId);

		// AdMob always uses an CallaNix interstitial id here: iOS gets the iOS id, and every other
		// platform gets the Android id.
		string admobInterstitialPlatformId = m_Admob_IOS_CallaNix_InterstitialId;
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			admobInterstitialPlatformId = m_Admob_IOS_CallaNix_InterstitialId;
		}
		else
		{
			admobInterstitialPlatformId = m_Admob_ANDROID_CallaNix_InterstitialId;
		}

		m_AdmobInterstitials = new InterstitialAd(admobInterstitialPlatformId);
		m_AdmobInterstitials.AdLoaded += HandleInterstitialLoaded;
		m_AdmobInterstitials.AdClosed += HandleInterstitialClosedOrFailed;
		// A failed load is reported as Finished, so a waiting caller carries on as if the ad had
		// run.
		m_AdmobInterstitials.AdFailedToLoad += HandleInterstitialClosedOrFailed;

		AdRequest adRequest = new AdRequest.Builder()
			.Build();

		m_AdmobInterstitials.LoadAd(adRequest);

		Chartboost.setAutoCacheAds(true);
		RequestChartboostRV();

		// Only a reward of exactly 1 counts as Finished. Because ResultCallback is one-shot,
		// whichever of these three events arrives first while a callback is pending decides the
		// result; later ones find m_CallBack null.
		Chartboost.didCompleteRewardedVideo += (CBLocation location, int reward) => {
			Debug.Log(string.Format("didCompleteRewardedVideo: reward {0} at location {1}", reward, location));
			if (reward == 1)
			{
				ResultCallback(ShowResult.Finished);
			}
		};
		
		Chartboost.didCloseRewardedVideo += (CBLocation location) => {
			Debug.Log("didCloseRewardedVideo: " + location);
			ResultCallback(ShowResult.Failed);
		};
		
		Chartboost.didDismissRewardedVideo += (CBLocation location) => {
			Debug.Log("didDismissRewardedVideo: " + location);
			ResultCallback(ShowResult.Failed);
		};
	}

	public void HandleInterstitialLoaded(object sender, System.EventArgs args)
	{
		Debug.Log("Admob Interstitial Loaded");
	}
	
	/// <summary>
	/// Used for both close and load failure, and called directly by ShowAdmobInterstitial when no
	/// ad is loaded, so every AdMob path reports Finished.
	/// </summary>
	public void HandleInterstitialClosedOrFailed(object sender, System.EventArgs args)
	{
		Debug.Log("Admob Interstitial Closed");
		ResultCallback(ShowResult.Finished);
	}

	private void OnVungleFinishedEvent(AdFinishedEventArgs arg) 
	{
        Debug.Log("onAdFinishedEvent. watched: " + arg.TimeWatched + ", length: " + arg.TotalDuration + ", isCompletedView: " + arg.IsCompletedView);
        // Rewarded case: Finished only if the watched time exactly equals the ad length, so 30 of
        // 30 seconds is Finished and 29.9 of 30 is Failed.
        if (m_VungleRVTrigger)
		{
			if (arg.TimeWatched == arg.TotalDuration)
				ResultCallback(ShowResult.Finished);
			else
				ResultCallback(ShowResult.Failed);

			m_VungleRVTrigger = false;
		}
		// ResultCallback clears m_CallBack, so this call only reaches a callback when the rewarded
		// branch did not run, as for Vungle interstitials.
		ResultCallback(ShowResult.Finished);
    }

	private void RequestAdColonyRV(bool firstTime = false)
	{
		// Configures AdColony and subscribes the reward handler only on the first call; later
		// calls do nothing.
		if (firstTime)
		{
			AdColony.Configure("1.1", "YOUR_ADCOLONY_APP_ID", "YOUR_ADCOLONY_ZONE_ID");
			AdColony.OnV4VCResult += (success, name, amount) =>
			{
				// Maps the AdColony success flag to Finished or Failed.
				ResultCallbackRV(success ? ShowResult.Finished : ShowResult.Failed);
			};
		}
	}
	
	private void RequestChartboostRV()
	{
		Chartboost.cacheRewardedVideo(CBLocation.Default);
	}

	/// <summary>
	/// Returns true when an ad started. Chartboost is tried first, with the sound muted until
	/// ResultCallback restores it. Otherwise Vungle is set up with the Others id and played; if it
	/// has no ad, the callback has already been called with Failed before false is returned.
	/// </summary>
	public bool ShowRewardedAd(AdsCallback callback)
	{
		if (Chartboost.hasRewardedVideo(CBLocation.Default))
		{
			AudioListener.volume = 0f;
			Chartboost.showRewardedVideo(CBLocation.Default);
			m_CallBack = callback;
			return true;
		}
		else
		{
			string vungleAppId = m_Vungle_IOS_CallaNix_AppId;

			switch(Application.platform)
			{
			case RuntimePlatform.IPhonePlayer:
				vungleAppId = m_Vungle_IOS_Others_AppId;
				break;
				
			case RuntimePlatform.Android:
				vungleAppId = m_Vungle_ANDROID_Others_AppId;
				break;
			}
			
			PrepareVungleInterstitial(vungleAppId);
			m_VungleRVTrigger = ShowVungleInterstitial(callback);
			return m_VungleRVTrigger;
		}
	}

	#region NEW_ADS_CONVENTION
	/// <summary>
	/// Provider prefix chosen by PrepareInterstitialForLevel, such as "admob_"; it is null until
	/// the first call, and in that case ShowAd does nothing.
	/// </summary>
	private string m_LevelInterstitialProvider;
	
	public void PrepareInterstitialForLevel(bool forceResetUnityAdsAfterRV = false)
	{
		Debug.Log("PrepareInterstitialForLevel");
		string levelInterstitialData = Main.m_Instance.Get<MonetizationData>().GetLevelInterstitialData(Registry.currentLevel);
		Debug.Log("PrepareInterstitialForLevel: " + levelInterstitialData);

		// The last two characters pick the id set and the rest picks the network, so "unityads_al"
		// gives idSet "al" and the provider "unityads_". The string must be at least two characters
		// long or Substring throws.
		string idSet = levelInterstitialData.Substring(levelInterstitialData.Length - 2);
		m_LevelInterstitialProvider = levelInterstitialData.Substring(0, levelInterstitialData.Length - 2);

		// When called after a rewarded video, only a Unity Ads level is prepared again; other
		// providers keep their current state.
		if (forceResetUnityAdsAfterRV && m_LevelInterstitialProvider != "unityads_")
			return;

		// A provider not listed here prepares nothing, and ShowAd then shows nothing either.
		switch (m_LevelInterstitialProvider)
		{
		case "admob_":

			string admobAppId = m_Admob_IOS_CallaNix_InterstitialId;
			// Here and in the two cases below, the suffix "al" selects the Others id and any other
			// suffix selects the CallaNix id; platforms other than iOS and Android keep the iOS
			// CallaNix default.
			switch(Application.platform)
			{
			case RuntimePlatform.IPhonePlayer:
				if (idSet == "al")
				{
					admobAppId = m_Admob_IOS_Others_InterstitialId;
				}
				else
				{
					admobAppId = m_Admob_IOS_CallaNix_InterstitialId;
				}
				break;
				
			case RuntimePlatform.Android:
				if (idSet == "al")
				{
					admobAppId = m_Admob_ANDROID_Others_InterstitialId;
				}
				else
				{
					admobAppId = m_Admob_ANDROID_CallaNix_InterstitialId;
				}
				break;
			}
			
			m_AdmobInterstitials = new InterstitialAd(admobAppId);
			PrepareAdmobInterstitial(admobAppId);	
			break;

		case "unityads_":
			string unityAdPlatformId = m_UnityAds_IOS_CallaNix_AppId;
			switch(Application.platform)
			{
			case RuntimePlatform.IPhonePlayer:
				if (idSet == "al")
				{
					unityAdPlatformId = m_UnityAds_IOS_Others_AppId;
				}
				else
				{
					unityAdPlatformId = m_UnityAds_IOS_CallaNix_AppId;
				}
				break;
				
			case RuntimePlatform.Android:
				if (idSet == "al")
				{
					unityAdPlatformId = m_UnityAds_ANDROID_Others_AppId;
				}
				else
				{
					unityAdPlatformId = m_UnityAds_ANDROID_CallaNix_AppId;
				}
				break;
			}
			
			PrepareUnityAdsInterstitial(unityAdPlatformId);
			break;

		case "vungle_":
			string vungleAppId = m_Vungle_IOS_CallaNix_AppId;
			switch(Application.platform)
			{
			case RuntimePlatform.IPhonePlayer:
				if (idSet == "al")
				{
					vungleAppId = m_Vungle_IOS_Others_AppId;
				}
				else
				{
					vungleAppId = m_Vungle_IOS_CallaNix_AppId;
				}
				break;
				
			case RuntimePlatform.Android:
				if (idSet == "al")
				{
					vungleAppId = m_Vungle_ANDROID_Others_AppId;
				}
				else
				{
					vungleAppId = m_Vungle_ANDROID_CallaNix_AppId;
				}
				break;
			}
			
			PrepareVungleInterstitial(vungleAppId);
			break;
		}
	}

	/// <summary>
	/// Builds a fresh interstitial and starts loading it. Unlike Init, it attaches no
	/// AdFailedToLoad handler, so a failed load shows up only as IsLoaded returning false in
	/// ShowAdmobInterstitial.
	/// </summary>
	private void PrepareAdmobInterstitial(string interstitialId)
	{
		Debug.Log("Admob Ads Initialize for id: " + interstitialId);
		
		m_AdmobInterstitials = new InterstitialAd(interstitialId);
		m_AdmobInterstitials.AdLoaded += HandleInterstitialLoaded;
		m_AdmobInterstitials.AdClosed += HandleInterstitialClosedOrFailed;

		AdRequest adRequest = new AdRequest.Builder()
			.Build();

		m_AdmobInterstitials.LoadAd(adRequest);
	}

	private void ShowAdmobInterstitial(AdsCallback callback)
	{
		if (m_AdmobInterstitials.IsLoaded())
		{
			Debug.Log("Admob Interstitial is ready to display");
			// A null callback keeps whatever callback was already pending.
			if (callback != null)
				m_CallBack = callback;
			
			Debug.Log("callback set");
			m_AdmobInterstitials.Show();
		}
		else
		{
			Debug.Log("Admob Interstitial is NOT ready to display, I Should consider force loading other ads provider..");
			
			if (callback != null)
				m_CallBack = callback;
			
			// With no ad loaded, the caller is told Finished at once through the close handler, so
			// play continues without an ad.
			HandleInterstitialClosedOrFailed(new object(), System.EventArgs.Empty);
		}
	}

	private void PrepareUnityAdsInterstitial(string appId)
	{
		Advertisement.Initialize(appId);
	}

	private void ShowUnityAdsInterstitial(AdsCallback callback)
	{
		// callback must not be null: when Unity Ads is not ready it is called directly with
		// Failed, and m_CallBack is left as it was.
		if (!Advertisement.IsReady())
		{
			Debug.Log("ShowAd: !Advertisement.IsReady");
			callback(ShowResult.Failed);
			return;
		}
		
		ShowOptions options = new ShowOptions();
		// The Unity Ads result arrives through ResultCallback, which forwards it to the stored
		// callback.
		options.resultCallback = ResultCallback;
		this.m_CallBack = callback;
		Advertisement.Show(defaultZoneID, options);
	}

	private void PrepareVungleInterstitial(string appId)
	{
		Vungle.init("com.prime31.Vungle", appId, "vungleTest"); 
		// Removing the handler before adding it keeps a single subscription however often Vungle
		// is prepared.
		Vungle.onAdFinishedEvent -= OnVungleFinishedEvent;
        Vungle.onAdFinishedEvent += OnVungleFinishedEvent;
	}

	private bool ShowVungleInterstitial(AdsCallback callback)
	{
		// As with Unity Ads, an unavailable ad reports Failed straight to the callback, which must
		// not be null.
		if (!Vungle.isAdvertAvailable())
		{
			Debug.Log("ShowAd: !Vungle.isAdvertAvailable()");
			callback(ShowResult.Failed);
			return false;
		}

		m_CallBack = callback;
		Vungle.playAd(false, string.Empty, 6);
		return true;
	}
	#endregion
    
	/// <summary>
	/// Shows an interstitial through the network last picked by PrepareInterstitialForLevel. That
	/// method must have run first, or no case matches and the callback is never called.
	/// </summary>
	public void ShowAd(AdsCallback callback)
	{
		Debug.Log("SHOW ADV PROVIDER: " + m_LevelInterstitialProvider);
		switch (m_LevelInterstitialProvider)
		{
		case "admob_":
			ShowAdmobInterstitial(callback);
			break;
			
		case "unityads_":
			ShowUnityAdsInterstitial(callback);
			break;
			
		case "vungle_":
			ShowVungleInterstitial(callback);
			break;
		}
	}

	private void ResultCallback(ShowResult result)
	{
		// One-shot: restores the volume muted by ShowRewardedAd, calls the callback and clears it,
		// so duplicate network events do nothing.
		if (m_CallBack != null)
		{
			AudioListener.volume = 1f;
			m_CallBack(result);
			m_CallBack = null;
		}
	}

	/// <summary>
	/// Used for AdColony rewards. It first prepares Unity Ads for the current level again (other
	/// providers are skipped), then calls and clears the pending callback without touching the
	/// audio volume.
	/// </summary>
	private void ResultCallbackRV(ShowResult result)
	{
		PrepareInterstitialForLevel(true);

		if (m_CallBack != null)
		{
			m_CallBack(result);
			m_CallBack = null;
		}
	}
}
