/*
 * The ola scene's own part (levels OLA, OLA_2, OLA_3; the shared part is in LevelScene.cs): OlaScene,
 * the coin guides and flags of each level (the cave has no enemy groups), the start markers of
 * levels 2 and 3, and the pits: in level 1 the player pushes box0 into the pit at x 15 and it
 * settles there (Action_OlaPit_0); in level 2 stepping to the pits at x 50 and 60 drops a box into
 * each (Action_OlaPit_11, Action_OlaPit_12). The cave runs along +x: level 1 from 0, level 2 from
 * 40, level 3 from 80.
 */
using UnityEngine;

public static partial class Scenes
{
	static void Ola()
	{
		PlacePlayers(new Vector3(0f, 0.1f, 0f), new Vector3(0f, 90f, 0f));

		LevelStretch((int)Registry.Levels.OLA, new Vector3(0f, 0f, 0f), Vector3.right, 4, false);
		LevelStretch((int)Registry.Levels.OLA_2, new Vector3(40f, 0f, 0f), Vector3.right, 4, false);
		LevelStretch((int)Registry.Levels.OLA_3, new Vector3(80f, 0f, 0f), Vector3.right, 5, false);
		PlayerStart("player-start-pst-l23", new Vector3(40f, 0.1f, 0f), new Vector3(0f, 90f, 0f));
		PlayerStart("player-start-pst-l24", new Vector3(80f, 0.1f, 0f), new Vector3(0f, 90f, 0f));

		// Level 1: the box pushed into the pit is swapped for one resting in it, and a wall closes
		// the way back.
		GameObject box = PitBox("box0", new Vector3(11f, 0.5f, 0f));
		Action_OlaPit_0 pit0 = Build.Obj("Action_OlaPit_0", null).AddComponent<Action_OlaPit_0>();
		pit0.box = box;
		pit0.boxToSwap = PitBox("box0-in-pit", new Vector3(15f, -0.5f, 0f));
		pit0.wall = PitWall("wall0", new Vector3(13f, 1.5f, 0f));
		TriggerCommands into0 = CommandTrigger("pit0-trigger", null, new Vector3(15f, -0.5f, 0f), new Vector3(2f, 1f, 4f));
		into0.activator = box;
		into0.activatorTag = "";
		into0.target1 = pit0.gameObject;
		into0.command1 = TriggerCommands.commEnum.Execute;

		// Level 2: a box falls into the pit ahead as the player comes near and a wall closes the way
		// back; at the second pit the wall beyond it goes.
		Action_OlaPit_11 pit11 = Build.Obj("Action_OlaPit_11", null).AddComponent<Action_OlaPit_11>();
		pit11.boxToSwap = PitBox("box11", new Vector3(50f, -0.5f, 0f));
		pit11.wall = PitWall("wall11", new Vector3(46f, 1.5f, 0f));
		TriggerCommands near11 = CommandTrigger("pit11-trigger", null, new Vector3(48f, 1f, 0f), new Vector3(1f, 3f, 4f));
		near11.target1 = pit11.gameObject;
		near11.command1 = TriggerCommands.commEnum.Execute;

		Action_OlaPit_12 pit12 = Build.Obj("Action_OlaPit_12", null).AddComponent<Action_OlaPit_12>();
		pit12.boxToSwap = PitBox("box12", new Vector3(60f, -0.5f, 0f));
		pit12.wall = PitWall("wall12", new Vector3(56f, 1.5f, 0f));
		pit12.wallToDisable = PitWall("wall12-old", new Vector3(64f, 1.5f, 0f));
		TriggerCommands near12 = CommandTrigger("pit12-trigger", null, new Vector3(58f, 1f, 0f), new Vector3(1f, 3f, 4f));
		near12.target1 = pit12.gameObject;
		near12.command1 = TriggerCommands.commEnum.Execute;

		LevelScript<OlaScene>();
	}

	// A pushable box: solid, with its Rigidbody.
	static GameObject PitBox(string name, Vector3 position)
	{
		GameObject box = Build.Obj(name, null, typeof(Rigidbody));
		box.transform.position = position;
		box.AddComponent<BoxCollider>().size = Vector3.one;
		return box;
	}

	static GameObject PitWall(string name, Vector3 position)
	{
		GameObject wall = Build.Obj(name, null);
		wall.transform.position = position;
		wall.AddComponent<BoxCollider>().size = new Vector3(0.5f, 3f, 4f);
		return wall;
	}
}
