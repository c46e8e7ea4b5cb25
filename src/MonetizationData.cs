using System;
using UnityEngine;

/// <summary>
/// The game's prices, rewards and ad settings: level prices and star rewards from Settings, the
/// wardrobe's prices (free items are given in item order), and the interstitial network of each level in the form
/// AdsController reads ("admob_al": network, then a two-letter id set).
/// </summary>
public class MonetizationData : GameComponent
{
	private string[] m_InterstitialNetworks = { "admob_", "unityads_", "vungle_" };
	private int[] m_ItemPrices = { 100, 100, 150, 150, 200, 200, 250, 250 };
	private bool m_NewDay;

	public MonetizationData() : base()
	{
	}

	/// <summary>
	/// A day counts as new when the game was last started on an earlier date.
	/// </summary>
	public override void Init()
	{
		string today = DateTime.Now.ToString("yyyy-MM-dd");
		m_NewDay = PlayerPrefs.GetString("LastStartDay", "") != today;
		PlayerPrefs.SetString("LastStartDay", today);
	}

	public string GetLevelInterstitialData(int level)
	{
		return m_InterstitialNetworks[level % m_InterstitialNetworks.Length] + "al";
	}

	public bool CanShowAd(int level)
	{
		return Settings.showAdsBetweenLevels && !Registry.RemovedAds;
	}

	public int GetRewardForStar(int level)
	{
		return Settings.LEVEL_STAR_COINS;
	}

	public int GetLevelPrice(int level)
	{
		return Settings.unlockCount[level];
	}

	public bool IsDataReady()
	{
		return Settings.remoteGameLevelDataLoaded;
	}

	/// <summary>
	/// Store mode 2 sells the full version (all levels, no ads) instead of ad removal alone.
	/// </summary>
	public bool IsBillingModeAdvanced()
	{
		return Settings.STORE_MODE == 2;
	}

	public bool IsNewDay()
	{
		return m_NewDay;
	}

	public int GetItemPrice(int item)
	{
		return m_ItemPrices[item];
	}

	public int GetFreeItemIndex(int order)
	{
		return order;
	}
}
