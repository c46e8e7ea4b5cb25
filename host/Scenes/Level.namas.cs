/*
 * The namas scene's own part (levels NAMAS, NAMAS_2, NAMAS_3; the shared part is in LevelScene.cs):
 * NamasScene with its music (its own AudioSource) and the house sound "sound (bg)", the coin guides,
 * enemy groups and flags of each level (the flags want the key part), the start markers of levels 2
 * (the way back, facing -x) and 3, the blue card door, and Benas asleep in his bed beside the key
 * part: stepping by the key (BenasWakeUp) wakes him, he gets out of bed (his CommandData move) and
 * the chase sounds swap in (Action_NamasSound_00, an Action_PelkeSound_00); a trap stuns him, and
 * past it the calm sounds come back (Action_NamasSound_01, an Action_PelkeSound_01, also his swap
 * sound when he catches the player). The way runs along +x: level 1 start 0, card 20, door 28,
 * Benas 40 (bed at z 2), key 44, trap 60, escape 75, finish 90; level 2 starts at 120 and ends at
 * -20; level 3 starts at 30.
 */
using UnityEngine;

public static partial class Scenes
{
	static void Namas()
	{
		PlacePlayers(new Vector3(0f, 0.1f, 0f), new Vector3(0f, 90f, 0f));

		NamasScene namas = LevelScript<NamasScene>();
		AudioSource music = LevelParts.scene.AddComponent<AudioSource>();
		music.clip = Build.Clip("namas music", 60f);
		music.loop = true;
		music.Play();
		music.enabled = false;

		CoinGuides("Coins-l12", CoinGuide.axisEnum.X, true,
			new Vector3(4f, 1f, 0f), new Vector3(6f, 1f, 0f), new Vector3(8f, 1f, 0f),
			new Vector3(64f, 1f, 0f));
		CoinGuides("Coins-l13", CoinGuide.axisEnum.X, false,
			new Vector3(110f, 1f, 0f), new Vector3(106f, 1f, 0f), new Vector3(20f, 1f, 0f),
			new Vector3(-4f, 1f, 0f), new Vector3(-8f, 1f, 0f));
		CoinGuides("Coins-l14", CoinGuide.axisEnum.X, true,
			new Vector3(34f, 1f, 0f), new Vector3(66f, 1f, 0f), new Vector3(68f, 1f, 0f),
			new Vector3(70f, 1f, 0f));
		for (int l = 12; l <= 14; l++)
			Build.Obj("Enemies-l" + l, null);
		PlayerStart("player-start-pst-l17", new Vector3(120f, 0.1f, 0f), new Vector3(0f, 270f, 0f));
		PlayerStart("player-start-pst-l18", new Vector3(30f, 0.1f, 0f), new Vector3(0f, 90f, 0f));

		KeyGate("blue_card", "Card", "trigger (blue_card)", "door (blue)", 20f, 28f);

		GameObject sounds = Build.Obj("sounds", null);
		GameObject bg = ChaseSound("sound (bg)", sounds, 20f, true, true);
		GameObject breath = ChaseSound("sound (benas snore)", sounds, 4f, true, true);
		GameObject run = ChaseSound("sound (benas run)", sounds, 10f, true, false);
		GameObject shout = ChaseSound("sound (benas shout)", sounds, 2f, false, false);

		GameObject calm, chase;
		SoundSwaps("Action_NamasSound_01", "Action_NamasSound_00", bg, breath, run, shout, out calm, out chase);

		GameObject man = Chaser("Benas", new Vector3(40f, 0f, 2f), 0.5f);
		Benas benas = man.AddComponent<Benas>();
		benas._activeAxis = Benas.axisEnum.X;
		benas.key = man.transform.Find("key").gameObject;
		benas.swapSound = calm;
		CommandData outOfBed = man.AddComponent<CommandData>();
		outOfBed.position = new Vector3(0f, 0f, -2f);
		outOfBed.tweenTime = 1f;
		namas.benas = man;

		GameObject key = KeyPart(new Vector3(44f, 1f, 0f));
		namas.keyPart = key;

		TriggerCommands wakeZone = CommandTrigger("BenasWakeUp", null, new Vector3(44f, 1f, 0f), new Vector3(4f, 3f, 4f));
		wakeZone.gameObject.AddComponent<BenasWakeUp>().target = man.transform;
		wakeZone.target1 = chase;
		wakeZone.command1 = TriggerCommands.commEnum.Execute;

		ChaserTrap("Trap", new Vector3(60f, 0.5f, 0f));

		TriggerCommands escape = CommandTrigger("trigger (benas escape)", null, new Vector3(75f, 1f, 0f), new Vector3(1f, 3f, 4f));
		escape.target1 = calm;
		escape.command1 = TriggerCommands.commEnum.Execute;

		Vector3[] flags = { new Vector3(90f, 0f, 0f), new Vector3(-20f, 0f, 0f), new Vector3(100f, 0f, 0f) };
		for (int i = 0; i < flags.Length; i++)
		{
			FinishTrigger finish = FinishFlag("flag-l" + (12 + i), flags[i]);
			finish.checkForKey = true;
			finish.keyPart = key;
		}
	}
}
