/*
 * Owns a top AdMob smart banner and resizes camera viewports so the game leaves room for it. Init
 * creates, loads and immediately hides the banner. EnableBanner shows or hides it, and the load
 * event sets a flag and fires a one-shot delegate given through SetOnBannerLoadedDelegate.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class BannerController : GameComponent
{
	private BannerView m_Banner;
	public Action m_OnBannerLoaded;
	private bool m_BannerEnabled = false;
	private bool m_BannerLoaded = false;

	public BannerController()
		:base()
	{
	}

	public override void Init()
	{
		this.m_Banner = new BannerView(this.GetBannerID(), AdSize.SmartBanner, AdPosition.Top);
		this.m_Banner.AdLoaded += this.HandleBannerLoaded;

		var request = new AdRequest.Builder().Build();
		this.m_Banner.LoadAd(request);
		this.m_Banner.Hide();
	}

	public void SetOnBannerLoadedDelegate(Action del)
	{
		this.m_OnBannerLoaded = del;
	}

	public void EnableBanner(bool value)
	{
		this.m_BannerEnabled = value;
		if (value == true)
		{
			this.m_Banner.Show();
		}
		else
		{
			this.m_Banner.Hide();
		}
	}

	public void ShrinkCameras(Camera[] cameras, bool value)
	{
		float screenHeight = Screen.height;
		float newHeight = screenHeight - this.GetBannerHeight();
		// Each camera keeps its x and width, and its height becomes the share of the screen below
		// the banner; Rect y 0 is the bottom, so the top strip stays free. Restoring sets the full
		// 0,0,1,1 rect and drops any custom x and width.
		float ratio = newHeight / screenHeight;
		for (int i = 0; i < cameras.Length; ++i)
		{
			if (value)
			{
				cameras[i].rect = new Rect(cameras[i].rect.x, 0f, cameras[i].rect.width, ratio);
			}
			else
			{
				cameras[i].rect = new Rect(0f, 0f, 1f, 1f);
			}
		}
	}

	public void HandleBannerLoaded(object sender, EventArgs args)
	{
		m_BannerLoaded = true;
		if (this.m_OnBannerLoaded != null)
		{
			this.m_OnBannerLoaded();
			// Cleared after one call, so the delegate runs for the first load only.
			this.m_OnBannerLoaded = null;
		}
	}

	public bool IsBannerEnabled() { return m_BannerEnabled; }

	public bool IsBannerLoaded() { return m_BannerLoaded; }

	private float GetBannerHeight()
	{
		// Picks a height of 32, 50 or 90 dp from the screen height in dp and converts it to
		// pixels. For example, 1920 px at 480 dpi is 640 dp, which gives 50 dp, or 150 px, and a
		// camera ratio of 1770/1920 = 0.921875.
		float height = 32f;
		float size = Screen.height / Screen.dpi * 160f;
		if (size <= 400)
		{
			height = 32f;
		}
		else if ( (size > 400) && (size <= 720) ) 
		{
			height = 50f;
		}
		else if (size > 720f)
		{
			height = 90f;
		}
		return height * Screen.dpi / 160f;
	}

	private string GetBannerID()
	{
		return AdsController.m_BannerIdGoogle;
	}

}
