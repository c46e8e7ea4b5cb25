/*
 * The pelke scene's own part (levels PELKE, PELKE_2, PELKE_3; the shared part is in LevelScene.cs):
 * PelkeScene with its music (its own AudioSource) and intro sound, the coin guides, enemy groups and
 * flags of each level, the start markers of levels 2 and 3, the blue and red key gates, and the
 * house where the beaver (Bebras) sleeps under the floor: the rotten floor (Action_PelkeFloor)
 * breaks, the wall falls and the beaver wakes; taking the key part swaps in the chase sounds
 * (Action_PelkeSound_00), a trap stuns him, and past it the calm sounds come back
 * (Action_PelkeSound_01, also his swap sound when he catches the player). Level 3 is the chase and
 * wants the key part at its flag. The way runs along +x: start 0, blue gate 16, red gate 36, house
 * 48-58 (beaver 48, floor 52, wall 55, key 58), trap 70, escape 80, finish 90.
 */
using UnityEngine;

public static partial class Scenes
{
	static void Pelke()
	{
		PlacePlayers(new Vector3(0f, 0.1f, 0f), new Vector3(0f, 90f, 0f));

		PelkeScene pelke = LevelScript<PelkeScene>();
		AudioSource music = LevelParts.scene.AddComponent<AudioSource>();
		music.clip = Build.Clip("pelke music", 60f);
		music.loop = true;
		music.Play();
		music.enabled = false;
		GameObject intro = ChaseSound("sound (intro)", null, 5f, false, true);
		intro.SetActive(false);
		pelke.introSound = intro;

		CoinGuides("Coins-l9", CoinGuide.axisEnum.X, true,
			new Vector3(4f, 1f, 0f), new Vector3(6f, 1f, 0f), new Vector3(8f, 1f, 0f),
			new Vector3(26f, 1f, 0f));
		CoinGuides("Coins-l10", CoinGuide.axisEnum.X, true,
			new Vector3(-16f, 1f, 0f), new Vector3(-12f, 1f, 0f), new Vector3(28f, 1f, 0f),
			new Vector3(44f, 1f, 0f), new Vector3(46f, 1f, 0f));
		CoinGuides("Coins-l11", CoinGuide.axisEnum.X, true,
			new Vector3(-36f, 1f, 0f), new Vector3(62f, 1f, 0f), new Vector3(64f, 1f, 0f),
			new Vector3(66f, 1f, 0f));
		for (int l = 9; l <= 11; l++)
			Build.Obj("Enemies-l" + l, null);
		PlayerStart("player-start-pst-l20", new Vector3(-20f, 0.1f, 0f), new Vector3(0f, 90f, 0f));
		PlayerStart("player-start-pst-l21", new Vector3(-40f, 0.1f, 0f), new Vector3(0f, 90f, 0f));

		KeyGate("blue_key", "Key", "trigger (blue_key)", "gate (blue)", 12f, 16f);
		KeyGate("red_key", "Key", "trigger (red_key)", "gate (red)", 32f, 36f);
		Build.Obj("attention-in-house", null).transform.position = new Vector3(50f, 4f, 0f);

		GameObject sounds = Build.Obj("sounds", null);
		GameObject bgFx = ChaseSound("sound (bg fx)", sounds, 20f, true, true);
		GameObject breath = ChaseSound("sound (bebras breath)", sounds, 4f, true, true);
		GameObject run = ChaseSound("sound (bebras run)", sounds, 10f, true, false);
		GameObject roar = ChaseSound("sound (bebras roar)", sounds, 2f, true, false);

		GameObject calm, chase;
		SoundSwaps("Action_PelkeSound_01", "Action_PelkeSound_00", bgFx, breath, run, roar, out calm, out chase);

		GameObject beaver = Chaser("Bebras", new Vector3(48f, 0f, 0f), 0.6f);
		Bebras bebras = beaver.AddComponent<Bebras>();
		bebras._activeAxis = Bebras.axisEnum.X;
		bebras.key = beaver.transform.Find("key").gameObject;
		bebras.snooze = Build.Obj("snooze", beaver);
		bebras.swapSound = calm;
		pelke.bebras = beaver;

		// The key part lies behind the house wall; it wakes the beaver once the floor has broken.
		GameObject key = KeyPart(new Vector3(58f, 1f, 0f));
		BebrasWakeUp keyWake = key.AddComponent<BebrasWakeUp>();
		keyWake.target = beaver.transform;
		keyWake.active = false;
		pelke.keyPart = key;

		GameObject boards = Build.Obj("boards", null, typeof(Animator));
		boards.transform.position = new Vector3(52f, 0f, 0f);
		GameObject wall = Build.Obj("wall (house)", null);
		wall.transform.position = new Vector3(55f, 1.5f, 0f);
		wall.AddComponent<BoxCollider>().size = new Vector3(0.5f, 3f, 4f);
		GameObject floor = Build.Obj("Action_PelkeFloor", null);
		Action_PelkeFloor floorAction = floor.AddComponent<Action_PelkeFloor>();
		floorAction.keyPart = key;
		floorAction.boards = boards;
		floorAction.wall = wall;
		floorAction.wakeUpTrigger = chase;
		TriggerCommands floorTrigger = CommandTrigger("trigger (floor)", null, new Vector3(52f, 1f, 0f), new Vector3(2f, 3f, 4f));
		floorTrigger.target1 = floor;
		floorTrigger.command1 = TriggerCommands.commEnum.Execute;

		ChaserTrap("Trap", new Vector3(70f, 0.5f, 0f));

		TriggerCommands escape = CommandTrigger("trigger (bebras escape)", null, new Vector3(80f, 1f, 0f), new Vector3(1f, 3f, 4f));
		escape.target1 = calm;
		escape.command1 = TriggerCommands.commEnum.Execute;

		FinishFlag("flag-l9", new Vector3(90f, 0f, 0f));
		FinishFlag("flag-l10", new Vector3(100f, 0f, 0f));
		FinishTrigger finish = FinishFlag("flag-l11", new Vector3(110f, 0f, 0f));
		finish.checkForKey = true;
		finish.keyPart = key;
	}

	/// <summary>
	/// A key or card (an inventory item, tagged Key or Card) and the gate it opens: the Use button in the gate's trigger,
	/// with the item carried, gives the item up and takes the gate away.
	/// </summary>
	static void KeyGate(string item, string tag, string trigger, string gate, float itemX, float gateX)
	{
		GameObject key = Build.Obj(item, null);
		key.tag = tag;
		key.transform.position = new Vector3(itemX, 1f, 0f);
		SphereCollider touch = key.AddComponent<SphereCollider>();
		touch.isTrigger = true;
		touch.radius = 0.5f;
		key.AddComponent<InventoryItem>();

		GameObject door = Build.Obj(gate, null, typeof(Enabler));
		door.transform.position = new Vector3(gateX, 1.5f, 0f);
		door.AddComponent<BoxCollider>().size = new Vector3(0.5f, 3f, 4f);

		TriggerCommands use = CommandTrigger(trigger, null, new Vector3(gateX - 1.5f, 1f, 0f), new Vector3(2f, 3f, 4f));
		use.useButton = true;
		use.condition.check = true;
		use.condition.inventoryItem = key;
		use.condition.itemCommand = TriggerCommands.commEnum.Remove;
		use.target1 = door;
		use.command1 = TriggerCommands.commEnum.Disable;
	}

	// The calm (Action_PelkeSound_01) and chase (Action_PelkeSound_00) sound swaps of a chase scene.
	static void SoundSwaps(string calmName, string chaseName, GameObject bgFx, GameObject breath, GameObject run, GameObject roar, out GameObject calm, out GameObject chase)
	{
		calm = Build.Obj(calmName, null);
		Action_PelkeSound_01 calmSounds = calm.AddComponent<Action_PelkeSound_01>();
		calmSounds.soundBgFx = bgFx;
		calmSounds.soundBgMusic = LevelParts.scene;
		calmSounds.soundRun = run;
		calmSounds.soundBreath = breath;
		calmSounds.soundRoar = roar;

		chase = Build.Obj(chaseName, null);
		Action_PelkeSound_00 chaseSounds = chase.AddComponent<Action_PelkeSound_00>();
		chaseSounds.soundBgFx = bgFx;
		chaseSounds.soundBgMusic = LevelParts.scene;
		chaseSounds.soundRun = run;
		chaseSounds.soundBreath = breath;
		chaseSounds.soundRoar = roar;
	}
}
