/*
 * The mishkas03 scene's own part (levels MISKAS, MISKAS_2, MISKAS_3; the shared part is in
 * LevelScene.cs): MiskasScene, the coin guides, enemy groups and flags of each level (the flags
 * want the key part), the start markers of levels 2 and 3, and the sleeping bear (Meska) by the key
 * part: taking the key (Action_Miskas_Bear_WakeUp_10) or stepping by him (MeskaWakeUp) wakes him,
 * the chase sounds swap in (Action_MiskasSound_00), a log makes him crawl (MeskaCrawl), a trap
 * stuns him, and past the trap the calm sounds come back (Action_MiskasSound_01, also his swap
 * sound when he catches the player). The way runs along +x: start 0, key 30, bear 24, log 50,
 * trap 60, escape 75, finish 90.
 */
using UnityEngine;

public static partial class Scenes
{
	static void Mishkas03()
	{
		PlacePlayers(new Vector3(0f, 0.1f, 0f), new Vector3(0f, 90f, 0f));

		MiskasScene miskas = LevelScript<MiskasScene>();
		LevelParts.scene.AddComponent<AudioSource>();

		CoinGuides("Coins-l6", CoinGuide.axisEnum.X, true,
			new Vector3(6f, 1f, 0f), new Vector3(8f, 1f, 0f), new Vector3(10f, 1f, 0f),
			new Vector3(64f, 1f, 0f), new Vector3(66f, 1f, 0f));
		CoinGuides("Coins-l7", CoinGuide.axisEnum.X, true,
			new Vector3(-14f, 1f, 0f), new Vector3(-10f, 1f, 0f), new Vector3(12f, 1f, 0f),
			new Vector3(70f, 1f, 0f));
		CoinGuides("Coins-l8", CoinGuide.axisEnum.X, true,
			new Vector3(-34f, 1f, 0f), new Vector3(-30f, 1f, 0f), new Vector3(14f, 1f, 0f),
			new Vector3(68f, 1f, 0f), new Vector3(72f, 1f, 0f));
		for (int l = 6; l <= 8; l++)
			Build.Obj("Enemies-l" + l, null);
		PlayerStart("player-start-pst-l8", new Vector3(-20f, 0.1f, 0f), new Vector3(0f, 90f, 0f));
		PlayerStart("player-start-pst-l9", new Vector3(-40f, 0.1f, 0f), new Vector3(0f, 90f, 0f));

		// Forest sounds, FinishTrigger silences the first three at the end of levels 6-8.
		GameObject sounds = Build.Obj("sounds", null);
		GameObject bgFx = ChaseSound("sound (bg fx)", sounds, 20f, true, true);
		GameObject bgMusic = ChaseSound("sound (bg music)", sounds, 60f, true, true);
		GameObject breath = ChaseSound("sound (meska breath)", sounds, 4f, true, true);
		GameObject run = ChaseSound("sound (meska run)", sounds, 10f, true, false);
		GameObject roar = ChaseSound("sound (meska roar)", sounds, 2f, false, false);

		GameObject calm = Build.Obj("Action_MiskasSound_01", null);
		Action_MiskasSound_01 calmSounds = calm.AddComponent<Action_MiskasSound_01>();
		calmSounds.soundBgFx = bgFx;
		calmSounds.soundBgMusic = bgMusic;
		calmSounds.soundRun = run;
		calmSounds.soundBreath = breath;

		GameObject chase = Build.Obj("Action_MiskasSound_00", null);
		Action_MiskasSound_00 chaseSounds = chase.AddComponent<Action_MiskasSound_00>();
		chaseSounds.soundBgFx = bgFx;
		chaseSounds.soundBgMusic = bgMusic;
		chaseSounds.soundRun = run;
		chaseSounds.soundBreath = breath;
		chaseSounds.soundRoar = roar;

		GameObject bear = Chaser("Meska", new Vector3(24f, 0f, 0f), 0.8f);
		Meska meska = bear.AddComponent<Meska>();
		meska._activeAxis = Meska.axisEnum.X;
		meska.key = bear.transform.Find("key").gameObject;
		meska.swapSound = calm;
		miskas.meska = bear;

		GameObject wake = Build.Obj("Action_Miskas_Bear_WakeUp_10", null);
		wake.AddComponent<Action_Miskas_Bear_WakeUp_10>().target = bear;

		GameObject key = KeyPart(new Vector3(30f, 1f, 0f));
		InventoryItem item = key.GetComponent<InventoryItem>();
		item.pickUpTarget = wake;
		item.pickUpCommand = InventoryItem.commEnum.Execute;
		miskas.keyPart = key;

		TriggerCommands wakeZone = CommandTrigger("MeskaWakeUp", null, new Vector3(30f, 1f, 0f), new Vector3(4f, 3f, 4f));
		wakeZone.gameObject.AddComponent<MeskaWakeUp>().target = bear.transform;
		wakeZone.target1 = chase;
		wakeZone.command1 = TriggerCommands.commEnum.Execute;

		GameObject log = Build.Obj("MeskaCrawl", null);
		log.transform.position = new Vector3(50f, 1f, 0f);
		BoxCollider logBox = log.AddComponent<BoxCollider>();
		logBox.isTrigger = true;
		logBox.size = new Vector3(3f, 2f, 4f);
		log.AddComponent<MeskaCrawl>().target = bear.transform;

		ChaserTrap("Trap", new Vector3(60f, 0.5f, 0f));

		TriggerCommands escape = CommandTrigger("trigger (bear escape)", null, new Vector3(75f, 1f, 0f), new Vector3(1f, 3f, 4f));
		escape.target1 = calm;
		escape.command1 = TriggerCommands.commEnum.Execute;

		string[] flags = { "flag-l6", "flag-l7", "flag-l8" };
		for (int i = 0; i < flags.Length; i++)
		{
			FinishTrigger finish = FinishFlag(flags[i], new Vector3(90f + 10f * i, 0f, 0f));
			finish.checkForKey = true;
			finish.keyPart = key;
		}
	}

	// ---- helpers the chaser scenes (mishkas03, pelke, namas) share ----

	/// <summary>
	/// A chaser's body: Rigidbody, a solid capsule the player bumps into, an Animator, and the key
	/// it carries home ("key", shown while it returns with the player's key).
	/// </summary>
	static GameObject Chaser(string name, Vector3 position, float radius)
	{
		GameObject chaser = Build.Obj(name, null, typeof(Rigidbody), typeof(EnemyBody), typeof(Animator));
		chaser.transform.position = position;
		CapsuleCollider body = chaser.AddComponent<CapsuleCollider>();
		body.center = new Vector3(0f, 1f, 0f);
		body.height = 2f;
		body.radius = radius;
		Build.Obj("key", chaser).transform.localPosition = new Vector3(0f, 2.5f, 0f);
		return chaser;
	}

	/// <summary>
	/// The key part the chaser guards ("raktas (part)"): an inventory item taken on touch, with its
	/// "attention" marker.
	/// </summary>
	static GameObject KeyPart(Vector3 position)
	{
		GameObject key = Build.Obj("raktas (part)", null);
		key.tag = "Key";
		key.transform.position = position;
		SphereCollider touch = key.AddComponent<SphereCollider>();
		touch.isTrigger = true;
		touch.radius = 0.5f;
		key.AddComponent<InventoryItem>();
		Build.Obj("attention", key).transform.localPosition = new Vector3(0f, 1.5f, 0f);
		return key;
	}

	/// <summary>
	/// A trap on the chase way: a trigger tagged "Trap" that stuns a chaser running into it.
	/// </summary>
	static GameObject ChaserTrap(string name, Vector3 position)
	{
		GameObject trap = Build.Obj(name, null, typeof(TrapTrigger));
		trap.tag = "Trap";
		trap.transform.position = position;
		BoxCollider box = trap.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(1f, 1f, 4f);
		return trap;
	}

	/// <summary>
	/// A sound of the scene: an AudioSource with a silent clip, playing from the start or not.
	/// </summary>
	static GameObject ChaseSound(string name, GameObject parent, float seconds, bool loop, bool playing)
	{
		GameObject go = LevelSound(name, parent, seconds, loop);
		if (playing)
			go.GetComponent<AudioSource>().Play();
		return go;
	}
}
