/*
 * The fabrikas scene's own part (levels FABRIKAS, FABRIKAS_2, FABRIKAS_3; the shared part is in
 * LevelScene.cs): FabrikasScene with the intro sound of level 1, the coin guides, enemy groups and
 * flags of each level, the start markers of levels 2 and 3, and the blue card whose reader opens
 * the door (dor) at x 22. Level 1 runs along +x from 0 through the door; level 2 runs back along -x
 * from 100; level 3 starts at 10 before the door, found open.
 */
using UnityEngine;

public static partial class Scenes
{
	static void Fabrikas()
	{
		PlacePlayers(new Vector3(0f, 0.1f, 0f), new Vector3(0f, 90f, 0f));

		LevelStretch((int)Registry.Levels.FABRIKAS, new Vector3(0f, 0f, 0f), Vector3.right, 4, true);
		LevelStretch((int)Registry.Levels.FABRIKAS_2, new Vector3(100f, 0f, 0f), Vector3.left, 4, true);
		LevelStretch((int)Registry.Levels.FABRIKAS_3, new Vector3(10f, 0f, 0f), Vector3.right, 4, true);
		PlayerStart("player-start-pst-l11", new Vector3(100f, 0.1f, 0f), new Vector3(0f, 270f, 0f));
		PlayerStart("player-start-pst-l12", new Vector3(10f, 0.1f, 0f), new Vector3(0f, 90f, 0f));

		Door door = LevelDoor("durys", new Vector3(22f, 1.5f, 0f), new Vector3(0f, 3f, 0f));
		CardAndReader("blue_card", "trigger (blue_card)", new Vector3(16f, 1f, 0f), new Vector3(20f, 1f, 0f), door);

		// The factory's start-up sound, shown (and so played) at the start of level 1.
		GameObject introSound = LevelSound("sound (intro)", null, 5f, false);
		introSound.AddComponent<PlayOnEnable>();
		introSound.SetActive(false);

		// Last, so the door has taken its place (Door.Start) before level 3 opens it.
		FabrikasScene fabrikas = LevelScript<FabrikasScene>();
		fabrikas.frontBg = Build.Obj("front-bg", null);
		fabrikas.introSound = introSound;
		fabrikas.dor = door;
	}
}
