using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// The chaser scenes (mishkas03, pelke, namas) as a player meets them: each level's set-up, and the
/// bear, the beaver and Benas waking, chasing, being stunned by a trap and catching the player.
/// </summary>
public class ChaserTests : PlayTests
{
	// ---- 9. Level set-up ----

	[Theory]
	[InlineData(Registry.Levels.MISKAS, "Coins-l6", 0f, 5)]
	[InlineData(Registry.Levels.MISKAS_2, "Coins-l7", -20f, 4)]
	[InlineData(Registry.Levels.MISKAS_3, "Coins-l8", -40f, 5)]
	public void Mishkas_ShowsTheLevelsGroups_PlacesThePlayer_SpawnsCoins(Registry.Levels level, string coins, float startX, int count)
	{
		StartLevel(level);

		foreach (string group in new[] { "Coins-l", "Enemies-l", "flag-l" })
			for (int l = 6; l <= 8; l++)
				Assert.Equal(l == (int)level, Find(group + l).activeSelf);
		Assert.Equal(startX, Registry.player.transform.position.x, 3);
		Assert.Equal(count, Registry.totalScore);
		Assert.All(Find(coins).transform.Cast<Transform>(), t => Assert.NotNull(t.GetComponent<Coin>()));

		Image fader = Find("GUICamera/Canvas/FADER").GetComponent<Image>();
		EngineHost.Run(1.1f);
		Assert.Equal(0f, fader.color.a);
	}

	// Each pelke level hides what belongs to the others; level 1 plays its intro sound.
	[Theory]
	[InlineData(Registry.Levels.PELKE, 0f, new[] { "raktas (part)" })]
	[InlineData(Registry.Levels.PELKE_2, -20f, new[] { "blue_key", "raktas (part)", "trigger (blue_key)" })]
	[InlineData(Registry.Levels.PELKE_3, -40f, new[] { "trigger (red_key)", "attention-in-house" })]
	public void Pelke_HidesTheOtherLevelsObjects_AndStartsAtTheLevelsMarker(Registry.Levels level, float startX, string[] hidden)
	{
		StartLevel(level);

		foreach (string name in new[] { "blue_key", "trigger (blue_key)", "trigger (red_key)", "attention-in-house", "raktas (part)" })
			Assert.Equal(!hidden.Contains(name), Find(name).activeSelf);
		for (int l = 9; l <= 11; l++)
			Assert.Equal(l == (int)level, Find("Coins-l" + l).activeSelf);
		Assert.Equal(startX, Registry.player.transform.position.x, 3);
		Assert.Equal(level == Registry.Levels.PELKE, Find("sound (intro)").activeSelf);
		Assert.True(Find("Scene").GetComponent<AudioSource>().isPlaying);
	}

	// Namas level 2 runs back along -x: the player turns round at its marker; the key's marker
	// shows only in level 3, where the blue card's door is gone.
	[Theory]
	[InlineData(Registry.Levels.NAMAS, 0f, 1f)]
	[InlineData(Registry.Levels.NAMAS_2, 120f, -1f)]
	[InlineData(Registry.Levels.NAMAS_3, 30f, 1f)]
	public void Namas_StartsAtTheLevelsMarker_FacingItsWay(Registry.Levels level, float startX, float facing)
	{
		StartLevel(level);
		EngineHost.Run(0.2f);

		for (int l = 12; l <= 14; l++)
			Assert.Equal(l == (int)level, Find("flag-l" + l).activeSelf);
		Assert.Equal(startX, Registry.player.transform.position.x, 3);
		Assert.Equal(facing, Registry.player.GetComponent<CustomCharacterController>().GetLastInput());
		Assert.Equal(level == Registry.Levels.NAMAS_3, Find("raktas (part)/attention").activeSelf);
		Assert.Equal(level != Registry.Levels.NAMAS_3, Find("trigger (blue_card)").activeSelf);
	}

	// ---- 15. Chasers ----

	[Fact]
	public void Bear_WakesAtTheKey_Chases_IsStunnedByTheTrap_CatchesThePlayer_AndTheLevelReloads()
	{
		StartLevel(Registry.Levels.MISKAS);
		GameObject bear = Find("Meska");
		Meska meska = bear.GetComponent<Meska>();
		GameObject key = Find("raktas (part)");
		Vector3 keyPlace = key.transform.position;
		Assert.Equal(Meska.State.Rest, meska.currentState);
		Assert.True(bear.GetComponent<Animator>().GetBool("IsSleeping"));

		// Taking the key wakes him; the wake-up zone swaps the forest sounds for the chase.
		Touch(Registry.player, "raktas (part)");
		Touch(Registry.player, "MeskaWakeUp");
		Assert.True(Registry.player.GetComponent<Inventory>().ItemExists(key));
		Assert.False(Playing("sound (bg music)"));
		Assert.True(Playing("sound (meska run)"));
		EngineHost.Run(1.2f);
		Assert.True(Playing("sound (meska roar)"));

		// Awake after 2.5 s, he runs at the player (left of him) and faster from far away.
		EngineHost.Run(2f);
		Assert.Equal(Meska.State.Walk, meska.currentState);
		EngineHost.Run(1.5f);
		Assert.True(bear.GetComponent<Rigidbody>().velocity.x < -2.5f);

		Touch(bear, "Trap");
		Assert.Equal(Meska.State.Idle, meska.currentState);
		Assert.True(bear.GetComponent<Animator>().GetBool("Trap"));
		EngineHost.Run(3.2f);
		Assert.Equal(Meska.State.Walk, meska.currentState);

		// The catch: the key goes back to its place, he carries it home, the calm sounds return.
		EngineHost.Collide(Registry.player, bear, "Enter");
		EngineHost.Step();
		Assert.False(Registry.player.GetComponent<Inventory>().ItemExists(key));
		Assert.Equal(keyPlace, key.transform.position);
		Assert.True(Find("Meska/key").activeSelf);
		Assert.Equal(Meska.State.Return, meska.currentState);
		Assert.True(Registry.player.GetComponent<CustomCharacterController>().m_DisabledControls);
		Assert.True(Playing("sound (bg fx)"));

		EngineHost.Run(1.5f);
		Assert.True(bear == null);
		Assert.Equal((int)Registry.Levels.MISKAS, Registry.currentLevel);
		Assert.Equal(Meska.State.Rest, Find("Meska").GetComponent<Meska>().currentState);
		Assert.False(Registry.player.GetComponent<CustomCharacterController>().m_DisabledControls);
	}

	// The rotten floor wakes the beaver and opens the way to the key; the key swaps in the chase
	// sounds. A trap does not stop him on his way home, and the key he took back lies 3 lower,
	// where the floor was.
	[Fact]
	public void Beaver_WakesWhenTheFloorBreaks_AndPutsTheKeyBackBelowTheFloor()
	{
		StartLevel(Registry.Levels.PELKE_3);
		GameObject beaver = Find("Bebras");
		Bebras bebras = beaver.GetComponent<Bebras>();
		Assert.True(Find("Bebras/snooze").activeSelf);

		Touch(Registry.player, "trigger (floor)");
		EngineHost.Run(0.2f);
		Assert.False(Find("Bebras/snooze").activeSelf);
		Assert.True(Find("boards").GetComponent<Animator>().GetBool("destruct"));
		Assert.False(Find("wall (house)").activeSelf);
		Assert.False(Find("Action_PelkeFloor").activeSelf);

		Touch(Registry.player, "raktas (part)");
		Assert.False(Find("Scene").GetComponent<AudioSource>().isPlaying);
		Assert.True(Playing("sound (bebras run)"));
		EngineHost.Run(3.1f);
		Assert.Equal(Bebras.State.Walk, bebras.currentState);
		Assert.True(Playing("sound (bebras roar)"));

		EngineHost.Collide(Registry.player, beaver, "Enter");
		EngineHost.Step();
		Assert.Equal(Bebras.State.Return, bebras.currentState);
		Assert.True(Find("Bebras/key").activeSelf);
		Assert.Equal(new Vector3(58f, -2f, 0f), Find("raktas (part)").transform.position);
		Assert.False(Bebras.resetKey);

		Touch(beaver, "Trap");
		Assert.Equal(Bebras.State.Return, bebras.currentState);
	}

	// Set to run along z, a chaser runs at the player along z, whatever their x; stunned by a trap,
	// he catches nobody.
	[Theory]
	[InlineData(Registry.Levels.MISKAS, "Meska", "MeskaWakeUp")]
	[InlineData(Registry.Levels.PELKE_3, "Bebras", "trigger (floor)")]
	[InlineData(Registry.Levels.NAMAS, "Benas", "BenasWakeUp")]
	public void Chasers_OnTheZAxis_RunAlongZ_AndCatchNobodyWhileStunned(Registry.Levels level, string name, string wake)
	{
		Reset();
		StartMenu();
		Registry.currentLevel = (int)level;
		Application.LoadLevel(Registry.levelSceneNames[level]);
		EngineHost.Step();
		GameObject chaser = Find(name);
		Component script = chaser.GetComponents<Component>().First(c => c.GetType().Name == name);
		System.Reflection.FieldInfo axis = script.GetType().GetField("_activeAxis");
		axis.SetValue(script, System.Enum.Parse(axis.FieldType, "Z"));
		EngineHost.Step();

		Enter(wake);
		EngineHost.Run(3.2f);
		Vector3 start = chaser.transform.position;
		Registry.player.transform.position = start + new Vector3(-3f, 0f, 6f);
		EngineHost.Run(1f);
		Assert.True(chaser.GetComponent<Rigidbody>().velocity.z > 1f);
		Assert.True(chaser.transform.position.z > start.z + 1f);
		Assert.Equal(start.x, chaser.transform.position.x, 3);

		Touch(chaser, "Trap");
		EngineHost.Collide(Registry.player, chaser, "Enter");
		EngineHost.Step();
		Assert.False(Registry.player.GetComponent<CustomCharacterController>().m_DisabledControls);
	}

	// Benas gets out of bed (his CommandData move) when the player comes for the key; a trap on
	// his way home only throws him back.
	[Fact]
	public void Benas_GetsOutOfBedAtTheKey_AndATrapOnHisWayHomeThrowsHimBack()
	{
		StartLevel(Registry.Levels.NAMAS);
		GameObject man = Find("Benas");
		Benas benas = man.GetComponent<Benas>();

		Touch(Registry.player, "BenasWakeUp");
		Assert.True(Playing("sound (benas run)"));
		EngineHost.Run(1.2f);
		Assert.Equal(0f, man.transform.position.z, 2);
		EngineHost.Run(1.5f);
		Assert.Equal(Benas.State.Walk, benas.currentState);

		EngineHost.Collide(Registry.player, man, "Enter");
		EngineHost.Step();
		Assert.Equal(Benas.State.Return, benas.currentState);
		float y = man.GetComponent<Rigidbody>().velocity.y;
		Touch(man, "Trap");
		Assert.Equal(Benas.State.Return, benas.currentState);
		Assert.True(man.GetComponent<Rigidbody>().velocity.y > y + 5f);
	}
}
