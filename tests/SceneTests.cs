/*
 * Starts levels from the menu through the PlayTests helpers and checks each scene's set-up: only
 * the chosen level's coin, enemy and flag groups are shown, the player stands at that level's
 * start, and the scene's props are in the state the earlier levels leave them. The boss tests wake
 * the boss with a trigger, then drive his chase, his turns at axis triggers, his defeat by the
 * orange and the way back to the menu. EngineHost.Run and Step advance simulated time between the
 * asserts.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// The set-up of the scenes sachta_new, ola, fabrikas, fabrikas02, sapnas02 and hrotorg (job 9) and
/// the boss of hrotorg (job 16), played as a player starts them: the menu first, then the level's
/// scene loaded with Registry.currentLevel set, as IntroMap.PlayLevel does.
/// </summary>
public class SceneTests : PlayTests
{
	/// <summary>
	/// activeSelf reads the object's own flag, so an object counts as shown here even when one of
	/// its parents is hidden.
	/// </summary>
	static bool Shown(string path)
	{
		return Find(path).activeSelf;
	}

	// Only the level's own coins, enemies and flag are shown; its coins stand where their guides
	// stood, on the guides' axis.
	static void AssertOnlyLevelGroups(int level, int first, int last, bool enemies)
	{
		// first..last is the scene's range of level numbers; for example level 3 in 2..5 expects
		// Coins-l3 shown and Coins-l2, Coins-l4 and Coins-l5 hidden.
		for (int l = first; l <= last; l++)
		{
			Assert.Equal(l == level, Shown("Coins-l" + l));
			Assert.Equal(l == level, Shown("flag-l" + l));
			// Scenes without per-level enemy groups pass false here.
			if (enemies)
				Assert.Equal(l == level, Shown("Enemies-l" + l));
		}
		GameObject[] coins = Coins("Coins-l" + level);
		// The level's total score must equal its coin count, so each coin is worth one point.
		Assert.Equal(coins.Length, Registry.totalScore);
		Assert.True(coins.Length >= 4);
		// The group is expected to hold no child named coin0.
		Assert.Null(Find("Coins-l" + level + "/coin0"));
	}

	// ---- 9. Level set-up ----

	[Theory]
	[InlineData(Registry.Levels.SACHTA, 0f, "start arrow4")]
	[InlineData(Registry.Levels.SACHTA_2, 40f, "start arrow5")]
	[InlineData(Registry.Levels.SACHTA_3, 80f, "start arrow6")]
	[InlineData(Registry.Levels.SACHTA_4, 120f, null)]
	public void Sachta_ShowsTheLevelsGroups_AndStartsAtItsMarker(Registry.Levels level, float startX, string hiddenArrow)
	{
		StartLevel(level, interstitial: true);

		// The level's enum value doubles as its group number, since sachta holds levels 2 to 5.
		AssertOnlyLevelGroups((int)level, 2, 5, true);
		// Start markers lie 40 apart along x, at height 0.1.
		Assert.Equal(new Vector3(startX, 0.1f, 0f), Registry.player.transform.position);
		// Each level hides at most one of the three start arrows; the fourth level passes null and
		// shows all three.
		foreach (string arrow in new[] { "start arrow4", "start arrow5", "start arrow6" })
			Assert.Equal(arrow != hiddenArrow, Shown(arrow));
		// Every coin of the level moves on the X axis.
		Assert.All(Coins("Coins-l" + (int)level), c => Assert.Equal(Coin.axisEnum.X, c.GetComponent<Coin>().activeAxis));

		// The fader starts more than half opaque and is fully clear after 1.1 s.
		Image fader = Find("GUICamera/Canvas/FADER").GetComponent<Image>();
		Assert.True(fader.color.a > 0.5f);
		EngineHost.Run(1.1f);
		Assert.Equal(0f, fader.color.a);
	}

	[Fact]
	public void SachtaLevel1_TalkingHeadsKeepTheInventorButtonAwayWhileTheyTalk()
	{
		StartLevel(Registry.Levels.SACHTA, interstitial: true);
		Assert.False(Shown("talking-heads"));

		// The talking heads appear only after about 2 s of play.
		EngineHost.Run(2.1f);
		Assert.True(Shown("talking-heads"));
		Assert.True(Playing("talking-heads"));
		// While the heads talk the HUD's Inventor Button stays hidden.
		Assert.False(Shown(Hud + "Inventor Button"));

		// The 6 s voice ends, a second later the button comes back.
		EngineHost.Run(6f);
		Assert.False(Playing("talking-heads"));
		// Right after the voice stops the button is still hidden; it returns only after the extra
		// second.
		Assert.False(Shown(Hud + "Inventor Button"));
		EngineHost.Run(1.1f);
		Assert.True(Shown(Hud + "Inventor Button"));
	}

	[Theory]
	[InlineData(Registry.Levels.OLA, 0f)]
	[InlineData(Registry.Levels.OLA_2, 40f)]
	[InlineData(Registry.Levels.OLA_3, 80f)]
	public void Ola_ShowsTheLevelsCoinsAndFlag_AndStartsAtItsMarker(Registry.Levels level, float startX)
	{
		StartLevel(level, interstitial: true);

		// Ola holds levels 15 to 17 and has no per-level enemy groups.
		AssertOnlyLevelGroups((int)level, 15, 17, false);
		Assert.Equal(new Vector3(startX, 0.1f, 0f), Registry.player.transform.position);
	}

	[Fact]
	public void OlaPits_TheBoxSettlesInThePit_AndTheWallsSwap()
	{
		StartLevel(Registry.Levels.OLA, interstitial: true);
		// At the start the box is not yet in the pit and the wall is hidden.
		Assert.False(Shown("box0-in-pit"));
		Assert.False(Shown("wall0"));

		// Only the pushed box sets the pit off, not the player.
		EngineHost.Trigger(Registry.player, Find("pit0-trigger"), true);
		// One step lets the trigger run before the box is checked.
		EngineHost.Step();
		Assert.True(Shown("box0"));

		// With the box in the trigger, after 0.5 s box0 is swapped for box0-in-pit at x 15, y
		// -0.5, wall0 is shown and the pit's action object is hidden.
		EngineHost.Trigger(Find("box0"), Find("pit0-trigger"), true);
		EngineHost.Run(0.5f);
		Assert.False(Shown("box0"));
		Assert.True(Shown("box0-in-pit"));
		Assert.Equal(new Vector3(15f, -0.5f, 0f), Find("box0-in-pit").transform.position);
		Assert.True(Shown("wall0"));
		Assert.False(Shown("Action_OlaPit_0"));

		// In level 2 the box drops in from above as the player comes; the wall beyond goes.
		StartLevel(Registry.Levels.OLA_2, interstitial: true);
		EngineHost.Trigger(Registry.player, Find("pit12-trigger"), true);
		EngineHost.Step();
		// On entry box12 is above the ground and has no Rigidbody, so no physics body moves it;
		// after 0.5 s it rests at x 60, y -0.5.
		Assert.True(Find("box12").transform.position.y > 0f);
		Assert.Null(Find("box12").GetComponent<Rigidbody>());
		EngineHost.Run(0.5f);
		Assert.Equal(new Vector3(60f, -0.5f, 0f), Find("box12").transform.position);
		Assert.True(Shown("wall12"));
		Assert.False(Shown("wall12-old"));
	}

	[Fact]
	public void Fabrikas_Level1PlaysItsIntroSound_Level2TurnsBack_Level3FindsTheDoorOpen()
	{
		StartLevel(Registry.Levels.FABRIKAS, interstitial: true);
		// Level numbers are passed as literals: fabrikas holds levels 18 to 20.
		AssertOnlyLevelGroups(18, 18, 20, true);
		Assert.True(Shown("sound (intro)"));
		Assert.True(Playing("sound (intro)"));
		// On level 1 the door durys stands at y 1.5; on level 3 it starts at y 4.5.
		Assert.Equal(22f, Find("durys").transform.position.x);
		Assert.Equal(1.5f, Find("durys").transform.position.y);

		StartLevel(Registry.Levels.FABRIKAS_2, interstitial: true);
		AssertOnlyLevelGroups(19, 18, 20, true);
		Assert.False(Shown("sound (intro)"));
		// Level 2 starts at x 100 with its coins turned to the negative direction, and after 0.2 s
		// the controller's last input is -1, so the player starts out heading back.
		Assert.Equal(new Vector3(100f, 0.1f, 0f), Registry.player.transform.position);
		Assert.All(Coins("Coins-l19"), c => Assert.False(c.GetComponent<Coin>().positiveDirection));
		EngineHost.Run(0.2f);
		Assert.Equal(-1f, Registry.player.GetComponent<CustomCharacterController>().m_LastInput);

		StartLevel(Registry.Levels.FABRIKAS_3, interstitial: true);
		AssertOnlyLevelGroups(20, 18, 20, true);
		Assert.Equal(new Vector3(10f, 0.1f, 0f), Registry.player.transform.position);
		Assert.Equal(new Vector3(22f, 4.5f, 0f), Find("durys").transform.position);
		// On level 3 the blue card and its trigger are hidden.
		Assert.False(Shown("blue_card"));
		Assert.False(Shown("trigger (blue_card)"));
	}

	[Fact]
	public void Fabrikas02_LaterLevelsOpenThePassedDoors_AndHideWhatIsDone()
	{
		StartLevel(Registry.Levels.FABRIKAS_4, interstitial: true);
		// fabrikas02 holds levels 21 to 23, and its first level plays the intro sound again.
		AssertOnlyLevelGroups(21, 21, 23, true);
		Assert.True(Playing("sound (intro)"));
		Assert.True(Shown("arrow-blue_card"));

		StartLevel(Registry.Levels.FABRIKAS_5, interstitial: true);
		AssertOnlyLevelGroups(22, 21, 23, true);
		Assert.Equal(new Vector3(24f, 0.1f, 0f), Registry.player.transform.position);
		// From level 5 the door durys003 starts raised to y 4.5; durys005 is still at 1.5 here and
		// raised only on level 6.
		Assert.Equal(4.5f, Find("durys003").transform.position.y);
		// The second argument names the object in a failure message.
		foreach (string done in new[] { "blue_card", "arrow-blue_card", "trigger (blue_card)", "arow-sys_switcher", "trigger (switch+sounds)", "attention-switch-last-lvl" })
			Assert.False(Shown(done), done);
		Assert.True(Shown("Card (red)"));
		Assert.Equal(1.5f, Find("durys005").transform.position.y);

		StartLevel(Registry.Levels.FABRIKAS_6, interstitial: true);
		AssertOnlyLevelGroups(23, 21, 23, true);
		Assert.Equal(new Vector3(52f, 0.1f, 0f), Registry.player.transform.position);
		Assert.Equal(4.5f, Find("durys003").transform.position.y);
		Assert.Equal(4.5f, Find("durys005").transform.position.y);
		foreach (string done in new[] { "blue_card", "Card (red)", "trigger (red_card)", "movable_0" })
			Assert.False(Shown(done), done);
		// The switch trigger is still shown on level 6.
		Assert.True(Shown("trigger (switch+sounds)"));
	}

	[Fact]
	public void SapnasLevel1_IntroRunsToItsEnd_ThenTheHudComesBack()
	{
		StartLevel(Registry.Levels.SAPNAS, interstitial: true);
		// sapnas holds levels 24 and 25.
		AssertOnlyLevelGroups(24, 24, 25, true);
		Assert.True(Shown("intro"));
		// After 1.2 s the intro has swapped the Jump Button for the Skip Button.
		EngineHost.Run(1.2f);
		Assert.False(Shown(Hud + "Jump Button"));
		Assert.True(Shown(Hud + "Skip Button"));

		// Not skipped: the clip's end closes it, and it counts as watched.
		EngineHost.Run(25f);
		Assert.Null(Find("intro"));
		Assert.True(Shown(Hud + "Jump Button"));
		Assert.False(Shown(Hud + "Skip Button"));
		// When the clip ends the intro object is destroyed, the HUD returns and the main camera is
		// enabled.
		Assert.True(Find("Main Camera").GetComponent<Camera>().enabled);
		// The PlayerPrefs key ends in the level number, 24.
		Assert.Equal(1, PlayerPrefs.GetInt("CutSceneInLevel24"));
	}

	[Fact]
	public void SapnasLevel2_StartsAtItsMarkerFacingBack_WithoutTheIntro()
	{
		StartLevel(Registry.Levels.SAPNAS_2, interstitial: true);
		AssertOnlyLevelGroups(25, 24, 25, true);
		// Level 2 has no intro and starts at x 80, facing back as on fabrikas level 2.
		Assert.False(Shown("intro"));
		Assert.True(Shown(Hud + "Jump Button"));
		Assert.Equal(new Vector3(80f, 0.1f, 0f), Registry.player.transform.position);
		EngineHost.Run(0.2f);
		Assert.Equal(-1f, Registry.player.GetComponent<CustomCharacterController>().m_LastInput);
	}

	[Theory]
	[InlineData(Registry.Levels.HROTORG, 0f)]
	[InlineData(Registry.Levels.HROTORG_2, 40f)]
	[InlineData(Registry.Levels.HROTORG_3, 80f)]
	public void Hrotorg_ShowsTheLevelsGroups_HidesTheBoss_AndTheLastLevelsFinishLine(Registry.Levels level, float startX)
	{
		StartLevel(level, interstitial: true);

		// hrotorg holds levels 26 to 28.
		AssertOnlyLevelGroups((int)level, 26, 28, true);
		Assert.Equal(new Vector3(startX, 0.1f, 0f), Registry.player.transform.position);
		// The finish object under flag-l28 is hidden only on the last level, where the boss tests
		// show the finish following the boss's defeat.
		Assert.Equal(level != Registry.Levels.HROTORG_3, Shown("flag-l28/finish"));

		// Hidden and set 5 aside until he is woken.
		Assert.False(Shown("chicken"));
		Assert.Equal(77f, Find("hrothorg").transform.position.x);
		Assert.Equal(77f, Find("hrothorg").GetComponent<HrothorgCtrl>().deltaX);
	}

	// ---- 16. Boss ----

	static HrothorgCtrl WakeBoss()
	{
		// WakeBoss starts the last level, lets the player touch the wake trigger and runs 0.2 s,
		// returning the boss's controller.
		StartLevel(Registry.Levels.HROTORG_3, interstitial: true);
		EngineHost.Trigger(Registry.player, Find("trigger-hrothorg"), true);
		EngineHost.Run(0.2f);
		return Find("hrothorg").GetComponent<HrothorgCtrl>();
	}

	[Fact]
	public void Boss_WakesBehindThePlayer_ChasesHim_AndTurnsAtTheAxisTriggers()
	{
		HrothorgCtrl boss = WakeBoss();
		Rigidbody body = boss.GetComponent<Rigidbody>();

		// Back on the ground, running on from his place; the trigger is spent; the chase sounds are in.
		Assert.Equal(0f, boss.transform.position.y);
		// From 77, less the 5 he was set aside, plus up to 0.2 s of running, he stands between
		// 72.1 and 74.
		Assert.InRange(boss.transform.position.x, 72.1f, 74f);
		// The trigger is hidden, the run sound plays, and the breathing and background sounds are
		// stopped.
		Assert.False(Shown("trigger-hrothorg"));
		Assert.True(Playing("sound (hrothorg run)"));
		Assert.False(Playing("sound (hrothorg breath)"));
		Assert.False(Playing("sound (bg)"));
		Assert.True(boss.playMainSnd);
		Assert.True(Playing("hrothorg"));

		// Far from the player (8) he runs faster; near, slower.
		Registry.player.transform.position = new Vector3(90f, 0.1f, 0f);
		EngineHost.Run(0.1f);
		Assert.Equal(10.5f, body.velocity.x, 3);
		Registry.player.transform.position = new Vector3(76f, 0.1f, 0f);
		EngineHost.Run(0.1f);
		Assert.Equal(4.5f, body.velocity.x, 3);

		// The first corner sends him along -z, the second along +x again.
		EngineHost.Trigger(Find("axis-l28-0"), boss.gameObject, true);
		EngineHost.Run(0.1f);
		Assert.Equal("Z", boss.moveAxis);
		// On the turn his x snaps to the corner at 100 and his x speed drops to 0.
		Assert.Equal(100f, boss.transform.position.x);
		Assert.True(body.velocity.z < -4f);
		Assert.Equal(0f, body.velocity.x);

		// At the second corner his z snaps to -30 and he runs along +x again.
		EngineHost.Trigger(Find("axis-l28-1"), boss.gameObject, true);
		EngineHost.Run(0.1f);
		Assert.Equal("X", boss.moveAxis);
		Assert.Equal(-30f, boss.transform.position.z);
		Assert.True(body.velocity.x > 4f);
	}

	[Fact]
	public void Boss_HitByTheOrange_ShrinksToAChicken_AndTheFinishFollows()
	{
		HrothorgCtrl boss = WakeBoss();
		// Pressing the Fire Button spawns Orange(Clone) tagged apelsinas.
		Down(Hud + "Fire Button");
		GameObject orange = Find("Orange(Clone)");
		Assert.Equal("apelsinas", orange.tag);

		// The hit marks the boss, destroys the orange, takes control from the player and plays the
		// nooo sound.
		EngineHost.Collide(orange, boss.gameObject, "Enter");
		EngineHost.Step();
		Assert.True(boss.isHit);
		Assert.Null(Find("Orange(Clone)"));
		Assert.False(Registry.player.GetComponent<CustomCharacterController>().CanControl());
		Assert.True(Playing("sound (nooo)"));
		// After 0.2 s the boss's own sound is stopped.
		EngineHost.Run(0.2f);
		Assert.False(Playing("hrothorg"));

		// Shrunk to his size in 2 s, then the chicken stands in his place.
		EngineHost.Run(2f);
		Assert.True(Shown("chicken"));
		// The chicken appears 0.3 below the boss's position.
		Assert.Equal(boss.transform.position - new Vector3(0f, 0.3f, 0f), Find("chicken").transform.position);
		Assert.False(Registry.levelFinished);

		// Five seconds later the level is finished and the finish popup is open.
		EngineHost.Run(5f);
		Assert.True(Registry.levelFinished);
		Assert.True(Find("FinishUI").GetComponent<FinishUI>().popupOpened);
		// Stars are kept at index 28, the level's number, in the 29-entry array.
		Assert.Equal(2, Registry.levelStars[28]);
		// The background source is disabled and the Scene's source stopped.
		Assert.False(Find("sound (bg)").GetComponent<AudioSource>().enabled);
		Assert.False(Find("Scene").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void BossLevel_FinishedLeadsThroughTheEndingToTheMenu_OtherLevelsStraightToIt()
	{
		HrothorgCtrl boss = WakeBoss();
		// The player touching the boss is also expected to finish the level within 8 s.
		EngineHost.Collide(Registry.player, boss.gameObject, "Enter");
		EngineHost.Run(8f);
		Assert.True(Registry.levelFinished);

		// Continue leads, after 2.5 s, to the ending intro, still in hrotorg, with the Skip Button
		// shown; skipping reaches menu_mishkas 1.5 s later.
		Click("GUICamera/Canvas/Finish/Continue");
		EngineHost.Run(2.5f);
		Assert.True(Shown("intro"));
		Assert.Equal("hrotorg", Application.loadedLevelName);
		Assert.True(Shown(Hud + "Skip Button"));
		Click(Hud + "Skip Button");
		EngineHost.Run(1.5f);
		Assert.Equal("menu_mishkas", Application.loadedLevelName);

		// Before the last level, the way back to the menu has no ending.
		StartLevel(Registry.Levels.HROTORG_2, interstitial: true);
		// LoadMenu from level 2 goes to menu_mishkas with no intro in between.
		Registry.scene.GetComponent<BaseScene>().LoadMenu();
		EngineHost.Run(1.5f);
		Assert.Equal("menu_mishkas", Application.loadedLevelName);
	}
}
