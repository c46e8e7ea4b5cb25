using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Ads and analytics (job 23) through the game's components as Main serves them after the menu
/// loads, over the ad and analytics stand-ins (an ad reports its view on the next frame).
/// </summary>
public class AdsTests : PlayTests
{
	readonly List<string> m_Log = new List<string>();
	readonly List<ShowResult> m_Results = new List<ShowResult>();

	public AdsTests()
	{
		Play.Reset();
	}

	void StartMenu()
	{
		Play.StartMenu();
		Application.logMessageReceived += (condition, stack, type) => m_Log.Add(condition);
	}

	void Result(ShowResult result)
	{
		m_Results.Add(result);
	}

	[Theory]
	[InlineData(0, "Ad stand-in shown: AdMob interstitial YOUR_ADMOB_IOS_PRIMARY_INTERSTITIAL_ID")]
	[InlineData(1, "Ad stand-in shown: Unity Ads defaultZone")]
	[InlineData(2, "Ad stand-in shown: Vungle video")]
	public void Interstitial_TheLevelsDataPicksTheNetworkAndTheViewIsReportedOnce(int level, string shown)
	{
		StartMenu();
		AdsController ads = Main.m_Instance.Get<AdsController>();
		Registry.currentLevel = level;

		ads.PrepareInterstitialForLevel(false);
		ads.ShowAd(Result);
		Assert.Empty(m_Results);
		EngineHost.Step();
		EngineHost.Step();

		Assert.Contains(shown, m_Log);
		Assert.Equal(new[] { ShowResult.Finished }, m_Results);
	}

	[Fact]
	public void Interstitial_AfterARewardedVideoOnlyUnityAdsIsPreparedAgain()
	{
		StartMenu();
		AdsController ads = Main.m_Instance.Get<AdsController>();
		ads.PrepareInterstitialForLevel(false);
		ads.ShowAd(Result);
		EngineHost.Step();

		// The AdMob ad was used up and is not loaded again: the next show answers at once, no ad.
		ads.PrepareInterstitialForLevel(true);
		ads.ShowAd(Result);
		Assert.Equal(new[] { ShowResult.Finished, ShowResult.Finished }, m_Results);
		Assert.Single(m_Log.FindAll(l => l.StartsWith("Ad stand-in shown: AdMob")));

		ads.PrepareInterstitialForLevel(false);
		ads.ShowAd(Result);
		EngineHost.Step();
		Assert.Equal(2, m_Log.FindAll(l => l.StartsWith("Ad stand-in shown: AdMob")).Count);
	}

	[Fact]
	public void RewardedVideo_MutesTheGameUntilTheViewEndsAndAnswersOnce()
	{
		StartMenu();
		AdsController ads = Main.m_Instance.Get<AdsController>();

		Assert.True(ads.ShowRewardedAd(Result));
		Assert.Equal(0f, AudioListener.volume);
		EngineHost.Step();
		EngineHost.Step();

		Assert.Contains("Ad stand-in shown: Chartboost rewarded video at Default", m_Log);
		// The completed view (reward 1) answers; its dismissal and close come after and are dropped.
		Assert.Equal(new[] { ShowResult.Finished }, m_Results);
		Assert.Equal(1f, AudioListener.volume);
	}

	[Fact]
	public void Banner_LoadsHiddenShowsOnAskAndLeavesTheTopStripFree()
	{
		StartMenu();
		BannerController banner = Main.m_Instance.Get<BannerController>();
		Assert.True(banner.IsBannerLoaded());
		Assert.False(banner.IsBannerEnabled());

		banner.EnableBanner(true);
		Assert.Contains("Ad stand-in shown: AdMob banner YOUR_ADMOB_ANDROID_BANNER_ID at Top", m_Log);

		// 720 px at 96 dpi is 1200 dp: a 90 dp (54 px) banner leaves 666 / 720 of the height.
		Camera camera = Camera.main;
		camera.rect = new Rect(0.1f, 0f, 0.8f, 1f);
		banner.ShrinkCameras(new[] { camera }, true);
		Assert.Equal(0.1f, camera.rect.x, 4);
		Assert.Equal(0.8f, camera.rect.width, 4);
		Assert.Equal(0.925f, camera.rect.height, 4);
		banner.ShrinkCameras(new[] { camera }, false);
		Assert.Equal(new Rect(0f, 0f, 1f, 1f), camera.rect);
	}

	[Fact]
	public void Analytics_LevelStartFinishAndExitEventsCarryTheCounts()
	{
		StartMenu();
		Analitics analytics = Main.m_Instance.Get<Analitics>();

		Commands.Execute("click MapUI/Root/Map/Scroll View/Viewport/Content/Level_Reference(Clone)", System.IO.TextWriter.Null);
		Assert.Contains(m_Log, l => l.StartsWith("Analytics stand-in event: IntroScene (Time spent = ") && l.EndsWith("Selected character = 0)"));

		analytics.Exit();
		Assert.Contains(m_Log, l => l.EndsWith("Time from last enemie hit = -1)"));

		// Two enemy hits and a coin chest are reported with the finish, until Init starts over.
		analytics.AddEnemieHitCount();
		analytics.SaveEnemyhitTime();
		float hit = Time.time;
		analytics.AddEnemieHitCount();
		analytics.SetOpenedChest();
		analytics.SetChestType("Coins");
		analytics.FinishTrigger(40f, 2, 7);
		Assert.Contains("Analytics stand-in event: FinishTrigger (Time spent = 40, Stars collected = 2, Coins collected = 7, Chest opened = True, Chest type = Coins, Enemy hit count = 2)", m_Log);
		EngineHost.Run(1f);
		EngineHost.Quit();
		Assert.Contains(m_Log, l => l.StartsWith("Analytics stand-in event: AppClosed (Scene name = ") && l.EndsWith("Time from last enemie hit = " + (Time.time - hit) + ")"));

		analytics.Init();
		analytics.FinishTrigger(40f, 2, 7);
		Assert.EndsWith("Chest opened = False, Chest type = None, Enemy hit count = 0)", m_Log[m_Log.Count - 1]);

		// The intro event goes only with the first start's intro.
		Main.m_Intro = false;
		int count = m_Log.Count;
		analytics.LevelLoadTrigger();
		Assert.DoesNotContain(m_Log.GetRange(count, m_Log.Count - count), l => l.Contains("IntroScene"));
	}
}
