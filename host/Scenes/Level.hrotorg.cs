/*
 * The hrotorg scene's own part (levels HROTORG, HROTORG_2, HROTORG_3; the shared part is in
 * LevelScene.cs): HrotorgScene with the ending cut-scene ("intro", its CutScene on the "camera"
 * child), the coin guides, enemy groups and flags of each level, the start markers of levels 2 and
 * 3, the scene's sounds, and the boss of level 3: Hrothorg (HrothorgCtrl), hidden until the player
 * passes trigger-hrothorg at x 84; then he drops in behind the player and chases along the way,
 * turning with it at the axis triggers (x 100: along -z; z -30: along +x again), the chase sounds
 * swapping in (Action_HrotorgSound_00). The thrown orange (or the player) hitting him shrinks him
 * into a chicken, the calm sounds come back (Action_HrotorgSound_01), and five seconds later his
 * finish trigger (finish-hrothorg, under Enemies-l28) ends the level; level 3's own flag stays
 * hidden. Levels 1 and 2 run along +x from 0 and from 40.
 */
using UnityEngine;

public static partial class Scenes
{
	static void Hrotorg()
	{
		PlacePlayers(new Vector3(0f, 0.1f, 0f), new Vector3(0f, 90f, 0f));

		LevelStretch((int)Registry.Levels.HROTORG, new Vector3(0f, 0f, 0f), Vector3.right, 4, true);
		LevelStretch((int)Registry.Levels.HROTORG_2, new Vector3(40f, 0f, 0f), Vector3.right, 4, true);
		PlayerStart("player-start-pst-l28", new Vector3(40f, 0.1f, 0f), new Vector3(0f, 90f, 0f));
		PlayerStart("player-start-pst-l29", new Vector3(80f, 0.1f, 0f), new Vector3(0f, 90f, 0f));

		// Level 3: the coins lie after the first turn, along -z.
		CoinGuides("Coins-l28", CoinGuide.axisEnum.Z, false,
			new Vector3(100f, 1f, -6f), new Vector3(100f, 1f, -10f), new Vector3(100f, 1f, -14f),
			new Vector3(100f, 1f, -18f), new Vector3(100f, 1f, -22f));
		GameObject enemies = Build.Obj("Enemies-l28", null);
		FinishFlag("flag-l28", new Vector3(130f, 0f, -30f));
		BossTurn("axis-l28-0", new Vector3(100f, 1f, 0f), 180f, true);
		BossTurn("axis-l28-1", new Vector3(100f, 1f, -30f), 90f, false);

		// The scene's music and sounds; FinishTrigger silences the scene's and "sound (bg)".
		AudioSource music = LevelParts.scene.AddComponent<AudioSource>();
		music.clip = Build.Clip("music", 60f);
		music.loop = true;
		music.Play();
		GameObject sounds = Build.Obj("sounds", null);
		GameObject bgFx = LevelSound("sound (bg fx)", sounds, 20f, true);
		GameObject bgMusic = LevelSound("sound (bg)", sounds, 60f, true);
		GameObject breath = LevelSound("sound (hrothorg breath)", sounds, 4f, true);
		GameObject run = LevelSound("sound (hrothorg run)", sounds, 10f, true);
		GameObject nooo = LevelSound("sound (nooo)", sounds, 2f, false);
		GameObject cluck = LevelSound("sound (chicken)", sounds, 1f, false);
		foreach (GameObject playing in new[] { bgFx, bgMusic, breath })
			playing.GetComponent<AudioSource>().Play();

		// Hrothorg: big (he shrinks to scale 1 when hit), on the boss layer his rays leave out,
		// moving along x. He waits 10 below his place: Enable lifts him by 10 (where the game lets
		// him drop), as the engine stand-in has no gravity.
		GameObject boss = Build.Obj("hrothorg", null, typeof(Rigidbody), typeof(EnemyBody));
		boss.transform.position = new Vector3(72f, -10f, 0f);
		boss.transform.localScale = new Vector3(2f, 2f, 2f);
		boss.layer = 14;
		CapsuleCollider body = boss.AddComponent<CapsuleCollider>();
		body.center = new Vector3(0f, 1f, 0f);
		body.height = 2f;
		body.radius = 0.5f;
		boss.AddComponent<AudioSource>().clip = Build.Clip("hrothorg roar", 2f);
		HrothorgCtrl hrothorg = boss.AddComponent<HrothorgCtrl>();
		hrothorg.moveAxis = "X";
		GameObject chicken = Build.Obj("chicken", null);
		chicken.SetActive(false);
		hrothorg.chicken = chicken;

		GameObject finish = Build.Obj("finish-hrothorg", enemies);
		finish.transform.position = new Vector3(120f, 0f, -30f);
		hrothorg.finishTrigger = finish;
		finish.AddComponent<FinishTrigger>();

		Action_HrotorgSound_00 chase = Build.Obj("Action_HrotorgSound_00", null).AddComponent<Action_HrotorgSound_00>();
		chase.soundBgFx = bgFx;
		chase.soundBgMusic = bgMusic;
		chase.soundRun = run;
		chase.soundBreath = breath;
		chase.soundRoar = boss;
		Action_HrotorgSound_01 calm = Build.Obj("Action_HrotorgSound_01", null).AddComponent<Action_HrotorgSound_01>();
		calm.soundBgFx = bgFx;
		calm.soundBgMusic = bgMusic;
		calm.soundRun = run;
		calm.soundBreath = breath;
		calm.soundRoar = boss;
		calm.soundNooo = nooo;
		calm.soundChicken = cluck;
		hrothorg.swapSound = calm.gameObject;

		// Passing it shows Hrothorg, sets him running and swaps the chase sounds in, once.
		TriggerCommands wake = CommandTrigger("trigger-hrothorg", enemies, new Vector3(84f, 1f, 0f), new Vector3(1f, 3f, 4f));
		wake.target1 = boss;
		wake.command1 = TriggerCommands.commEnum.Enable;
		wake.target2 = boss;
		wake.command2 = TriggerCommands.commEnum.Activate;
		wake.target3 = chase.gameObject;
		wake.command3 = TriggerCommands.commEnum.Execute;
		wake.triggerCommand = TriggerCommands.commEnum.Disable;

		HrotorgScene hrotorg = LevelScript<HrotorgScene>();
		hrotorg.hrothorg = boss;
		hrotorg.cam = LevelParts.camera;
		hrotorg.frontBg = Build.Obj("front-bg", null);
		hrotorg.intro = CameraCutScene(20f);
	}

	// An axis trigger at a corner of the way: facing (y angle) the new way, it turns the player
	// and Hrothorg onto it.
	static AxisTrigger BossTurn(string name, Vector3 position, float facing, bool toRight)
	{
		GameObject go = Build.Obj(name, null);
		go.transform.position = position;
		go.transform.eulerAngles = new Vector3(0f, facing, 0f);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(2f, 3f, 2f);
		AxisTrigger turn = go.AddComponent<AxisTrigger>();
		turn.toRight = toRight;
		return turn;
	}
}
