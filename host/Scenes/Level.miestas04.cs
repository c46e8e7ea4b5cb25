/*
 * The miestas04 scene's own part (levels MIESTAS and MIESTAS_2; the shared part is in
 * LevelScene.cs): MiestasScene with its intro cut-scene, the coin guides, enemies, chest and flag of
 * each level, the start marker of level 2, the tutorial triggers that level 2 switches off, and the
 * gates that the Use button opens from their switch.
 */
using UnityEngine;

public static partial class Scenes
{
	static void Miestas04()
	{
		// Level 1 starts here, facing along +x; level 2 starts at player-start-pst-l2, going back.
		PlacePlayers(new Vector3(0f, 0.1f, 0f), new Vector3(0f, 90f, 0f));

		MiestasScene miestas = LevelScript<MiestasScene>();
		miestas.cam = LevelParts.camera;
		miestas.frontBg = Build.Obj("front-bg", null);
		miestas.toMakeSaraRun = Build.Obj("sara-run", null);

		GameObject intro = Build.Obj("intro", null, typeof(CutScene));
		intro.AddComponent<CutSceneClip>().length = 30f;
		intro.SetActive(false);
		miestas.intro = intro;

		CoinGuides("Coins-l0", CoinGuide.axisEnum.X, true,
			new Vector3(4f, 1f, 0f), new Vector3(6f, 1f, 0f), new Vector3(8f, 1f, 0f),
			new Vector3(10f, 1f, 0f), new Vector3(12f, 1f, 0f));
		CoinGuides("Coins-l1", CoinGuide.axisEnum.Z, false,
			new Vector3(36f, 1f, 0f), new Vector3(32f, 1f, 0f), new Vector3(28f, 1f, 0f),
			new Vector3(24f, 1f, 0f));
		miestas.enemies = Build.Obj("Enemies-l1", null);
		Build.Obj("Chest-l1", null);
		FinishFlag("flag-l0", new Vector3(30f, 0f, 0f));
		FinishFlag("flag-l1", new Vector3(-20f, 0f, 0f));
		PlayerStart("player-start-pst-l2", new Vector3(40f, 0.1f, 0f), new Vector3(0f, 270f, 0f));

		GameObject triggers = Build.Obj("Triggers", null);
		CommandTrigger("trigger (I need to warm up)", triggers, new Vector3(2f, 1f, 0f), new Vector3(1f, 3f, 4f));
		CommandTrigger("trigger (jump)", triggers, new Vector3(14f, 1f, 0f), new Vector3(1f, 3f, 4f));
		CommandTrigger("trigger-arrow-disable", triggers, new Vector3(20f, 1f, 0f), new Vector3(1f, 3f, 4f));
		CommandTrigger("trigger-arrow-enable", triggers, new Vector3(16f, 1f, 0f), new Vector3(1f, 3f, 4f));
		Build.Obj("attention-restaurant-jump", null);
		Build.Obj("attention-dor-switch", null);
		Build.Obj("arrow", null);

		// The gates close the way at x 24; the Use button at their switch opens them.
		GameObject gates = Build.Obj("gates", null);
		gates.transform.position = new Vector3(24f, 1.5f, 0f);
		gates.AddComponent<BoxCollider>().size = new Vector3(0.5f, 3f, 4f);
		GameObject gatesSwitch = Build.Obj("gates-switch", null);
		gatesSwitch.AddComponent<Disabler>().targets = new[] { gates };
		TriggerCommands openGates = CommandTrigger("trigger (open_gates)", triggers, new Vector3(22f, 1f, 0f), new Vector3(2f, 3f, 4f));
		openGates.useButton = true;
		openGates.target1 = gatesSwitch;
		openGates.command1 = TriggerCommands.commEnum.Disable;
	}
}
