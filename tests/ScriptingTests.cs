/*
 * Plays the scripted props of the miestas04 levels through the PlayTests helpers: triggers whose
 * commands run on the HUD's Use button, items carried in the player's Inventory, the machine
 * switch, water and its drain, the rope, lift, zoom and pipe, axis and pointer triggers, and the
 * command classes themselves. Most tests start MIESTAS_2, move the player in and out of triggers
 * with Enter and Leave, then advance time with EngineHost so tweens and delayed commands finish
 * before positions, flags and sounds are checked.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// Level scripting (job 12) and the inventory (job 13), played in miestas04's yard and street as a
/// player would: touching triggers and items, pressing the HUD's Use and Jump buttons.
/// </summary>
public class ScriptingTests : PlayTests
{
	/// <summary>
	/// Sends a trigger exit (false) for the player and steps a frame so exit handlers run before
	/// the next check.
	/// </summary>
	static void Leave(string path)
	{
		EngineHost.Trigger(Registry.player, Find(path), false);
		EngineHost.Step();
	}

	// A press of a HUD button (down, a frame, up).
	static void Press(string button)
	{
		Down(Hud + button + " Button");
		Up(Hud + button + " Button");
	}

	/// <summary>
	/// The list fills only with messages logged after this call, so a test takes it before running
	/// the code under test.
	/// </summary>
	static List<string> Warnings(LogType kind = LogType.Warning)
	{
		List<string> warnings = new List<string>();
		// Only messages of the given type are kept; Warnings(LogType.Exception) collects
		// exceptions instead.
		Application.logMessageReceived += (text, stack, type) => {
			if (type == kind)
				warnings.Add(text);
		};
		return warnings;
	}

	/// <summary>
	/// Returns false when the path no longer resolves, as for an item that has been destroyed.
	/// </summary>
	static bool Carries(string item)
	{
		GameObject go = Find(item);
		return go != null && Registry.player.GetComponent<Inventory>().ItemExists(go);
	}

	// ---- 13. Inventory, 12. TriggerCommands with the Use button and the item condition ----

	[Fact]
	public void KeyDoor_OpensAtTheUseButtonOnlyWithTheKey_OverItsTweenTime_AndTheKeyStaysInItsHole()
	{
		StartLevel(Registry.Levels.MIESTAS_2);
		// The door's closed position, kept to compare against.
		Vector3 shut = Find("Yard/door-blue_key").transform.position;
		Assert.False(Find("Yard/attention-key-door").activeSelf);

		// Without the key the Use button is shown, but pressing it leaves the door shut even after
		// 1.5 s.
		Enter("Yard/trigger-blue_key");
		Assert.True(Find("GUICamera/Canvas/HUD/Use Button").activeSelf);
		Press("Use");
		EngineHost.Run(1.5f);
		Assert.Equal(shut, Find("Yard/door-blue_key").transform.position);

		// Picking up the key parents it to the player, hides its own attention marker and shows
		// the door's.
		Enter("Yard/blue_key");
		Assert.True(Carries("blue_key"));
		Assert.Equal(Registry.player.transform, Find("blue_key").transform.parent);
		Assert.False(Find("blue_key/attention").activeSelf);
		Assert.True(Find("Yard/attention-key-door").activeSelf);

		// The door rises 3 units over time: 0.4 s in it is between 0.5 and 2.9 up, and by 1.4 s it
		// reaches +3, checked to 2 decimals.
		Press("Use");
		EngineHost.Run(0.4f);
		float half = Find("Yard/door-blue_key").transform.position.y;
		Assert.InRange(half, shut.y + 0.5f, shut.y + 2.9f);
		EngineHost.Run(1f);
		Assert.Equal(shut.y + 3f, Find("Yard/door-blue_key").transform.position.y, 2);

		// The key leaves the inventory and returns under Yard, at the key hole, with its marker
		// shown again.
		Assert.False(Carries("blue_key"));
		Assert.Equal(Find("Yard").transform, Find("blue_key").transform.parent);
		Assert.Equal(Find("Yard/key-hole").transform.position, Find("blue_key").transform.position);
		Assert.True(Find("blue_key/attention").activeSelf);
		Assert.False(Find("Yard/attention-key-door").activeSelf);
	}

	[Fact]
	public void CardReader_UsesUpTheCard_SwitchesWallAndBlockThroughItsGroup_SoundsTheAlarm_KillsTheCrates()
	{
		StartLevel(Registry.Levels.MIESTAS_2);
		// Entering without the card changes nothing: the wall and crates stay.
		Enter("Yard/trigger-blue_card");
		EngineHost.Step();
		Assert.True(Find("Yard/wall-blue_card").activeSelf);
		Assert.NotNull(Find("Yard/crates/crate0"));

		Enter("Yard/blue_card");
		Assert.True(Carries("blue_card"));
		// Leave and enter again so the trigger's enter runs once more, now with the card held.
		Leave("Yard/trigger-blue_card");
		Enter("Yard/trigger-blue_card");
		EngineHost.Step();

		// With the card the wall hides and the block's collider becomes a trigger, so it no longer
		// blocks.
		Assert.False(Find("Yard/wall-blue_card").activeSelf);
		Assert.True(Find("Yard/block-blue_card").GetComponent<Collider>().isTrigger);
		Assert.True(Find("Yard/sound-alarm").GetComponent<AudioSource>().isPlaying);
		Assert.Null(Find("Yard/crates/crate0"));
		Assert.Null(Find("blue_card"));
		// The card is used up: destroyed, and the inventory is back to three empty slots.
		Assert.Equal(new GameObject[3], Registry.player.GetComponent<Inventory>().inventoryItems);
	}

	// ---- 12. The machine switch: motor, escalator, wind tube, grip and sound, on and off ----

	[Fact]
	public void MachineSwitch_StartsTheMotorEscalatorWindTubeGripAndSound_ASecondUseStopsThem()
	{
		StartLevel(Registry.Levels.MIESTAS_2);
		CustomCharacterController player = Registry.player.GetComponent<CustomCharacterController>();
		WindTubesActivator tubes = Registry.player.GetComponent<WindTubesActivator>();
		GameObject motor = Find("Yard/motor");
		Vector3 motorAt = motor.transform.position;
		// The player stands on the escalator and in the tube before the switch, so turning them on
		// acts on him at once.
		Enter("Yard/escalator");
		Enter("Yard/wind-tube");
		Assert.Equal(0f, player.m_MovingObjectSpeed);
		Assert.Null(tubes.activeTube);

		Enter("Yard/trigger-switch");
		Press("Use");
		// Turned on, the escalator moves the player at speed 3 and the tube becomes his active
		// tube.
		Assert.Equal(3f, player.m_MovingObjectSpeed);
		Assert.Equal(Find("Yard/wind-tube"), tubes.activeTube);
		Assert.True(Find("Yard/grip").GetComponent<Animator>().GetBool("On"));
		Assert.True(Find("Yard/sound-machine").GetComponent<AudioSource>().isPlaying);
		Assert.True(Find("Yard/motor/gear0").GetComponent<Rotate>().play);
		// The tube's lift shows as upward velocity right after the press.
		float lift = Registry.player.GetComponent<Rigidbody>().velocity.y;
		Assert.True(lift > 0f, "the tube pushes the player up: " + lift);
		// Over 1.2 s the motor moves 2 along -z, and gear0 stops rotating once it arrives.
		EngineHost.Run(1.2f);
		Assert.Equal(motorAt + new Vector3(0f, 0f, -2f), motor.transform.position);
		Assert.False(Find("Yard/motor/gear0").GetComponent<Rotate>().play);

		// A second Use turns everything off again and sends the motor back.
		Press("Use");
		Assert.Equal(0f, player.m_MovingObjectSpeed);
		Assert.Null(tubes.activeTube);
		Assert.False(Find("Yard/grip").GetComponent<Animator>().GetBool("On"));
		Assert.False(Find("Yard/sound-machine").GetComponent<AudioSource>().isPlaying);
		Assert.True(Find("Yard/motor/gear0").GetComponent<Rotate>().play);
		// gear0 plays again with timeSec.x at -2.
		Assert.Equal(-2f, Find("Yard/motor/gear0").GetComponent<Rotate>().timeSec.x);
		EngineHost.Run(1.2f);
		Assert.Equal(motorAt, motor.transform.position);
	}

	[Fact]
	public void EscalatorWaterAndTube_SwitchedWhileThePlayerStaysIn_FollowTheirState()
	{
		StartLevel(Registry.Levels.MIESTAS_2);
		CustomCharacterController player = Registry.player.GetComponent<CustomCharacterController>();
		Escalator escalator = Find("Yard/escalator").GetComponent<Escalator>();
		InWater water = Find("Yard/water").GetComponent<InWater>();
		WindTube tube = Find("Yard/wind-tube").GetComponent<WindTube>();
		// Touch puts the player in all three zones; all are off, so after 0.5 s he has no
		// velocity.
		foreach (string zone in new[] { "Yard/escalator", "Yard/water", "Yard/wind-tube" })
			EngineHost.Touch(Registry.player, Find(zone));
		EngineHost.Run(0.5f);
		Assert.Equal(Vector3.zero, Registry.player.GetComponent<Rigidbody>().velocity);

		// Three switches from off, an odd count, leave the escalator on at speed 3.
		escalator.Switch();
		escalator.Switch();
		escalator.Switch();
		Assert.Equal(3f, player.m_MovingObjectSpeed);
		// Disable then Enable leaves the water slowing the player.
		water.Disable();
		water.Enable();
		Assert.True(player.m_Slow);
		// After two Enables a single Part still clears the active tube.
		tube.Enable();
		tube.Enable();
		EngineHost.Part(Registry.player, tube.gameObject);
		Assert.Null(Registry.player.GetComponent<WindTubesActivator>().activeTube);
	}

	// ---- 12. Water, its drain and the lamps; the rope ----

	[Fact]
	public void Water_SlowsThePlayer_ItsDrainEmptiesIt_AndSwitchesOnTheLamps()
	{
		StartLevel(Registry.Levels.MIESTAS_2);
		CustomCharacterController player = Registry.player.GetComponent<CustomCharacterController>();
		// Water slows the player and the lamps are off.
		Enter("Yard/water");
		Assert.True(player.m_Slow);
		Assert.False(Find("Yard/lamps/lamp0").activeSelf);

		// The drain stops the slowing and switches both lamps on.
		Enter("Yard/trigger-drain");
		EngineHost.Step();
		Assert.False(player.m_Slow);
		Assert.True(Find("Yard/lamps/lamp0").activeSelf);
		Assert.True(Find("Yard/lamps/lamp1").activeSelf);
		// Leaving and entering the drained water no longer slows him.
		Leave("Yard/water");
		Enter("Yard/water");
		Assert.False(player.m_Slow);
	}

	[Fact]
	public void Rope_TakesThePlayer_TheJumpButtonLetsGo()
	{
		StartLevel(Registry.Levels.MIESTAS_2);
		CustomCharacterController player = Registry.player.GetComponent<CustomCharacterController>();
		// On the rope the player is parented to its grab bone and made kinematic.
		Enter("Yard/rope");
		Assert.True(player.IsOnRope());
		Assert.Equal(Find("Yard/rope/bone0/bone1/grab").transform, Registry.player.transform.parent);
		Assert.True(Registry.player.GetComponent<Rigidbody>().isKinematic);

		// Jump lets go and clears the parent.
		Press("Jump");
		Assert.False(player.IsOnRope());
		Assert.Null(Registry.player.transform.parent);
		// Entering the rope again straight away does not take the player.
		Enter("Yard/rope");
		Assert.False(player.IsOnRope());
	}

	// ---- 12. Camera and position changes ----

	[Fact]
	public void Lift_MovesByItsCommandData_ZoomTrigger_ZoomsInWhileInside_Pipe_CarriesThePlayerHidden()
	{
		StartLevel(Registry.Levels.MIESTAS_2);
		Vector3 liftAt = Find("Yard/lift").transform.position;
		// After 2.1 s the lift has moved 4 up, by its command data.
		Enter("Yard/trigger-lift");
		EngineHost.Run(2.1f);
		Assert.Equal(liftAt + new Vector3(0f, 4f, 0f), Find("Yard/lift").transform.position);

		CameraFollow follow = Find("Main Camera").GetComponent<CameraFollow>();
		float distance = follow.m_Offset.magnitude;
		// Inside the zoom trigger the camera offset is 4 shorter; leaving restores it, both
		// checked to 3 decimals.
		Enter("Yard/trigger-zoom");
		EngineHost.Step();
		Assert.Equal(distance - 4f, follow.m_Offset.magnitude, 3);
		Leave("Yard/trigger-zoom");
		EngineHost.Step();
		Assert.Equal(distance, follow.m_Offset.magnitude, 3);

		// In the pipe the player is tagged Invisible and his Model hidden.
		Enter("Yard/pipe");
		Assert.Equal("Invisible", Registry.player.tag);
		Assert.False(Registry.player.transform.Find("Model").gameObject.activeSelf);
		EngineHost.Run(1.2f);
		// After 1.2 s he stands at the pipe's fixed end, tagged Player and visible again.
		Assert.Equal(new Vector3(0f, 0.1f, 12f), Registry.player.transform.position);
		Assert.Equal("Player", Registry.player.tag);
		Assert.True(Registry.player.transform.Find("Model").gameObject.activeSelf);
	}

	[Fact]
	public void Pipe_WithARelativeOffset_CarriesThePlayerByIt()
	{
		StartLevel(Registry.Levels.MIESTAS_2);
		ChangePosition pipe = Find("Yard/pipe").GetComponent<ChangePosition>();
		// With relativePosition the offset is added to where the player started, here 12 back
		// along z, to within 0.01.
		pipe.relativePosition = true;
		pipe.newPosition = new Vector3(0f, 0f, -12f);
		Vector3 from = Registry.player.transform.position;
		Enter("Yard/pipe");
		EngineHost.Run(1.2f);
		Assert.InRange(Vector3.Distance(from + pipe.newPosition, Registry.player.transform.position), 0f, 0.01f);
		Assert.Equal("Player", Registry.player.tag);
		Assert.True(Registry.player.transform.Find("Model").gameObject.activeSelf);
	}

	// ---- 12. Axis turns, the direction pointer, tutorial pointers and help arrows ----

	[Fact]
	public void AxisTurn_TurnsTheWayIntoTheYard_ThePointerPointsAtTheKey_TutorialAndHelpShowTheUseButton()
	{
		StartLevel(Registry.Levels.MIESTAS_2);
		CustomCharacterController player = Registry.player.GetComponent<CustomCharacterController>();
		// The player is set moving right along +x before he enters the turn.
		player.m_LastInput = 1f;
		player.m_ForwardDirecion = Vector3.right;
		// The axis trigger turns his forward direction to +z.
		Enter("Yard/axis-yard");
		Assert.Equal(Vector3.forward, player.m_ForwardDirecion);

		// The Direction object's CheckPoint is off until a direction trigger enables it with
		// blue_key as target; direction-off disables it.
		CheckPoint pointer = Find("Direction").GetComponent<CheckPoint>();
		Assert.False(pointer.enabled);
		Enter("Yard/direction-blue_key");
		Assert.True(pointer.enabled);
		Assert.Equal(Find("blue_key"), pointer.target);
		Enter("Yard/direction-off");
		Assert.False(pointer.enabled);

		// The tutorial trigger shows help on both the Use and Fire buttons.
		Assert.False(Find("GUICamera/Canvas/HUD/Use Button/Help").activeSelf);
		Enter("Yard/tutorial-action");
		Assert.True(Find("GUICamera/Canvas/HUD/Use Button/Help").activeSelf);
		Assert.True(Find("GUICamera/Canvas/HUD/Fire Button/Help").activeSelf);

		// The use help arrow fades to alpha 1 within 0.6 s inside help-use and back to 0 after
		// leaving.
		UnityEngine.UI.Image arrow = Find("GUICamera/Canvas/HelpArrows/help_arrow_use").GetComponent<UnityEngine.UI.Image>();
		Assert.Equal(0f, arrow.color.a);
		Enter("Yard/help-use");
		EngineHost.Run(0.6f);
		Assert.Equal(1f, arrow.color.a);
		Leave("Yard/help-use");
		EngineHost.Run(0.6f);
		Assert.Equal(0f, arrow.color.a);
	}

	// ---- 12. The street's triggers: activator tag, voices once (repeat count), the arrow ----

	[Fact]
	public void StreetTriggers_AnswerOnlyThePlayer_TheVoicePlaysOnce_TheArrowComesAndGoes()
	{
		StartLevel(Registry.Levels.MIESTAS);
		TriggerCommands warmUp = Find("trigger (I need to warm up)").GetComponent<TriggerCommands>();
		// A crate entering the warm-up trigger plays nothing, so only the player sets it off.
		EngineHost.Trigger(Find("Yard/crates/crate0"), warmUp.gameObject, true);
		EngineHost.Step();
		Assert.Null(Find("TempAudio"));

		// The player entering creates a TempAudio object for the voice.
		Enter("trigger (I need to warm up)");
		Assert.NotNull(Find("TempAudio"));
		// After the voice plays, repeatCount is 0.
		Assert.Equal(0, warmUp.repeatCount);
		EngineHost.Run(2f);
		Assert.Null(Find("TempAudio"));
		// Even with the timer at 0, entering again plays nothing.
		warmUp.repeatTimer = 0f;
		Leave("trigger (I need to warm up)");
		Enter("trigger (I need to warm up)");
		Assert.Null(Find("TempAudio"));

		Assert.False(Find("arrow").activeSelf);
		// An AudioSource is added to the arrow to see it muted while the arrow is hidden and
		// unmuted when shown again.
		AudioSource hum = Find("arrow").AddComponent<AudioSource>();
		Enter("trigger-arrow-enable");
		EngineHost.Step();
		Assert.True(Find("arrow").activeSelf);
		// The disable trigger hides the arrow and mutes its sound.
		Enter("trigger-arrow-disable");
		EngineHost.Step();
		Assert.False(Find("arrow").activeSelf);
		Assert.True(hum.mute);
		Enter("trigger-arrow-enable");
		EngineHost.Step();
		Assert.False(hum.mute);
	}

	[Fact]
	public void StreetTriggers_OnLevel2_AreSilent()
	{
		StartLevel(Registry.Levels.MIESTAS_2);
		// On level 2 neither street trigger plays a voice.
		Enter("trigger (I need to warm up)");
		Enter("trigger (jump)");
		Assert.Null(Find("TempAudio"));
	}

	// ---- 12. Commands: unknown ones only warn; a group skips what the player carries ----

	[Fact]
	public void UnknownCommand_OnlyWarns_AndChangesNothing()
	{
		StartLevel(Registry.Levels.MIESTAS_2);
		List<string> warnings = Warnings();
		GameObject door = Find("Yard/door-blue_key");
		Vector3 shut = door.transform.position;
		// An unknown command logs a warning naming the command and object, and the door keeps its
		// place and stays shown.
		door.GetComponent<CallaNixObject>().ExecuteCommand("Fly");
		EngineHost.Run(1f);
		Assert.Contains("There's no 'Fly' command in door-blue_key", warnings);
		Assert.Equal(shut, door.transform.position);
		Assert.True(door.activeSelf);
	}

	[Fact]
	public void SoundCommand_WithItsActivatorOutside_StaysSilentWithoutError()
	{
		StartLevel(Registry.Levels.MIESTAS_2);
		// Exceptions are collected to check that the Sound command runs without one.
		List<string> errors = Warnings(LogType.Exception);
		TriggerCommands drain = Find("Yard/trigger-drain").GetComponent<TriggerCommands>();
		// The activator is a crate rather than the player.
		drain.activator = Find("Yard/crates/crate0");
		drain.ExecuteCommand("Sound");
		EngineHost.Step();
		Assert.Empty(errors);
	}

	[Fact]
	public void GroupCommands_PassTheCommandOn_SkippingATargetThePlayerCarries()
	{
		StartLevel(Registry.Levels.MIESTAS_2);
		GroupCommands group = Find("Yard/group-blue_card").GetComponent<GroupCommands>();
		GameObject key = Find("blue_key");
		// The group targets the key and the card; index 0 is checked against checkTargets.
		group.targets = new[] { key, Find("blue_card") };
		group.checkIfTargetObtainedByPlayer = new[] { 0 };
		group.checkTargets = new[] { key.transform };
		// The player holds the key when the group runs.
		Enter("Yard/blue_key");

		// Remove reaches the card but skips the key the player carries.
		group.ExecuteCommand("Remove");
		EngineHost.Step();
		Assert.True(Carries("blue_key"));
		Assert.Null(Find("blue_card"));
	}

	// ---- 13. The inventory holds three items; giving one up moves the others down ----

	[Fact]
	public void Inventory_HoldsThreeItems_GivingOneUpMovesTheOthersDown()
	{
		StartLevel(Registry.Levels.MIESTAS_2);
		Inventory inventory = Registry.player.GetComponent<Inventory>();
		// Four items for three slots: the first is tagged Key, the others Card.
		GameObject[] items = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			items[i] = new GameObject("item" + i);
			items[i].tag = i == 0 ? "Key" : "Card";
			inventory.AddItem(items[i]);
		}
		Assert.Equal(new[] { items[0], items[1], items[2] }, inventory.inventoryItems);
		// The fourth item does not fit and stays unparented.
		Assert.Null(items[3].transform.parent);
		// Carried items are scaled to half.
		Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), items[1].transform.localScale);

		// Removing the first moves the others down a slot and leaves the last slot null.
		inventory.RemoveItem(items[0]);
		Assert.False(inventory.ItemExists(items[0]));
		Assert.Equal(new[] { items[1], items[2], null }, inventory.inventoryItems);
		// items[1] now sits at slot 0's place, 1.75 up, and the removed item is back to full
		// scale.
		Assert.Equal(new Vector3(0f, 1.75f, 0f), items[1].transform.localPosition);
		Assert.Equal(Vector3.one, items[0].transform.localScale);
	}
}
