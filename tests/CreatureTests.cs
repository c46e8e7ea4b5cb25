/*
 * Drives patrol enemies and chests through the real level scene: each fact opens a miestas04 level
 * from the menu, finds or spawns creatures under the level's enemy or chest group, and delivers
 * contacts, triggers and time steps through EngineHost the way the physics loop would. The two
 * small helpers turn player actions into observable state: ThrowOrange fires from the HUD and
 * hands back the spawned projectile, and PlayerControls reads whether the controller accepts
 * input, which is how a hit or a chest's pause on the player shows up. StartLevelKeepingPrefs
 * exists for cases that must seed saved prefs before the level starts.
 */
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// Patrol enemies (job 14) and chests (job 17), played in miestas04 as a player would: from the
/// menu, the level loaded; contacts delivered as the physics engine would (the host's hit command).
/// </summary>
public class CreatureTests : PlayTests
{
	/// <summary>
	/// Presses the HUD fire button and returns the orange it spawned, looked up by its clone name,
	/// so the caller can touch it against a target.
	/// </summary>
	static GameObject ThrowOrange()
	{
		Down(Hud + "Fire Button");
		return Find("Orange(Clone)");
	}

	/// <summary>
	/// A hit from an enemy or an opened chest shows as CanControl turning false, and regaining
	/// control shows it turning true again.
	/// </summary>
	static bool PlayerControls()
	{
		return Registry.player.GetComponent<CustomCharacterController>().CanControl();
	}

	// ---- 14. Patrol enemies ----

	[Fact]
	public void Monkey_PatrolsBetweenItsLimits()
	{
		StartLevel(Registry.Levels.MIESTAS_2);
		GameObject monkey = Find("Enemies-l1/Monkey");
		float start = monkey.transform.position.x;
		float min = start, max = start;
		// Tracks the furthest x reached either side of the start over 300 frames, which is long
		// enough for the monkey to reach both ends of its patrol.
		for (int i = 0; i < 300; i++)
		{
			EngineHost.Step();
			min = Mathf.Min(min, monkey.transform.position.x);
			max = Mathf.Max(max, monkey.transform.position.x);
		}
		// Both limits lie about 3 units from the start, with a small margin for the last frame's
		// overshoot past the turn point.
		Assert.InRange(max, start + 2.9f, start + 3.3f);
		Assert.InRange(min, start - 3.3f, start - 2.9f);
		Assert.Equal(0f, monkey.transform.position.z, 3);
	}

	[Fact]
	public void Monkey_SpotsThePlayerAhead_AndHitsOnContact()
	{
		StartLevel(Registry.Levels.MIESTAS_2);
		GameObject monkey = Find("Enemies-l1/Monkey");
		// After 0.6 s with the player elsewhere, no alert sign shows, so the later alert comes
		// from placing the player ahead.
		EngineHost.Run(0.6f);
		Assert.False(Find("Enemies-l1/Monkey/alert_sign").activeSelf);

		// Ahead (it starts going +x), within its ray.
		Registry.player.transform.position = monkey.transform.position + new Vector3(3f, 0f, 0f);
		EngineHost.Step();
		Assert.True(monkey.GetComponent<Monkey>().smart.alert);
		Assert.True(Find("Enemies-l1/Monkey/alert_sign").activeSelf);

		Assert.True(PlayerControls());
		// Touching the player takes control away, and after 1.6 s it is back.
		EngineHost.Touch(Registry.player, monkey);
		EngineHost.Step();
		Assert.False(PlayerControls());
		EngineHost.Run(1.6f);
		Assert.True(PlayerControls());
	}

	[Fact]
	public void Orange_MakesTheMonkeyDizzy_DropsItsCoin_UntilItRecovers()
	{
		StartLevel(Registry.Levels.MIESTAS_2);
		GameObject monkey = Find("Enemies-l1/Monkey");
		Monkey script = monkey.GetComponent<Monkey>();
		GameObject coin = script.coin;
		Assert.False(coin.activeSelf);

		// The orange hits the monkey on the next step: it turns dizzy, the orange clone is gone
		// and the orange shown on its head appears.
		EngineHost.Touch(ThrowOrange(), monkey);
		EngineHost.Step();
		Assert.True(script.isDizzy);
		Assert.Null(Find("Orange(Clone)"));
		Assert.True(Find("Enemies-l1/Monkey/apelsinas").activeSelf);
		Assert.True(coin.activeSelf);
		// The coin is moved out of the monkey into the enemy group and the monkey's coin field is
		// cleared, so the coin stays in the level once it is released.
		Assert.Same(Find("Enemies-l1").transform, coin.transform.parent);
		Assert.Null(script.coin);

		// A dizzy monkey stands and hurts nobody; its coin is the player's.
		float x = monkey.transform.position.x;
		// Over 1 s a dizzy monkey holds its x to two decimals, and its touch leaves the player in
		// control.
		EngineHost.Run(1f);
		Assert.Equal(x, monkey.transform.position.x, 2);
		EngineHost.Touch(Registry.player, monkey);
		Assert.True(PlayerControls());
		EngineHost.Trigger(Registry.player, coin, true);
		Assert.Equal(1, Registry.score);

		// By 5.5 s after the hit the monkey is no longer dizzy and its orange is hidden; one more
		// second later it has moved along its patrol again.
		EngineHost.Run(4.5f);
		Assert.False(script.isDizzy);
		Assert.False(Find("Enemies-l1/Monkey/apelsinas").activeSelf);
		EngineHost.Run(1f);
		Assert.NotEqual(x, monkey.transform.position.x, 1);
	}

	[Fact]
	public void GhostAndBee_TakeTheOrangeByTrigger_DropTheirCoin_AndVanish()
	{
		StartLevel(Registry.Levels.MIESTAS_2);
		GameObject group = Find("Enemies-l1");
		// Ghost and bee are spawned away from the monkey at x -30 and -40 so only the contacts
		// delivered here reach them.
		GameObject ghost = Scenes.Enemy("Ghost", group, new Vector3(-30f, 0f, 0f));
		GameObject bee = Scenes.Enemy("Bee", group, new Vector3(-40f, 0f, 0f));
		EngineHost.Run(1f);

		// The bee's sting is a trigger: it hits the player and takes the orange through it.
		EngineHost.Touch(Registry.player, bee);
		Assert.False(PlayerControls());
		EngineHost.Run(1.6f);
		// The wait of 1.6 s lets the player regain control after the sting before the next orange
		// is thrown.
		EngineHost.Touch(ThrowOrange(), bee);
		EngineHost.Step();
		Assert.True(bee.GetComponent<Bee>().isDizzy);
		Assert.True(bee.GetComponent<Bee>().apelsinas.activeSelf);

		// The ghost turns into a trigger and lets its coin go a moment later.
		GameObject coin = ghost.GetComponent<Ghost>().coin;
		EngineHost.Run(0.6f);
		// The 0.6 s pause before this throw lets the fire rate allow a second orange.
		EngineHost.Touch(ThrowOrange(), ghost);
		EngineHost.Step();
		Assert.True(ghost.GetComponent<Collider>().isTrigger);
		// The ghost's coin is still hidden on the step after the hit and shows 0.8 s later.
		Assert.False(coin.activeSelf);
		EngineHost.Run(0.8f);
		Assert.True(coin.activeSelf);

		// Both ghost and bee are removed from the group within 5 s, while the released coin object
		// remains.
		EngineHost.Run(5f);
		Assert.Null(Find("Enemies-l1/Ghost"));
		Assert.Null(Find("Enemies-l1/Bee"));
		Assert.NotNull(coin);
	}

	[Fact]
	public void GuardAndRobot_HitThePlayer_AndTheOrangeStunsThem()
	{
		StartLevel(Registry.Levels.MIESTAS_2);
		GameObject group = Find("Enemies-l1");
		GameObject guard = Scenes.Enemy("Guard", group, new Vector3(-30f, 0f, 0f));
		GameObject robot = Scenes.Enemy("Robot", group, new Vector3(-40f, 0f, 0f));
		EngineHost.Run(1f);
		// The robot's wheel spins while it is active and stops on the step after the orange hits
		// it.
		Assert.True(robot.transform.Find("wheel").GetComponent<Rotate>().play);

		EngineHost.Touch(Registry.player, guard);
		Assert.False(PlayerControls());
		EngineHost.Run(1.6f);
		EngineHost.Touch(Registry.player, robot);
		Assert.False(PlayerControls());
		EngineHost.Run(1.6f);

		// Each orange is thrown 0.6 s apart so the fire rate allows both throws.
		EngineHost.Touch(ThrowOrange(), guard);
		EngineHost.Step();
		Assert.True(guard.GetComponent<Guard>().isDizzy);
		EngineHost.Run(0.6f);
		EngineHost.Touch(ThrowOrange(), robot);
		EngineHost.Step();
		Assert.True(robot.GetComponent<Robot>().isDizzy);
		// The robot hands over its coin on the hit, leaving its coin field null.
		Assert.True(robot.GetComponent<Robot>().coin == null);
		EngineHost.Step();
		Assert.False(robot.transform.Find("wheel").GetComponent<Rotate>().play);
		EngineHost.Run(5.5f);
		Assert.False(guard.GetComponent<Guard>().isDizzy);
		Assert.False(robot.GetComponent<Robot>().isDizzy);
	}

	// Set to patrol along z, a smart ghost or guard spots the player ahead of it on z.
	[Fact]
	public void GhostAndGuard_OnTheZAxis_SpotThePlayerAhead()
	{
		StartLevel(Registry.Levels.MIESTAS_2);
		GameObject group = Find("Enemies-l1");
		GameObject ghost = Scenes.Enemy("Ghost", group, new Vector3(-30f, 0f, 0f));
		GameObject guard = Scenes.Enemy("Guard", group, new Vector3(-40f, 0f, 0f));
		// The axis is switched before the first frames run, so each enemy looks along z when the
		// player stands 3 units ahead on z.
		ghost.GetComponent<Ghost>()._activeAxis = Ghost.axisEnum.Z;
		guard.GetComponent<Guard>()._activeAxis = Guard.axisEnum.Z;
		EngineHost.Run(0.6f);

		foreach (GameObject enemy in new[] { ghost, guard })
		{
			Registry.player.transform.position = enemy.transform.position + new Vector3(0f, 0f, 3f);
			EngineHost.Step();
			Assert.True(enemy.transform.Find("alert_sign").gameObject.activeSelf);
		}
	}

	// ---- 17. Chest ----

	[Fact]
	public void Chest_FirstOpened_GivesAWardrobeItem_AndShowsTheWardrobe()
	{
		StartLevel(Registry.Levels.MIESTAS);
		GameObject chest = Find("Chest-l1/Chest");

		// First opening: the chest's item is marked available in the wardrobe for player 0 and
		// Player0Level0 is set to 1, and the player loses control while the chest opens.
		EngineHost.Touch(Registry.player, chest);
		EngineHost.Step();
		string item = chest.GetComponent<Chest>().m_NewItemName;
		int index = System.Array.IndexOf(WardrobeSaving.instance.m_ItemNames, item);
		Assert.True(WardrobeSaving.instance.m_Items[0].m_Available[index]);
		Assert.Equal(1, PlayerPrefs.GetInt("Player0Level0"));
		Assert.False(PlayerControls());

		EngineHost.Run(1.1f);
		Assert.True(Find("Chest-l1/Chest/Spawn/" + item).GetComponent<SimpleRotate>().enabled);
		Assert.True(Find("GUICamera/Canvas/Wardrobe").activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("InventoryTutorial"));
		Assert.True(PlayerControls());
		// After 1.1 s the item turns on its spawn point, the wardrobe shows and the tutorial flag
		// is saved; 3 s later the item is removed.
		EngineHost.Run(3f);
		Assert.Null(Find("Chest-l1/Chest/Spawn/" + item));
	}

	[Fact]
	public void Chest_AfterTheLevelsItem_GivesCoins_AndOpensOnce()
	{
		// Reset first, then the prefs are set so the level starts with the wardrobe tutorial done
		// and the level's item already taken.
		EngineHost.Reset();
		PlayerPrefs.SetInt("InventoryTutorial", 1);
		PlayerPrefs.SetInt("Player0Level0", 1);
		// With those prefs the chest gives 3 coins instead of an item and leaves the wardrobe
		// closed.
		StartLevelKeepingPrefs(Registry.Levels.MIESTAS);
		GameObject chest = Find("Chest-l1/Chest");

		EngineHost.Touch(Registry.player, chest);
		EngineHost.Run(1f);
		Coin[] coins = Find("Chest-l1").GetComponentsInChildren<Coin>();
		Assert.Equal(3, coins.Length);
		Assert.True(PlayerControls());
		Assert.False(Find("GUICamera/Canvas/Wardrobe").activeSelf);

		// A second touch adds no coins: the chest opens once.
		EngineHost.Touch(Registry.player, chest);
		EngineHost.Step();
		Assert.Equal(3, Find("Chest-l1").GetComponentsInChildren<Coin>().Length);
		EngineHost.Trigger(Registry.player, coins[0].gameObject, true);
		Assert.Equal(1, Registry.score);
	}

	/// <summary>
	/// Clears static state with Play.ResetStatics, then goes through the menu and opens the level;
	/// called after EngineHost.Reset and the prefs calls, so those prefs are present when the menu
	/// and level read them.
	/// </summary>
	static void StartLevelKeepingPrefs(Registry.Levels level)
	{
		Play.ResetStatics();
		StartMenu();
		OpenLevel(level);
	}
}
