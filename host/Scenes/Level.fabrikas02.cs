/*
 * The fabrikas02 scene's own part (levels FABRIKAS_4, FABRIKAS_5, FABRIKAS_6; the shared part is in
 * LevelScene.cs): Fabrikas2Scene with the intro sound of level 1, the coin guides, enemy groups and
 * flags of each level, the start markers of levels 2 and 3, the blue card (with its arrow) whose
 * reader opens durys003 at x 22, the system switch at x 26, and the red card (by the movable box)
 * whose reader opens the last door (dor) at x 50. The way runs along +x: level 1 from 0, level 2
 * from 24 (past durys003), level 3 from 52 (past both doors).
 */
using UnityEngine;

public static partial class Scenes
{
	static void Fabrikas02()
	{
		PlacePlayers(new Vector3(0f, 0.1f, 0f), new Vector3(0f, 90f, 0f));

		LevelStretch((int)Registry.Levels.FABRIKAS_4, new Vector3(0f, 0f, 0f), Vector3.right, 4, true);
		LevelStretch((int)Registry.Levels.FABRIKAS_5, new Vector3(24f, 0f, 0f), Vector3.right, 4, true);
		LevelStretch((int)Registry.Levels.FABRIKAS_6, new Vector3(52f, 0f, 0f), Vector3.right, 4, true);
		PlayerStart("player-start-pst-l14", new Vector3(24f, 0.1f, 0f), new Vector3(0f, 90f, 0f));
		PlayerStart("player-start-pst-l15", new Vector3(52f, 0.1f, 0f), new Vector3(0f, 90f, 0f));

		Door blueDoor = LevelDoor("durys003", new Vector3(22f, 1.5f, 0f), new Vector3(0f, 3f, 0f));
		GameObject blueCard = CardAndReader("blue_card", "trigger (blue_card)", new Vector3(16f, 1f, 0f), new Vector3(20f, 1f, 0f), blueDoor);
		GameObject arrow = Build.Obj("arrow-blue_card", null);
		arrow.transform.position = new Vector3(16f, 3f, 0f);

		// The machines' switch of level 1, with its arrow and attention mark.
		TriggerCommands switchSounds = CommandTrigger("trigger (switch+sounds)", null, new Vector3(26f, 1f, 0f), new Vector3(2f, 3f, 4f));
		switchSounds.useButton = true;
		switchSounds.target1 = LevelSound("sound (machines)", null, 3f, true).AddComponent<Sound>().gameObject;
		switchSounds.command1 = TriggerCommands.commEnum.Switch;
		Build.Obj("arow-sys_switcher", null).transform.position = new Vector3(26f, 3f, 0f);
		Build.Obj("attention-switch-last-lvl", null).transform.position = new Vector3(26f, 4f, 0f);

		Door redDoor = LevelDoor("durys005", new Vector3(50f, 1.5f, 0f), new Vector3(0f, 3f, 0f));
		CardAndReader("Card (red)", "trigger (red_card)", new Vector3(40f, 1f, 0f), new Vector3(48f, 1f, 0f), redDoor);
		PitBox("movable_0", new Vector3(44f, 0.5f, 0f));

		GameObject introSound = LevelSound("sound (intro)", null, 5f, false);
		introSound.AddComponent<PlayOnEnable>();
		introSound.SetActive(false);

		// Last, so the doors have taken their places (Door.Start) before levels 2 and 3 open them.
		Fabrikas2Scene fabrikas = LevelScript<Fabrikas2Scene>();
		fabrikas.frontBg = Build.Obj("front-bg", null);
		fabrikas.introSound = introSound;
		fabrikas.blueCard = blueCard;
		fabrikas.arrowToBlueCard = arrow;
		fabrikas.dor = redDoor;
	}
}
