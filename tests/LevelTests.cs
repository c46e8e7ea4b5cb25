/*
 * Plays the shared level flow on miestas04 end to end: a level is started from the menu, HUD
 * buttons are pressed or clicked, coin and finish triggers are delivered through EngineHost, and
 * time is advanced with Run to reach timed states such as fades, time-outs and scene loads.
 * Assertions read back the same state a player or the save system would see: HUD label text,
 * Registry statics, PlayerPrefs keys, Time.timeScale and the loaded scene name. Label and
 * TakeCoins are the two shared helpers; TakeCoins always ends with a step so the score panel has
 * updated before the caller reads it. The saving case writes prefs to a temporary file and reads
 * them back after a full reset.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// The level jobs that every level scene shares (set-up, control, coins, pause, finish, saving),
/// played on miestas04 (levels 1 and 2) as a player would: from the menu, Registry.currentLevel set
/// and the level's scene loaded.
/// </summary>
public class LevelTests : PlayTests
{
	/// <summary>
	/// Returns the text of the UI Text at the given scene path.
	/// </summary>
	static string Label(string path)
	{
		return Find(path).GetComponent<Text>().text;
	}

	/// <summary>
	/// Picks up the first count coins of the group, then steps once so the HUD reflects them; a
	/// count of 0 only steps, and a count above the group's size takes just the coins there are.
	/// </summary>
	static void TakeCoins(string group, int count)
	{
		foreach (GameObject coin in Coins(group).Take(count))
			EngineHost.Trigger(Registry.player, coin, true);
		EngineHost.Step();
	}

	// ---- 9. Level set-up ----

	[Fact]
	public void Level1_ShowsItsOwnGroups_PlacesThePlayer_SpawnsCoinsAndFadesIn()
	{
		// Level 1 shows only its own groups, uses Player0, and starts with the fader mostly
		// opaque; it is clear after 1.1 s.
		StartLevel(Registry.Levels.MIESTAS, interstitial: true);

		Assert.True(Find("Coins-l0").activeSelf);
		Assert.False(Find("Coins-l1").activeSelf);
		Assert.False(Find("Enemies-l1").activeSelf);
		Assert.True(Find("flag-l0").activeSelf);
		Assert.Same(Find("Player0"), Registry.player);
		Assert.Equal(new Vector3(0f, 0.1f, 0f), Registry.player.transform.position);
		Assert.False(Find("Player1").activeSelf);

		GameObject[] coins = Coins("Coins-l0");
		Assert.Equal(5, coins.Length);
		Assert.Equal(5, Registry.totalScore);
		// The coin markers are replaced by spawned coins: 5 coins, so the total score is 5, and
		// the first marker named coin0 is gone.
		Assert.Null(Find("Coins-l0/coin0"));
		Assert.All(coins, c => Assert.Equal(Coin.axisEnum.X, c.GetComponent<Coin>().activeAxis));
		Assert.All(coins, c => Assert.Equal(180f, c.transform.eulerAngles.y, 3));
		Assert.Equal(new Vector3(4f, 1f, 0f), coins[0].transform.position);

		Image fader = Find("GUICamera/Canvas/FADER").GetComponent<Image>();
		// The fader begins above half opacity and reaches zero alpha after 1.1 s, with its text
		// hidden.
		Assert.True(fader.color.a > 0.5f);
		EngineHost.Run(1.1f);
		Assert.Equal(0f, fader.color.a);
		Assert.False(Find("GUICamera/Canvas/FADER/Text").activeSelf);
	}

	[Fact]
	public void Level2_HidesLevel1_StartsAtItsMarkerAndSpawnsCoinsAlongZ()
	{
		StartLevel(Registry.Levels.MIESTAS_2, interstitial: true);

		// Every object belonging only to level 1 is hidden in level 2, and the jump trigger's
		// repeat count is 0.
		foreach (string hidden in new[] { "Coins-l0", "Chest-l1", "flag-l0", "attention-restaurant-jump", "attention-dor-switch", "arrow", "sara-run", "intro" })
			Assert.False(Find(hidden).activeSelf, hidden);
		Assert.True(Find("Enemies-l1").activeSelf);
		Assert.Equal(0, Find("trigger (jump)").GetComponent<TriggerCommands>().repeatCount);

		// Turned round at the marker (40, 0.1, 0) and stepped 1.5 along the new forward (-x).
		CustomCharacterController controller = Registry.player.GetComponent<CustomCharacterController>();
		// Worked example: the marker is at x 40 and forward becomes -x, so 40 - 1.5 gives the
		// expected x of 38.5.
		Assert.Equal(-1f, controller.m_ForwardDirecion.x, 3);
		Assert.Equal(38.5f, Registry.player.transform.position.x, 3);

		GameObject[] coins = Coins("Coins-l1");
		Assert.Equal(4, Registry.totalScore);
		Assert.All(coins, c => Assert.Equal(Coin.axisEnum.Z, c.GetComponent<Coin>().activeAxis));
		Assert.All(coins, c => Assert.False(c.GetComponent<Coin>().positiveDirection));
		Assert.All(coins, c => Assert.Equal(90f, c.transform.eulerAngles.y, 3));
	}

	[Fact]
	public void Level1Intro_HidesTheHudUntilSkipped()
	{
		StartLevel(Registry.Levels.MIESTAS, interstitial: true);
		Assert.True(Find("intro").activeSelf);
		EngineHost.Run(1.2f);
		Assert.False(Find(Hud + "Jump Button").activeSelf);
		Assert.True(Find(Hud + "Skip Button").activeSelf);

		Click(Hud + "Skip Button");
		EngineHost.Run(1.5f);

		Assert.Null(Find("intro"));
		Assert.True(Find(Hud + "Jump Button").activeSelf);
		Assert.True(Find(Hud + "Time Panel").activeSelf);
		Assert.False(Find(Hud + "Skip Button").activeSelf);
		Assert.True(Find("sara-run").activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("CutSceneInLevel0"));
	}

	// ---- 10. Player control ----

	[Fact]
	public void HudButtons_MoveThePlayerAlongThePath()
	{
		StartLevel(Registry.Levels.MIESTAS_2, interstitial: true);
		CustomCharacterController controller = Registry.player.GetComponent<CustomCharacterController>();
		float start = Registry.player.transform.position.x;

		// Level 2's path runs towards -x, so Right (input 1) goes that way.
		Down(Hud + "Right Button");
		// The Right button sets input to 1 while held and back to 0 on release; on this level that
		// moves the player more than 2 units towards -x in 1 s.
		Assert.Equal(1f, controller.m_Input);
		EngineHost.Run(1f);
		Up(Hud + "Right Button");
		Assert.Equal(0f, controller.m_Input);
		float afterRight = Registry.player.transform.position.x;
		Assert.True(afterRight < start - 2f);

		Down(Hud + "Left Button");
		EngineHost.Run(1f);
		Up(Hud + "Left Button");
		// Left then moves back towards +x, and the last input remembered is -1.
		Assert.True(Registry.player.transform.position.x > afterRight + 1f);
		Assert.Equal(-1f, controller.GetLastInput());
	}

	[Fact]
	public void JumpButton_JumpsOnlyFromTheGround()
	{
		StartLevel(Registry.Levels.MIESTAS_2, interstitial: true);
		Rigidbody body = Registry.player.GetComponent<Rigidbody>();

		Vector3 ground = Registry.player.transform.position;
		// Lifted 5 units off the ground, a jump press leaves vertical speed at 0; back on the
		// ground the same press sets it to 13.
		Registry.player.transform.position = ground + Vector3.up * 5f;
		EngineHost.Step();
		Down(Hud + "Jump Button");
		Up(Hud + "Jump Button");
		Assert.Equal(0f, body.velocity.y);

		Registry.player.transform.position = ground;
		EngineHost.Step();
		Down(Hud + "Jump Button");
		Assert.Equal(13f, body.velocity.y, 3);
		Up(Hud + "Jump Button");
	}

	[Fact]
	public void UseButton_ActsAtAUseTrigger()
	{
		StartLevel(Registry.Levels.MIESTAS_2, interstitial: true);
		EngineHost.Trigger(Registry.player, Find("trigger (open_gates)"), true);
		EngineHost.Step();
		Assert.True(Find(Hud + "Use Button").activeSelf);
		// Inside the open-gates trigger the Use button replaces the Fire button; using it hides
		// the gates and clears the waiting action.
		Assert.False(Find(Hud + "Fire Button").activeSelf);
		Assert.True(Find("gates").activeSelf);

		Down(Hud + "Use Button");
		Up(Hud + "Use Button");
		EngineHost.Step();

		Assert.False(Find("gates").activeSelf);
		Assert.False(Registry.player.GetComponent<CustomCharacterController>().m_ActionWaiting);
	}

	[Fact]
	public void FireButton_ThrowsAnOrangeForwardAtItsRate()
	{
		StartLevel(Registry.Levels.MIESTAS_2, interstitial: true);
		Projectile hand = Registry.player.transform.Find("Projectile").GetComponent<Projectile>();

		Down(Hud + "Fire Button");
		Up(Hud + "Fire Button");
		GameObject orange = Find("Orange(Clone)");
		Assert.NotNull(orange);
		Vector3 velocity = orange.GetComponent<Rigidbody>().velocity;
		// The orange leaves at -10 on x, the level's forward, and 2.5 upward.
		Assert.Equal(-10f, velocity.x, 3);
		Assert.Equal(2.5f, velocity.y, 3);

		// A second press straight away is refused, so the count stays 1; after 0.6 s a press is
		// accepted and the count is 2.
		Down(Hud + "Fire Button");
		Assert.Equal(1, hand.count);
		EngineHost.Run(0.6f);
		Down(Hud + "Fire Button");
		Assert.Equal(2, hand.count);

		// Within 5.5 s both oranges are gone and the count of thrown oranges is back to 0.
		EngineHost.Run(5.5f);
		Assert.Null(Find("Orange(Clone)"));
		Assert.Equal(0, hand.count);
	}

	[Fact]
	public void Hud_ShowsScoreAndTimeLeft_AndTimeOutClearsTheBonus()
	{
		StartLevel(Registry.Levels.MIESTAS_2, interstitial: true);
		EngineHost.Step();
		Assert.Equal("0/4", Label(Hud + "Score Panel/Text"));
		// The time panel starts at 00:49 and reads 00:39 after 10.5 s, still with the time bonus.
		Assert.Equal("00:49", Label(Hud + "Time Panel/Text"));

		EngineHost.Run(10.5f);
		Assert.Equal("00:39", Label(Hud + "Time Panel/Text"));
		Assert.True(Registry.timeBonus);

		// After 50.5 s in all the time reads 00:00, the bonus is lost and the fill bar is full.
		EngineHost.Run(40f);
		Assert.Equal("00:00", Label(Hud + "Time Panel/Text"));
		Assert.False(Registry.timeBonus);
		Assert.True(Find(Hud + "Time Panel/Fill").GetComponent<Image>().fillAmount >= 1f);
	}

	// ---- 11. Coins ----

	[Fact]
	public void CoinPickUp_RaisesTheScoreOnce()
	{
		StartLevel(Registry.Levels.MIESTAS_2, interstitial: true);
		GameObject coin = Coins("Coins-l1")[0];
		float y = coin.transform.position.y;

		EngineHost.Trigger(Registry.player, coin, true);
		EngineHost.Step();
		Assert.Equal(1, Registry.score);
		Assert.Equal("1/4", Label(Hud + "Score Panel/Text"));
		// A second trigger on the same coin reports no pickup, so the score stays 1.
		Assert.False(EngineHost.Trigger(Registry.player, coin, true));
		Assert.Equal(1, Registry.score);

		// The taken coin rises for 0.3 s and is destroyed by 0.6 s.
		EngineHost.Run(0.3f);
		Assert.True(coin.transform.position.y > y);
		EngineHost.Run(0.3f);
		Assert.True(coin == null);

		TakeCoins("Coins-l1", 3);
		// With all 4 coins of level 2 taken, the score panel shows FULL instead of a count.
		Assert.Equal("FULL", Label(Hud + "Score Panel/Text"));
	}

	// ---- 19. Pause ----

	[Fact]
	public void Pause_StopsTime_SetsGraphics_AndContinueRunsAgain()
	{
		StartLevel(Registry.Levels.MIESTAS_2, interstitial: true);
		EngineHost.Run(1f);
		Click(Hud + "Pause Button");
		// Pausing sets the time scale to 0, so 3 s of running leaves the time label unchanged.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Pause.IsPaused);
		Assert.True(Find("GUICamera/Canvas/HALFFADER").activeSelf);
		Assert.Equal("Level 2", Label("GUICamera/Canvas/Pause/PauseElements/Level"));
		string time = Label(Hud + "Time Panel/Text");
		EngineHost.Run(3f);
		Assert.Equal(time, Label(Hud + "Time Panel/Text"));
		Assert.Equal(Vector2.zero, Find("GUICamera/Canvas/Pause").GetComponent<RectTransform>().anchoredPosition);

		Click("GUICamera/Canvas/Pause/PauseElements/Graphics");
		Assert.True(Find("GUICamera/Canvas/Pause/GraphicsElements").activeSelf);
		Click("GUICamera/Canvas/Pause/GraphicsElements/ButtonHigh");
		// Choosing High sets quality level 1, shows its marker and turns automatic quality off;
		// Low later sets level 0.
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		Assert.True(Find("GUICamera/Canvas/Pause/GraphicsElements/HighOn").activeSelf);
		Assert.False(Main.m_Instance.Get<QualitySettingsController>().m_AutoQuality);
		Click("GUICamera/Canvas/Pause/GraphicsElements/Back");
		Assert.True(Find("GUICamera/Canvas/Pause/PauseElements").activeSelf);

		Click("GUICamera/Canvas/Pause/PauseElements/Continue");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Find("GUICamera/Canvas/HALFFADER").activeSelf);
		EngineHost.Run(2f);
		Assert.NotEqual(time, Label(Hud + "Time Panel/Text"));

		// The choice stays shown when the dialog opens again.
		Click(Hud + "Pause Button");
		Assert.True(Find("GUICamera/Canvas/Pause/GraphicsElements/HighOn").activeSelf);
		Click("GUICamera/Canvas/Pause/GraphicsElements/ButtonLow");
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Assert.True(Find("GUICamera/Canvas/Pause/GraphicsElements/LowOn").activeSelf);
	}

	[Fact]
	public void Pause_RestartsTheLevelOrGoesBackToARunningMenu()
	{
		StartLevel(Registry.Levels.MIESTAS_2, interstitial: true);
		TakeCoins("Coins-l1", 1);
		Click(Hud + "Pause Button");
		// Replay reloads miestas04 with the score back to 0, all 4 coins respawned, time running
		// and no intro.
		Click("GUICamera/Canvas/Pause/PauseElements/Replay");
		EngineHost.Step();
		Assert.Equal("miestas04", Application.loadedLevelName);
		Assert.Equal(0, Registry.score);
		Assert.Equal(4, Coins("Coins-l1").Length);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Main.m_Intro);

		Click(Hud + "Pause Button");
		Click("GUICamera/Canvas/Pause/PauseElements/Menu");
		// Going to the menu keeps time stopped until the menu scene has loaded, after which the
		// time scale is 1 again.
		Assert.Equal(0f, Time.timeScale);
		EngineHost.Run(1.5f);
		Assert.Equal("menu_mishkas", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
	}

	// ---- 20. Finish ----

	[Theory]
	[InlineData(4, false, 3)]
	[InlineData(3, false, 2)]
	[InlineData(4, true, 2)]
	[InlineData(0, true, 1)]
	public void Finish_GivesStarsForCoinsAndTime_AndAddsTheirCoins(int coins, bool timeOut, int stars)
	{
		StartLevel(Registry.Levels.MIESTAS_2, interstitial: true);
		// Coins already banked before the level, so the result shows the level's coins and star
		// reward are added on top.
		Registry.collectedCoins = 7;
		TakeCoins("Coins-l1", coins);
		if (timeOut)
			EngineHost.Run(51f);

		EngineHost.Trigger(Registry.player, Find("flag-l1/finish"), true);
		int reward = Main.m_Instance.Get<MonetizationData>().GetRewardForStar(1);
		Assert.Equal(stars, Registry.levelStars[1]);
		// Worked example: 4 coins and no time-out give 3 stars, so the banked total is 7 + 4 + 3 ×
		// reward; stars come from finishing, taking all coins and beating the time.
		Assert.Equal(7 + coins + stars * reward, Registry.collectedCoins);
		Assert.True(Registry.levelFinished);

		EngineHost.Run(4f);
		Assert.Equal(Vector2.zero, Find("GUICamera/Canvas/Finish").GetComponent<RectTransform>().anchoredPosition);
		Assert.Equal("Level 2", Label("GUICamera/Canvas/Finish/Level"));
		Assert.Equal((coins + stars * reward).ToString(), Label("GUICamera/Canvas/Finish/Energy/lbl-energy"));
		// One star image shows per star earned, out of the finish, coin and time stars.
		int shown = new[] { "star-finish", "star-dust", "star-time" }.Count(s => Find("GUICamera/Canvas/Finish/Stars/" + s).activeSelf);
		Assert.Equal(stars, shown);
		Assert.False(Find(Hud + "Jump Button").activeSelf);
	}

	[Fact]
	public void Finish_UnlocksTheNextLevel_KeepsBoughtLevelsAndBestStars_AndSaves()
	{
		StartLevel(Registry.Levels.MIESTAS, interstitial: true);
		EngineHost.Trigger(Registry.player, Find("flag-l0/finish"), true);
		// Finishing level 1 unlocks level 2 and saves the unlock, its stars and the banked coins
		// to prefs.
		Assert.Equal(1, Registry.levelUnlocked[1]);
		Assert.Equal(1, PlayerPrefs.GetInt("MIESTAS_2Unlocked"));
		Assert.Equal(2, PlayerPrefs.GetInt("MIESTASStars"));
		Assert.Equal(Registry.collectedCoins, PlayerPrefs.GetInt("CollectedCoins"));

		StartLevel(Registry.Levels.MIESTAS_2, interstitial: true);
		// Pre-set values: level 3 marked 2 and best stars 3, to check that a weaker finish lowers
		// neither.
		Registry.levelUnlocked[2] = 2;
		Registry.levelStars[1] = 3;
		EngineHost.Run(51f);
		EngineHost.Trigger(Registry.player, Find("flag-l1/finish"), true);
		Assert.Equal(2, Registry.levelUnlocked[2]);
		// The timed-out finish with no coins earns fewer stars, yet both the unlock value 2 and
		// the best of 3 stars stay, in memory and in prefs.
		Assert.Equal(2, PlayerPrefs.GetInt("SACHTAUnlocked"));
		Assert.Equal(3, Registry.levelStars[1]);
		Assert.Equal(3, PlayerPrefs.GetInt("MIESTAS_2Stars"));
	}

	[Fact]
	public void FinishButtons_ReplayTheLevelOrGoToTheMapForTheNext()
	{
		StartLevel(Registry.Levels.MIESTAS_2, interstitial: true);
		// With ads removed, Replay reloads the level straight away, clearing score and the
		// finished flag.
		Registry.RemovedAds = true;
		TakeCoins("Coins-l1", 2);
		EngineHost.Trigger(Registry.player, Find("flag-l1/finish"), true);
		EngineHost.Run(3f);
		Click("GUICamera/Canvas/Finish/Replay");
		EngineHost.Run(1.5f);
		Assert.Equal("miestas04", Application.loadedLevelName);
		Assert.Equal(0, Registry.score);
		Assert.False(Registry.levelFinished);

		// With ads, the map loads once the interstitial closes.
		Registry.RemovedAds = false;
		EngineHost.Trigger(Registry.player, Find("flag-l1/finish"), true);
		EngineHost.Run(3f);
		Click("GUICamera/Canvas/Finish/Continue");
		EngineHost.Run(1.5f);
		Assert.Equal("menu_mishkas", Application.loadedLevelName);
		// Continue loads the menu with level 2 queued as the next level and the exit flag set.
		Assert.Equal(2, Settings.nextLevelNr);
		Assert.True(Settings.exitButtonPressed);
		Assert.False(Main.m_Intro);
	}

	// ---- 22. Saving ----

	[Fact]
	public void Progress_CarriesOverToASecondRun()
	{
		// A unique temporary prefs file keeps this run's saved data apart and is deleted in the
		// finally block even when an assertion fails.
		string file = Path.Combine(Path.GetTempPath(), "level-tests-" + System.Guid.NewGuid() + ".prefs");
		try
		{
			StartLevel(Registry.Levels.MIESTAS_2, interstitial: true, prefsFile: file);
			Click(Hud + "Pause Button");
			Click("GUICamera/Canvas/Pause/PauseElements/Graphics");
			Click("GUICamera/Canvas/Pause/GraphicsElements/ButtonHigh");
			Click("GUICamera/Canvas/Pause/PauseElements/Continue");
			TakeCoins("Coins-l1", 4);
			EngineHost.Trigger(Registry.player, Find("flag-l1/finish"), true);
			// Saving writes the prefs to the file before the reset clears everything in memory.
			PlayerPrefs.Save();

			// A new run: nothing in memory, the same file.
			Play.Reset();
			EngineHost.UsePrefsFile(file);
			StartMenu();

			// The second run reads back 3 stars, the unlocks, 4 coins plus 3 star rewards, and the
			// High quality choice.
			Assert.Equal(3, Registry.levelStars[1]);
			Assert.Equal(2, Registry.levelUnlocked[0]);
			Assert.Equal(1, Registry.levelUnlocked[2]);
			Assert.Equal(4 + 3 * Settings.LEVEL_STAR_COINS, Registry.collectedCoins);
			Assert.Equal(1, Registry.currentQuality);
			Assert.Equal(1, QualitySettings.GetQualityLevel());
		}
		finally
		{
			File.Delete(file);
		}
	}
}
