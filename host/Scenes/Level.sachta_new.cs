/*
 * The sachta_new scene's own part (levels SACHTA .. SACHTA_4; the shared part is in LevelScene.cs):
 * SachtaScene with the talking heads of level 1, the coin guides, enemy groups and flags of each
 * level, the start markers of levels 2-4 and their start arrows. The mine runs along +x: level 1
 * from 0, level 2 from 40, level 3 from 80, level 4 from 120, each 30 long.
 * Below: the helpers the scenes sachta_new, ola, fabrikas, fabrikas02, sapnas02 and hrotorg share.
 */
using UnityEngine;

public static partial class Scenes
{
	static void Sachta_new()
	{
		PlacePlayers(new Vector3(0f, 0.1f, 0f), new Vector3(0f, 90f, 0f));

		LevelStretch((int)Registry.Levels.SACHTA, new Vector3(0f, 0f, 0f), Vector3.right, 4, true);
		for (int l = 3; l <= 5; l++)
		{
			Vector3 start = new Vector3(40f * (l - 2), 0f, 0f);
			LevelStretch(l, start, Vector3.right, 4, true);
			// The level's start marker (player-start-pst-l4 .. l6) and the arrow shown there.
			PlayerStart("player-start-pst-l" + (l + 1), start + new Vector3(0f, 0.1f, 0f), new Vector3(0f, 90f, 0f));
			Build.Obj("start arrow" + (l + 1), null).transform.position = start + new Vector3(0f, 3f, 0f);
		}

		// The miners' heads talk to the player at the start of level 1 (a 6 s voice).
		GameObject heads = LevelSound("talking-heads", null, 6f, false);
		heads.AddComponent<PlayOnEnable>();
		heads.SetActive(false);

		SachtaScene sachta = LevelScript<SachtaScene>();
		sachta.cam = LevelParts.camera;
		sachta.frontBg = Build.Obj("front-bg", null);
		sachta.talkingHeads = heads;
	}

	// ---- helpers the scenes sachta_new, ola, fabrikas, fabrikas02, sapnas02, hrotorg share ----

	/// <summary>
	/// A level's stretch of way from start along direction (one axis): its coin guides (Coins-lN,
	/// on the direction's axis), its enemy group (Enemies-lN) when the scene script switches one,
	/// and its flag (flag-lN) with the finish trigger 30 along.
	/// </summary>
	static void LevelStretch(int level, Vector3 start, Vector3 direction, int coins, bool enemies)
	{
		CoinGuide.axisEnum axis = direction.x != 0f ? CoinGuide.axisEnum.X : CoinGuide.axisEnum.Z;
		Vector3[] positions = new Vector3[coins];
		for (int i = 0; i < coins; i++)
			positions[i] = start + direction * (4f + 3f * i) + Vector3.up;
		CoinGuides("Coins-l" + level, axis, direction.x + direction.z > 0f, positions);
		if (enemies)
			Build.Obj("Enemies-l" + level, null);
		FinishFlag("flag-l" + level, start + direction * 30f);
	}

	/// <summary>
	/// A sound of the scene: an AudioSource with a silent clip of that length.
	/// </summary>
	static GameObject LevelSound(string name, GameObject parent, float seconds, bool loop)
	{
		GameObject go = Build.Obj(name, parent);
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = Build.Clip(name, seconds);
		source.loop = loop;
		return go;
	}

	/// <summary>
	/// A cut-scene object ("intro", inactive): its "camera" child holds the cut-scene camera, the
	/// CutScene and the clip's events (Skip shown after 1 s, the end after length seconds).
	/// </summary>
	static GameObject CameraCutScene(float length)
	{
		GameObject intro = Build.Obj("intro", null);
		GameObject camera = Build.Obj("camera", intro, typeof(Camera), typeof(CutScene));
		camera.AddComponent<CutSceneClip>().length = length;
		intro.SetActive(false);
		return intro;
	}

	/// <summary>
	/// A door (Door with its CommandData) that opens by offset over a second.
	/// </summary>
	static Door LevelDoor(string name, Vector3 position, Vector3 offset)
	{
		GameObject go = Build.Obj(name, null);
		go.transform.position = position;
		go.AddComponent<BoxCollider>().size = new Vector3(0.5f, 3f, 4f);
		Door door = go.AddComponent<Door>();
		door.commData = go.AddComponent<CommandData>();
		door.commData.position = offset;
		door.commData.tweenTime = 1f;
		return door;
	}

	/// <summary>
	/// A card to pick up (InventoryItem, tag "Card") and the trigger where the Use button spends it
	/// to open the door.
	/// </summary>
	static GameObject CardAndReader(string card, string reader, Vector3 cardPosition, Vector3 readerPosition, Door door)
	{
		GameObject item = Build.Obj(card, null);
		item.tag = "Card";
		item.transform.position = cardPosition;
		SphereCollider touch = item.AddComponent<SphereCollider>();
		touch.isTrigger = true;
		touch.radius = 0.5f;
		item.AddComponent<InventoryItem>();

		TriggerCommands trigger = CommandTrigger(reader, null, readerPosition, new Vector3(2f, 3f, 4f));
		trigger.useButton = true;
		trigger.condition.check = true;
		trigger.condition.inventoryItem = item;
		trigger.condition.itemCommand = TriggerCommands.commEnum.Remove;
		trigger.target1 = door.gameObject;
		trigger.command1 = TriggerCommands.commEnum.Open;
		return item;
	}
}

/// <summary>
/// Stands in for AudioSource.playOnAwake (which the engine stand-in lacks): the source plays each
/// time its object is shown.
/// </summary>
public class PlayOnEnable : MonoBehaviour
{
	void OnEnable()
	{
		GetComponent<AudioSource>().Play();
	}
}
