/*
 * Drives the menu scene with xUnit facts. Each test starts from an empty world with reset statics,
 * seeds saved values through StartMenu, then acts through screen taps, direct button clicks and a
 * held key. It advances frames with EngineHost.Step or Run and then checks Registry fields,
 * PlayerPrefs, animator flags, anchored positions and which objects are active. Level tests open
 * the map with PlayButton before ClickLevel picks a button by index. The two IBillingService
 * classes are put into GameBilling.Service to steer the purchase paths, and a swap made mid-test
 * is used by the next click.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// The menu scene's jobs (start, choose a character, world map, start a level, locked-level dialog,
/// menu dialogs, billing, music) through the game's code as the host joins it.
/// </summary>
public class MenuTests : PlayTests
{
	/// <summary>
	/// Resets before each test as well as after it (PlayTests.Dispose), so statics such as
	/// Settings.STORE_MODE, Main.m_Intro or GameBilling.Service start from their defaults whatever
	/// ran before.
	/// </summary>
	public MenuTests()
	{
		Play.Reset();
	}

	static void Tap(string path)
	{
		// The object's world position goes through the main camera to a screen point, so the tap
		// uses the host's screen input rather than a Button's onClick; two frames are stepped
		// before the caller checks.
		Vector3 screen = Camera.main.WorldToScreenPoint(Find(path).transform.position);
		EngineHost.Tap(new Vector2(screen.x, screen.y));
		EngineHost.Step();
		EngineHost.Step();
	}

	// The map's level buttons, in the order IntroMap made them (level 1 first).
	static List<GameObject> LevelButtons()
	{
		List<GameObject> buttons = new List<GameObject>();
		// Only children named "Level_Reference(Clone)" count, kept in transform child order; any
		// other child of Content is skipped.
		foreach (Transform child in Find("MapUI/Root/Map/Scroll View/Viewport/Content").transform)
			if (child.name == "Level_Reference(Clone)")
				buttons.Add(child.gameObject);
		return buttons;
	}

	static GameObject LevelButton(int id)
	{
		// Zero-based: LevelButton(0) is level 1 and LevelButton(1) is level 2; an index past the
		// last button throws.
		return LevelButtons()[id];
	}

	static void ClickLevel(int id)
	{
		// One frame after the click; a level's scene loads only after the fade, so tests follow
		// with Run(1.2f) before checking the loaded level.
		LevelButton(id).GetComponent<Button>().onClick.Invoke();
		EngineHost.Step();
	}

	static bool Active(string path)
	{
		return Find(path).activeInHierarchy;
	}

	static Animator CameraAnimator()
	{
		return Find("Main Camera").GetComponent<Animator>();
	}

	static AudioSource MenuAudio()
	{
		return Find("SoundsManager").GetComponent<AudioSource>();
	}

	/// <summary>
	/// Completes every purchase at once by calling onBought synchronously; both buy methods add to
	/// the same bought counter, and restores are counted apart.
	/// </summary>
	class PaidBilling : IBillingService
	{
		public int bought, restored;
		public bool IsBillingAvailable() { return true; }
		public string GetUnlockFullPrice() { return "$4.99"; }
		public void BuyFullVersion(Action onBought) { bought++; onBought(); }
		public void BuyRemoveAds(Action onBought) { bought++; onBought(); }
		public void RestorePurchases() { restored++; }
	}

	/// <summary>
	/// Reports billing as unavailable and sets asked on any purchase or restore call, so a test can
	/// check that the menu never got that far.
	/// </summary>
	class UnavailableBilling : IBillingService
	{
		public bool asked;
		public bool IsBillingAvailable() { return false; }
		public string GetUnlockFullPrice() { return ""; }
		public void BuyFullVersion(Action onBought) { asked = true; }
		public void BuyRemoveAds(Action onBought) { asked = true; }
		public void RestorePurchases() { asked = true; }
	}

	// ---- 1. Start ----

	[Fact]
	public void Start_ServesTheComponentsLoadsProgressAndPlaysTheIntro()
	{
		// The MIESTAS_2 keys load into index 1 of Registry.levelUnlocked and Registry.levelStars,
		// as the asserts below show.
		StartMenu(("CollectedCoins", 40), ("MIESTAS_2Unlocked", 2), ("MIESTAS_2Stars", 3));

		Assert.NotNull(Main.m_Instance.Get<AdsController>());
		Assert.NotNull(Main.m_Instance.Get<Analitics>());
		Assert.NotNull(Main.m_Instance.Get<BannerController>());
		Assert.NotNull(Main.m_Instance.Get<MonetizationData>());
		Assert.NotNull(Main.m_Instance.Get<QualitySettingsController>());
		Assert.Equal(40, Registry.collectedCoins);
		Assert.Equal(2, Registry.levelUnlocked[1]);
		Assert.Equal(3, Registry.levelStars[1]);

		// Main.m_Intro is true after Play.Reset, so the camera plays the intro and both menu
		// buttons stay hidden.
		Assert.True(CameraAnimator().GetBool("intro"));
		Assert.True(Active("Environment"));
		Assert.False(Active("MenuUI/SelectButton"));
		Assert.False(Active("MenuUI/PlayButton"));
	}

	[Fact]
	public void Start_AfterALevel_ShowsTheMapDirectly()
	{
		// With m_Intro false, as on a return from a level, the camera goes straight to the map
		// with no intro and the Environment is hidden.
		Main.m_Intro = false;
		StartMenu(("CollectedCoins", 15));

		Assert.False(CameraAnimator().GetBool("intro"));
		Assert.True(CameraAnimator().GetBool("InstantMap"));
		Assert.Equal(new Vector3(13.459f, 19.356f, -52.078f), Camera.main.transform.position);
		Assert.False(Active("Environment"));
		Assert.True(Active("MenuUI/SelectButton"));
		// The saved coin count is shown as text on the EnergyButton.
		Assert.Equal("15", Find("EnergyButton/Text").GetComponent<Text>().text);
	}

	// ---- 2. Choose a character ----

	[Fact]
	public void ChooseCharacter_TapSavesItPlaysTheIntroductionAndShowsTheTitle()
	{
		StartMenu();
		EngineHost.Run(8f);
		Assert.True(Active("Child0/HelpArrow"));

		// After the 8 s run the help arrow is up on Child0; the tap on Child2 should leave
		// Child2's arrow hidden.
		Tap("Child2");

		Assert.False(Active("Child2/HelpArrow"));
		Assert.Equal(2, Registry.active_player_id);
		// The choice goes both to Registry and to the active_player_id_memory pref.
		Assert.Equal(2, PlayerPrefs.GetInt("active_player_id_memory"));
		Assert.True(Active("Child2/Mark"));
		Assert.False(Active("Child0/Mark"));
		Assert.True(Active("MenuUI/PlayButton"));
		Assert.True(CameraAnimator().GetBool("FocusChild2"));
		Assert.True(Find("Child2").GetComponent<Animator>().GetBool("Wave"));
		Assert.True(Active("Pin/Pin2"));
		Assert.False(Active("Pin/Pin0"));
		Assert.True(Active("TitlesCanvas"));
		Assert.Equal("Hi! I am Kai.", Find("TitleText").GetComponent<Text>().text);

		// The title stays 0.1 s a character.
		EngineHost.Run(1.6f);
		Assert.False(Active("TitlesCanvas"));
	}

	[Fact]
	public void ChooseCharacter_TapsAreIgnoredForTwoSecondsAfterAChoice()
	{
		StartMenu();

		Tap("Child1");
		// This second tap comes inside the 2 s lock after the first choice, so player 1 stays
		// chosen.
		Tap("Child0");
		Assert.Equal(1, Registry.active_player_id);

		// 2.2 s passes the lock, so the next tap on Child0 is taken.
		EngineHost.Run(2.2f);
		Tap("Child0");
		Assert.Equal(0, Registry.active_player_id);
	}

	// ---- 3. World map ----

	[Fact]
	public void WorldMap_ShowsLockedUnlockedAndBoughtLevelsStarsAndThePin()
	{
		// Level 2 is unlocked but unpaid (1), level 3 locked (0), and level 1 needs no pref;
		// LastPlayer 1 should put the pin on level 2.
		StartMenu(("MIESTAS_2Unlocked", 1), ("SACHTAUnlocked", 0), ("MIESTASStars", 2), ("LastPlayer", 1));

		Click("MenuUI/PlayButton");
		Assert.True(CameraAnimator().GetBool("map-activated"));
		Assert.True(Active("MenuUI/SelectButton"));
		Assert.True(Active("MenuUI/EnergyButton"));
		Assert.True(Active("MenuUI/RemoveAdsButton"));
		Assert.False(Active("MenuUI/PlayButton"));

		// One button for each of the 29 levels, the same length as Registry's level arrays.
		Assert.Equal(29, LevelButtons().Count);
		GameObject bought = LevelButton(0), unlocked = LevelButton(1), locked = LevelButton(2);
		Assert.False(bought.transform.Find("Lock").gameObject.activeSelf);
		Assert.False(unlocked.transform.Find("Lock").gameObject.activeSelf);
		Assert.True(unlocked.transform.Find("Flag").gameObject.activeSelf);
		Assert.True(locked.transform.Find("Lock").gameObject.activeSelf);
		Assert.False(locked.transform.Find("Flag").gameObject.activeSelf);
		Assert.Equal("3", locked.transform.Find("Flag/Text").GetComponent<Text>().text);
		Assert.True(bought.transform.Find("Star1").gameObject.activeSelf);
		Assert.False(bought.transform.Find("Star2").gameObject.activeSelf);
		// Each button takes the anchored position of its marker object, here L2 for level 2.
		Assert.Equal(Find("L2").GetComponent<RectTransform>().anchoredPosition, unlocked.GetComponent<RectTransform>().anchoredPosition);

		// The pin stands at the last played level; the tutorial arrow points at the first locked one.
		Assert.Equal(unlocked.GetComponent<RectTransform>().anchoredPosition, Find("Pin").GetComponent<RectTransform>().anchoredPosition);
		Assert.True(Active("Content/Arrow"));

		// SelectButton leaves the map and goes back to choosing a character.
		Click("MenuUI/SelectButton");
		Assert.False(CameraAnimator().GetBool("map-activated"));
		Assert.True(Active("MenuUI/PlayButton"));
		Assert.False(Active("MenuUI/SelectButton"));
	}

	// ---- 4. Start a level ----

	[Fact]
	public void PlayLevel_BoughtLevelLoadsItsSceneAfterTheFade()
	{
		StartMenu(("CollectedCoins", 3));
		Click("MenuUI/PlayButton");

		ClickLevel(0);
		// Right after the click the menu is still loaded; the scene changes only when the fade
		// ends.
		Assert.Equal("menu_mishkas", Application.loadedLevelName);
		EngineHost.Run(1.2f);

		Assert.Equal("miestas04", Application.loadedLevelName);
		Assert.Equal(0, Registry.currentLevel);
		Assert.Equal(0, Registry.LastPlayedLevel);
		// Level 1 costs nothing, so the coin count is unchanged.
		Assert.Equal(3, Registry.collectedCoins);
	}

	[Fact]
	public void PlayLevel_UnpaidLevel_CoinsPayForItOrOpenTheLockedLevelDialog()
	{
		// Level 2 costs 5 coins, level 3 costs 200.
		StartMenu(("CollectedCoins", 12), ("MIESTAS_2Unlocked", 1), ("SACHTAUnlocked", 1));
		Click("MenuUI/PlayButton");

		// 12 coins are short of level 3's 200, so the dialog opens and neither the unlock state
		// nor the coins change.
		ClickLevel(2);
		Assert.True(Active("MenuUI/LockedLevel"));
		Assert.Equal("Level 3", Find("LockedLevel/LevelName").GetComponent<Text>().text);
		Assert.Equal("200", Find("LockedLevel/Energy/Text").GetComponent<Text>().text);
		Assert.Equal(1, Registry.levelUnlocked[2]);
		Assert.Equal(12, Registry.collectedCoins);
		Click("LockedLevel/Exit");
		// The dialog needs time after Exit before it is no longer active.
		EngineHost.Run(0.6f);
		Assert.False(Active("MenuUI/LockedLevel"));

		ClickLevel(1);
		// 12 − 5 = 7 coins; level 2 goes from 1 to 2 (paid), and both values are saved to prefs
		// before the scene loads.
		Assert.Equal(7, Registry.collectedCoins);
		Assert.Equal(2, Registry.levelUnlocked[1]);
		Assert.Equal(2, PlayerPrefs.GetInt("MIESTAS_2Unlocked"));
		Assert.Equal(7, PlayerPrefs.GetInt("CollectedCoins"));
		EngineHost.Run(1.2f);
		Assert.Equal("miestas04", Application.loadedLevelName);
		Assert.Equal(1, Registry.currentLevel);
	}

	[Fact]
	public void PlayLevel_LockedLevelDoesNothing_AndAForParentsDialogBlocksTheMap()
	{
		StartMenu(("CollectedCoins", 500));
		Click("MenuUI/PlayButton");

		// Level 5 has no unlocked pref, so even with 500 coins nothing loads and no dialog opens.
		ClickLevel(4);
		EngineHost.Run(1.2f);
		Assert.Equal("menu_mishkas", Application.loadedLevelName);
		Assert.False(Active("MenuUI/LockedLevel"));
		Assert.Equal(500, Registry.collectedCoins);

		// While the For Parents dialog is open, a level click and a character tap are both
		// ignored.
		Click("MenuUI/ForParentsButton");
		ClickLevel(0);
		Tap("Child1");
		EngineHost.Run(1.2f);
		Assert.Equal("menu_mishkas", Application.loadedLevelName);
		Assert.Equal(0, Registry.active_player_id);
	}

	[Fact]
	public void PlayLevel_AdvancedBilling_FromLevelId9ShowsTheUnlockFullDialogOnce()
	{
		// Store mode 2 swaps the remove-ads button for its modeB variant and enables the full-game
		// dialog.
		Settings.STORE_MODE = 2;
		// The key is built from the enum name of level id 8, so the test does not depend on how
		// that name is spelled.
		StartMenu(((Registry.Levels)8 + "Unlocked", 1), ("PELKEUnlocked", 1), ("OLAUnlocked", 1));
		Click("MenuUI/PlayButton");
		Assert.False(Active("MenuUI/RemoveAdsButton"));
		Assert.True(Active("MenuUI/RemoveAdsButton (modeB)"));

		ClickLevel(8);
		Assert.True(Active("MenuUI/LockedLevel"));
		Assert.False(Active("MenuUI/BuyFullGame (modeB)"));
		Click("LockedLevel/Exit");
		EngineHost.Run(0.6f);

		// Level id 9 opens the full-game dialog in place of the locked-level one.
		ClickLevel(9);
		Assert.True(Active("MenuUI/BuyFullGame (modeB)"));
		Assert.False(Active("MenuUI/LockedLevel"));
		Click("BuyFullGame (modeB)/Back (1)");

		// After that dialog has been shown once, a later locked level such as id 15 gets the usual
		// locked-level dialog.
		ClickLevel(15);
		Assert.True(Active("MenuUI/LockedLevel"));
		Assert.Equal("Level 16", Find("LockedLevel/LevelName").GetComponent<Text>().text);
	}

	[Fact]
	public void PlayLevel_PreparesTheInterstitialUnlessAdsAreRemoved()
	{
		foreach (bool removed in new[] { false, true })
		{
			// Each pass resets and starts the menu again, so the second case does not inherit the
			// first one's prepared ad.
			Play.Reset();
			StartMenu(("AdsRemoved", removed ? 1 : 0));
			Click("MenuUI/PlayButton");
			ClickLevel(0);
			EngineHost.Run(1.2f);
			Assert.Equal("miestas04", Application.loadedLevelName);

			bool shown = false;
			// The callback runs only if an interstitial was prepared when the level started; with
			// AdsRemoved set, none is, so shown stays false.
			Main.m_Instance.Get<AdsController>().ShowAd(result => shown = true);
			EngineHost.Run(0.2f);
			Assert.Equal(!removed, shown);
		}
	}

	// ---- 5. Locked-level dialog ----

	[Fact]
	public void LockedLevelDialog_RewardedVideoBuysTheFirstUnpaidLevelAndPlaysIt()
	{
		// 3 coins cannot pay level 2's 5.
		StartMenu(("CollectedCoins", 3), ("MIESTAS_2Unlocked", 1), ("SACHTAUnlocked", 1));
		Click("MenuUI/PlayButton");
		ClickLevel(2);

		// The rewarded video pays for the first unpaid level, level 2, not the clicked level 3,
		// and the 3 coins drop to 0.
		Click("LockedLevel/UnlockButton");
		EngineHost.Step();

		Assert.Equal(2, Registry.levelUnlocked[1]);
		Assert.Equal(1, Registry.levelUnlocked[2]);
		Assert.Equal(0, Registry.collectedCoins);
		Assert.Equal(2, PlayerPrefs.GetInt("MIESTAS_2Unlocked"));
		Assert.False(LevelButton(1).transform.Find("Lock").gameObject.activeSelf);
		Assert.Equal("0", Find("EnergyButton/Text").GetComponent<Text>().text);
		// Listener volume is expected back at 1 once the reward has been handled.
		Assert.Equal(1f, AudioListener.volume);
		EngineHost.Run(1.2f);
		Assert.Equal("miestas04", Application.loadedLevelName);
		Assert.Equal(1, Registry.currentLevel);
	}

	[Fact]
	public void LockedLevelDialog_PlayRandomStartsABoughtLevel()
	{
		StartMenu(("SACHTAUnlocked", 1));
		Click("MenuUI/PlayButton");
		ClickLevel(2);

		// With level 3 unpaid, the random pick falls on level 1, the bought one.
		Click("LockedLevel/PlayRandomButton");
		EngineHost.Run(1.2f);

		Assert.Equal("miestas04", Application.loadedLevelName);
		Assert.Equal(0, Registry.currentLevel);

		// Its finish panel's Continue shows the interstitial prepared for it, then the map.
		List<string> log = new List<string>();
		// The handler is added before the finish so that the interstitial's log line is caught.
		Application.logMessageReceived += (message, stack, type) => log.Add(message);
		// The player enters the finish trigger as physics would report it; 3 s lets the finish
		// panel appear.
		EngineHost.Trigger(Registry.player, Find("flag-l1/finish"), true);
		EngineHost.Run(3f);
		Click("GUICamera/Canvas/Finish/Continue");
		EngineHost.Run(1.5f);
		Assert.Contains(log, line => line.StartsWith("Ad stand-in shown: "));
		Assert.Equal("menu_mishkas", Application.loadedLevelName);
		Assert.NotEmpty(LevelButtons());
	}

	// ---- 6. Menu dialogs ----

	[Fact]
	public void ForParentsDialog_OpensAndCloses()
	{
		StartMenu();

		Click("MenuUI/ForParentsButton");
		EngineHost.Run(1f);
		Assert.True(Active("MenuUI/ForParents"));
		// An open dialog sits at anchored position zero.
		Assert.Equal(Vector2.zero, Find("MenuUI/ForParents").GetComponent<RectTransform>().anchoredPosition);
		Assert.True(Find("Intro").GetComponent<IntroForParents>().m_DialogOpened);

		Click("ForParents/Exit");
		EngineHost.Run(1f);
		Assert.False(Active("MenuUI/ForParents"));
		Assert.False(Find("Intro").GetComponent<IntroForParents>().m_DialogOpened);
	}

	[Fact]
	public void RateDialog_ShowsAfterEveryFifthLevel_AndRatingDisablesIt()
	{
		// nextLevelNr 5 with m_Intro false sets up a return to the menu after the fifth level; the
		// saved player 1 picks Character1 in the dialog.
		Settings.nextLevelNr = 5;
		Main.m_Intro = false;
		StartMenu(("active_player_id_memory", 1));
		EngineHost.Run(1f);

		Assert.True(Active("MenuUI/Rate game"));
		Assert.Equal(Vector2.zero, Find("MenuUI/Rate game").GetComponent<RectTransform>().anchoredPosition);
		Assert.True(Active("Characters (1)/Character1"));
		Assert.False(Active("Characters (1)/Character0"));
		// While the dialog is open, FADER blocks raycasts to the menu behind it.
		Assert.True(Find("FADER").GetComponent<CanvasGroup>().blocksRaycasts);

		Click("Rate game/PlayRandomButton (1)");
		EngineHost.Run(1f);
		// Rating moves the dialog back to its closed position, unblocks FADER and saves
		// RateDisabled, which keeps it hidden on the next menu load.
		Assert.Equal(new Vector2(0f, 1536f), Find("MenuUI/Rate game").GetComponent<RectTransform>().anchoredPosition);
		Assert.False(Find("FADER").GetComponent<CanvasGroup>().blocksRaycasts);
		Assert.Equal(1, PlayerPrefs.GetInt("RateDisabled"));

		// Once rated (or on a platform without a store), it no longer shows.
		Application.LoadLevel("menu");
		EngineHost.Run(1f);
		Assert.False(Active("MenuUI/Rate game"));
	}

	[Fact]
	public void QuitDialog_NoClosesIt_YesQuits()
	{
		StartMenu();
		List<string> log = new List<string>();
		Application.logMessageReceived += (message, stack, type) => log.Add(message);
		// Escape held for a second opens the quit dialog.
		EngineHost.SetKey(KeyCode.Escape, true);
		EngineHost.Run(1f);
		Assert.Equal(Vector2.zero, Find("MenuUI/Quit Game").GetComponent<RectTransform>().anchoredPosition);

		// "ClaimButton (1)" closes the dialog; "ClaimButton" below quits, which is seen as an
		// "Application.Quit" log message.
		Click("Quit Game/ClaimButton (1)");
		EngineHost.Run(1f);
		Assert.Equal(new Vector2(0f, 1536f), Find("MenuUI/Quit Game").GetComponent<RectTransform>().anchoredPosition);

		Click("Quit Game/ClaimButton");
		Assert.Contains("Application.Quit", log);
	}

	// ---- 7. Buy full version / remove ads / restore (its button is kept hidden) ----

	[Fact]
	public void RemoveAds_UnpaidBillingUnlocksNothing_PaidRemovesTheAds()
	{
		StartMenu();
		Click("MenuUI/PlayButton");

		// With Play.Reset's UnpaidBillingService neither button changes anything.
		Click("MenuUI/RemoveAdsButton");
		Click("MenuUI/RestoreButton");
		Assert.False(Registry.RemovedAds);
		Assert.True(Active("MenuUI/RemoveAdsButton"));
		Assert.False(Active("MenuUI/RestoreButton"));

		PaidBilling paid = new PaidBilling();
		GameBilling.Service = paid;
		// Click invokes onClick directly, so the hidden RestoreButton can still be pressed.
		Click("MenuUI/RestoreButton");
		Assert.Equal(1, paid.restored);
		Click("MenuUI/RemoveAdsButton");
		Assert.Equal(1, paid.bought);
		// PaidBilling calls onBought at once, so ads are removed, saved to prefs and the button
		// hidden within the same click.
		Assert.True(Registry.RemovedAds);
		Assert.Equal(1, PlayerPrefs.GetInt("RemovedAds"));
		Assert.False(Active("MenuUI/RemoveAdsButton"));
	}

	[Fact]
	public void UnlockFull_ShowsThePrice_UnpaidKeepsTheDialog_PaidClosesItAndRemovesAds()
	{
		Settings.STORE_MODE = 2;
		StartMenu();

		Click("MenuUI/RemoveAdsButton (modeB)");
		Assert.True(Active("MenuUI/BuyFullGame (modeB)"));
		// The price label comes from the dialog, not from the billing service, which here is
		// unpaid.
		Assert.Equal("Now just $2.99", Find("GraphicsElements/LabelPrice").GetComponent<Text>().text);
		EngineHost.Run(1.1f);
		Assert.True(Find("MenuUI/BuyFullGame (modeB)").GetComponent<AudioSource>().isPlaying);
		Assert.True(Find("Player0 (1)").GetComponent<Animator>().GetBool("Spin"));

		// An unpaid purchase leaves the dialog open with its music still playing.
		Click("BuyFullGame (modeB)/PlayRandomButton (2)");
		Assert.False(Registry.RemovedAds);
		Assert.True(Find("MenuUI/BuyFullGame (modeB)").GetComponent<AudioSource>().isPlaying);

		GameBilling.Service = new PaidBilling();
		Click("BuyFullGame (modeB)/PlayRandomButton (2)");
		// A paid purchase removes ads, stops the dialog's music and moves it back to its closed
		// position.
		EngineHost.Run(1f);
		Assert.True(Registry.RemovedAds);
		Assert.False(Active("MenuUI/RemoveAdsButton (modeB)"));
		Assert.False(Find("MenuUI/BuyFullGame (modeB)").GetComponent<AudioSource>().isPlaying);
		Assert.Equal(new Vector2(0f, 1536f), Find("MenuUI/BuyFullGame (modeB)").GetComponent<RectTransform>().anchoredPosition);
	}

	[Fact]
	public void Billing_Unavailable_ShowsTheNoInternetDialog()
	{
		UnavailableBilling unavailable = new UnavailableBilling();
		// Set before the menu starts so the menu uses it from the first click.
		GameBilling.Service = unavailable;
		StartMenu();
		Click("MenuUI/PlayButton");

		Click("MenuUI/RemoveAdsButton");
		EngineHost.Run(1f);
		// Availability is checked before any purchase call, so asked stays false and the
		// no-internet dialog opens.
		Assert.False(unavailable.asked);
		Assert.True(Active("MenuUI/Internet connection"));
		Assert.Equal(Vector2.zero, Find("MenuUI/Internet connection").GetComponent<RectTransform>().anchoredPosition);

		Click("Internet connection/ClaimButton (1)");
		EngineHost.Run(1f);
		Assert.Equal(new Vector2(0f, 1536f), Find("MenuUI/Internet connection").GetComponent<RectTransform>().anchoredPosition);
	}

	// ---- 8. Menu music and clicks ----

	[Fact]
	public void Music_PlaysInTheMenu_StopsForALevel_AndPlaysAgainBackInTheMenu()
	{
		StartMenu();
		AudioSource audio = MenuAudio();
		Assert.True(audio.isPlaying);
		Assert.True(audio.loop);
		Assert.Equal("menu_music", audio.clip.name);

		Click("MenuUI/PlayButton");
		ClickLevel(0);
		EngineHost.Run(1.2f);
		Assert.Equal("miestas04", Application.loadedLevelName);
		// The menu music stops while a level is loaded.
		Assert.False(audio.isPlaying);

		Main.m_Intro = false;
		Application.LoadLevel("menu");
		EngineHost.Step();
		EngineHost.Step();
		// The same AudioSource survives the scene loads and starts playing again back in the menu.
		Assert.Same(audio, SoundsManager.Instance.GetComponent<AudioSource>());
		Assert.True(audio.isPlaying);
	}

	[Fact]
	public void Clicks_PlayTheClickSound()
	{
		StartMenu();
		AudioSource audio = MenuAudio();
		// The music is stopped first so that isPlaying shows only the click sound on this source.
		audio.Stop();
		Assert.False(audio.isPlaying);

		Click("MenuUI/PlayButton");
		Assert.True(audio.isPlaying);
		EngineHost.Run(0.5f);
		// The click sound is over within 0.5 s.
		Assert.False(audio.isPlaying);
	}
}
