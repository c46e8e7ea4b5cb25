/*
 * The sapnas02 scene's own part (levels SAPNAS, SAPNAS_2; the shared part is in LevelScene.cs):
 * SapnasScene with the intro cut-scene of level 1 ("intro", its CutScene on the "camera" child),
 * the coin guides, enemy groups and flags of each level, and the start marker of level 2. Level 1
 * runs along +x from 0; level 2 runs back along -x from 80.
 */
using UnityEngine;

public static partial class Scenes
{
	static void Sapnas02()
	{
		PlacePlayers(new Vector3(0f, 0.1f, 0f), new Vector3(0f, 90f, 0f));

		LevelStretch((int)Registry.Levels.SAPNAS, new Vector3(0f, 0f, 0f), Vector3.right, 4, true);
		LevelStretch((int)Registry.Levels.SAPNAS_2, new Vector3(80f, 0f, 0f), Vector3.left, 4, true);
		PlayerStart("player-start-pst-l26", new Vector3(80f, 0.1f, 0f), new Vector3(0f, 270f, 0f));

		SapnasScene sapnas = LevelScript<SapnasScene>();
		sapnas.cam = LevelParts.camera;
		sapnas.frontBg = Build.Obj("front-bg", null);
		sapnas.intro = CameraCutScene(25f);
	}
}
