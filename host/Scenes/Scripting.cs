/*
 * The level scripting objects (triggers, doors, walls, blocks, motors ...) and inventory items.
 * miestas04 (levels 1 and 2, the first a player reaches) holds one of each kind in its yard beside
 * the street (z 12; named without spaces, so the host's hit command takes them): a key that opens
 * a door at the Use button, a card that switches a wall and a block through a group, a machine
 * switch (motor, escalator, wind tube, grip, sound), water, a rope, a lift, a zoom, a teleport, an
 * axis turn, a direction pointer, tutorial pointers and help arrows.
 * The street's own triggers (the level's part) get the arrow, voice and balloon they drive.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void Scripting(string scene)
	{
		// The other scenes' own parts make the items, triggers and doors their scene scripts name.
		if (scene == "miestas04")
			ScriptingMiestas();
	}

	static void ScriptingMiestas()
	{
		ScriptingStreet();

		GameObject yard = Build.Obj("Yard", null);
		foreach (GameObject player in LevelParts.players)
			if (player.GetComponent<WindTubesActivator>() == null)
				player.AddComponent<WindTubesActivator>();

		// The key opens its door at the Use button and stays in the key hole.
		InventoryItem key = ScriptItem("blue_key", "Key", yard, new Vector3(2f, 1f, 12f));
		Door door = ScriptDoor("door-blue_key", yard, new Vector3(6f, 1.5f, 12f), new Vector3(0f, 3f, 0f));
		GameObject keyHole = Build.Obj("key-hole", yard, typeof(DependObj));
		keyHole.transform.position = new Vector3(5.5f, 1.2f, 11.5f);
		key.pickUpTarget = ScriptArrow("attention-key-door", yard, new Vector3(6f, 4f, 12f));
		key.pickUpCommand = InventoryItem.commEnum.Enable;
		TriggerCommands keyDoor = CommandTrigger("trigger-blue_key", yard, new Vector3(5f, 1f, 12f), new Vector3(2f, 3f, 2f));
		keyDoor.useButton = true;
		keyDoor.condition.check = true;
		keyDoor.condition.inventoryItem = key.gameObject;
		keyDoor.condition.itemCommand = TriggerCommands.commEnum.Use;
		keyDoor.condition.dependTarget = keyHole;
		keyDoor.target1 = door.gameObject;
		keyDoor.command1 = TriggerCommands.commEnum.Open;
		keyDoor.target2 = key.pickUpTarget;
		keyDoor.command2 = TriggerCommands.commEnum.Disable;
		keyDoor.showBalloon = true;
		keyDoor.balloonMessage = TriggerCommands.BalloonMessage.BlueKey;

		// The card, shown at its reader, is used up: the wall goes, the block lets the player through,
		// the alarm sounds and the crates are destroyed.
		InventoryItem card = ScriptItem("blue_card", "Card", yard, new Vector3(8f, 1f, 12f));
		GameObject wall = ScriptSolid("wall-blue_card", yard, new Vector3(12f, 1.5f, 12f), new Vector3(0.5f, 3f, 2f));
		wall.AddComponent<Wall>();
		GameObject block = ScriptSolid("block-blue_card", yard, new Vector3(13f, 1.5f, 12f), new Vector3(0.5f, 3f, 2f));
		block.AddComponent<Block>();
		GroupCommands group = Build.Obj("group-blue_card", yard).AddComponent<GroupCommands>();
		group.transform.position = new Vector3(12.5f, 1f, 12f);
		group.targets = new[] { wall, block };
		group.checkIfTargetObtainedByPlayer = new int[0];
		group.checkTargets = new Transform[0];
		Sound alarm = ScriptSound("sound-alarm", yard, new Vector3(11f, 3f, 12f), 2f);
		Destroyer crates = Build.Obj("crates", yard).AddComponent<Destroyer>();
		crates.targets = new[] { ScriptSolid("crate0", crates.gameObject, new Vector3(14f, 0.5f, 13f), Vector3.one),
			ScriptSolid("crate1", crates.gameObject, new Vector3(15f, 0.5f, 13f), Vector3.one) };
		TriggerCommands cardReader = CommandTrigger("trigger-blue_card", yard, new Vector3(11f, 1f, 12f), new Vector3(1f, 3f, 2f));
		cardReader.condition.check = true;
		cardReader.condition.inventoryItem = card.gameObject;
		cardReader.condition.itemCommand = TriggerCommands.commEnum.Remove;
		cardReader.target1 = group.gameObject;
		cardReader.command1 = TriggerCommands.commEnum.Switch;
		cardReader.target2 = alarm.gameObject;
		cardReader.command2 = TriggerCommands.commEnum.Play;
		cardReader.target3 = crates.gameObject;
		cardReader.command3 = TriggerCommands.commEnum.Kill;
		cardReader.showBalloon = true;
		cardReader.balloonMessage = TriggerCommands.BalloonMessage.BlueCard;

		// The machine switch (Use button) starts the motor, the escalator, the wind tube, the grip
		// and the machine's sound; a second use stops them again.
		Motor motor = Build.Obj("motor", yard).AddComponent<Motor>();
		motor.transform.position = new Vector3(18f, 0f, 14f);
		motor.gameObject.AddComponent<CommandData>().position = new Vector3(0f, 0f, -2f);
		motor.gears = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject gear = Build.Obj("gear" + i, motor.gameObject);
			gear.transform.localPosition = new Vector3(i * 2f - 1f, 1f, 0f);
			Rotate rotate = gear.AddComponent<Rotate>();
			rotate.timeSec = new Vector3(2f, 0f, 0f);
			rotate.play = false;
			motor.gears[i] = gear;
		}
		Escalator escalator = ScriptZone("escalator", yard, new Vector3(22f, 0.5f, 12f), new Vector3(4f, 1f, 2f)).AddComponent<Escalator>();
		escalator.speed = 3f;
		escalator.enabled = false;
		WindTube tube = ScriptZone("wind-tube", yard, new Vector3(26f, 4f, 12f), new Vector3(2f, 8f, 2f)).AddComponent<WindTube>();
		tube.enabled = false;
		Grip grip = Build.Obj("grip", yard, typeof(Animator)).AddComponent<Grip>();
		grip.transform.position = new Vector3(28f, 6f, 12f);
		Sound machine = ScriptSound("sound-machine", yard, new Vector3(18f, 2f, 12f), 3f);
		TriggerCommands machineSwitch = CommandTrigger("trigger-switch", yard, new Vector3(17f, 1f, 12f), new Vector3(2f, 3f, 2f));
		machineSwitch.useButton = true;
		machineSwitch.target1 = motor.gameObject;
		machineSwitch.command1 = TriggerCommands.commEnum.Switch;
		machineSwitch.target2 = escalator.gameObject;
		machineSwitch.command2 = TriggerCommands.commEnum.Switch;
		machineSwitch.target3 = tube.gameObject;
		machineSwitch.command3 = TriggerCommands.commEnum.Switch;
		machineSwitch.target4 = grip.gameObject;
		machineSwitch.command4 = TriggerCommands.commEnum.Switch;
		machineSwitch.target5 = machine.gameObject;
		machineSwitch.command5 = TriggerCommands.commEnum.Switch;
		machineSwitch.showBalloon = true;
		machineSwitch.balloonMessage = TriggerCommands.BalloonMessage.Switch;

		// Water slows the player; its drain (walked into) empties it and switches on the lamps, which
		// otherwise come on by themselves after a minute.
		InWater water = ScriptZone("water", yard, new Vector3(32f, 0.5f, 12f), new Vector3(4f, 1f, 2f)).AddComponent<InWater>();
		EnableObj lamps = Build.Obj("lamps", yard).AddComponent<EnableObj>();
		lamps.delayTime = 60f;
		lamps.targets = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			lamps.targets[i] = Build.Obj("lamp" + i, lamps.gameObject);
			lamps.targets[i].transform.position = new Vector3(30f + i * 4f, 4f, 13f);
			lamps.targets[i].SetActive(false);
		}
		TriggerCommands drain = CommandTrigger("trigger-drain", yard, new Vector3(35f, 1f, 12f), new Vector3(1f, 3f, 2f));
		drain.target1 = water.gameObject;
		drain.command1 = TriggerCommands.commEnum.Disable;
		drain.target2 = lamps.gameObject;
		drain.command2 = TriggerCommands.commEnum.Enable;

		// The rope swings over the water.
		GameObject rope = ScriptZone("rope", yard, new Vector3(32f, 4f, 12f), new Vector3(1f, 2f, 1f));
		TriggerRope ropeTrigger = rope.AddComponent<TriggerRope>();
		GameObject bone = Build.Obj("bone0", rope);
		bone.transform.localPosition = new Vector3(0f, 2f, 0f);
		GameObject bone1 = Build.Obj("bone1", bone);
		bone1.transform.localPosition = new Vector3(0f, -1f, 0f);
		GameObject grab = Build.Obj("grab", bone1);
		grab.transform.localPosition = new Vector3(0f, -1f, 0f);
		ropeTrigger.m_Bones = new[] { bone.transform, bone1.transform };
		ropeTrigger.m_GrapPoint = grab.transform;

		// The lift (a trigger moved by its CommandData) rises when the player steps on its button.
		TriggerCommands lift = CommandTrigger("lift", yard, new Vector3(38f, 0.5f, 12f), new Vector3(2f, 1f, 2f));
		CommandData liftData = lift.gameObject.AddComponent<CommandData>();
		liftData.position = new Vector3(0f, 4f, 0f);
		liftData.tweenTime = 2f;
		TriggerCommands liftButton = CommandTrigger("trigger-lift", yard, new Vector3(37f, 0.5f, 12f), new Vector3(1f, 1f, 2f));
		liftButton.target1 = lift.gameObject;
		liftButton.command1 = TriggerCommands.commEnum.Move;

		// The camera zooms in while the player is in the narrow passage.
		TriggerCommands zoom = CommandTrigger("trigger-zoom", yard, new Vector3(42f, 1f, 12f), new Vector3(4f, 3f, 2f));
		zoom.enterTarget = LevelParts.camera;
		zoom.enterCommand = TriggerCommands.commEnum.ZoomIn;
		zoom.exitTarget = LevelParts.camera;
		zoom.exitCommand = TriggerCommands.commEnum.ZoomOut;

		// The pipe takes the player back to the yard's start; a second camera waits, switched off.
		ChangePosition pipe = ScriptZone("pipe", yard, new Vector3(46f, 1f, 12f), new Vector3(1f, 2f, 2f)).AddComponent<ChangePosition>();
		pipe.relativePosition = false;
		pipe.newPosition = new Vector3(0f, 0.1f, 12f);
		pipe.tweenTarget = true;
		pipe.tweenTime = 1f;
		GameObject yardCamera = Build.Obj("yard-camera", yard, typeof(Camera));
		yardCamera.transform.position = new Vector3(24f, 8f, -4f);
		yardCamera.AddComponent<ChangeCamera>().camera_0 = yardCamera.GetComponent<Camera>();

		// The corner at the street turns the player's way into the yard; the pointer then points at
		// the key.
		ScriptZone("axis-yard", yard, new Vector3(-2f, 1f, 0f), new Vector3(1f, 3f, 4f)).AddComponent<AxisTrigger>();
		GameObject direction = EngineHost.FindAny("Direction");
		if (direction == null)
		{
			direction = Build.UI("Direction", EngineHost.FindAny("GUICamera/Canvas/HUD"), typeof(Image));
			direction.AddComponent<CheckPoint>().enabled = false;
		}
		DirectionControl pointer = ScriptZone("direction-blue_key", yard, new Vector3(-2f, 1f, 6f), new Vector3(4f, 3f, 1f)).AddComponent<DirectionControl>();
		pointer.target = key.gameObject;
		pointer.command = DirectionControl.Command.Enable;
		DirectionControl pointerOff = ScriptZone("direction-off", yard, new Vector3(4f, 1f, 12f), new Vector3(1f, 3f, 2f)).AddComponent<DirectionControl>();
		pointerOff.command = DirectionControl.Command.Disable;

		ScriptingHelp(yard);

		// The yard's triggers stay out of the rays (ground, wall and touch checks), on Ignore Raycast.
		foreach (Collider collider in yard.GetComponentsInChildren<Collider>())
			if (collider.isTrigger)
				collider.gameObject.layer = 2;
	}

	// The street's triggers of the level's own part: the arrow to the gates' switch, the voices
	// (once each on level 1, MiestasScene silences them on level 2) and the jump balloon.
	static void ScriptingStreet()
	{
		GameObject arrow = EngineHost.FindAny("arrow");
		if (arrow != null && arrow.GetComponent<CallaNixObject>() == null)
		{
			arrow.AddComponent<Enabler>().enabled = false;
			arrow.SetActive(true);
			ScriptStreetTarget("trigger-arrow-enable", arrow, TriggerCommands.commEnum.Enable);
			ScriptStreetTarget("trigger-arrow-disable", arrow, TriggerCommands.commEnum.Disable);
		}
		foreach (string name in new[] { "trigger (I need to warm up)", "trigger (jump)" })
		{
			GameObject go = EngineHost.FindAny(name);
			TriggerCommands trigger = go != null ? go.GetComponent<TriggerCommands>() : null;
			if (trigger == null || trigger.playAudio)
				continue;
			trigger.playAudio = true;
			trigger.limitedRepeat = true;
			trigger.repeatCount = 1;
			for (int i = 0; i < trigger.sounds.Length; i++)
				trigger.sounds[i] = Build.Clip(name + " " + s_PlayerNames[i], 1.5f);
		}
		GameObject jump = EngineHost.FindAny("trigger (jump)");
		if (jump != null && jump.GetComponent<TriggerCommands>() != null)
		{
			jump.GetComponent<TriggerCommands>().showBalloon = true;
			jump.GetComponent<TriggerCommands>().balloonMessage = TriggerCommands.BalloonMessage.Jump;
		}
	}

	static void ScriptStreetTarget(string name, GameObject target, TriggerCommands.commEnum command)
	{
		GameObject go = EngineHost.FindAny(name);
		TriggerCommands trigger = go != null ? go.GetComponent<TriggerCommands>() : null;
		if (trigger == null || trigger.target1 != null)
			return;
		trigger.target1 = target;
		trigger.command1 = command;
	}

	// The tutorial: the HUD buttons' help pointers and the help arrows (MiestasHelp shows the
	// move arrows until the player has moved; its commands show the others in their places).
	static void ScriptingHelp(GameObject yard)
	{
		GameObject canvas = EngineHost.FindAny("GUICamera/Canvas");
		GameObject arrows = Build.UI("HelpArrows", canvas);
		foreach (string name in new[] { "help_arrow_left", "help_arrow_right", "help_arrow_jump", "help_arrow_fire", "help_arrow_use" })
			Build.UI(name, arrows, typeof(Image));
		MiestasHelp help = Build.Obj("help", null).AddComponent<MiestasHelp>();
		help.help_arrow_use = arrows.transform.Find("help_arrow_use").gameObject;

		ScriptHelpCommand("help-jump", new Vector3(-4f, 1f, 0f), help.gameObject, "help_arrow_jump");
		ScriptHelpCommand("help-use", new Vector3(16.5f, 1f, 12f), help.gameObject, "help_arrow_use");
		ScriptHelpCommand("help-fire", new Vector3(20f, 1f, 12f), help.gameObject, "help_arrow_fire");

		ScriptTutorial("tutorial-move", yard, new Vector3(0.5f, 1f, 12f), TriggerTutorialPointers.ButtonTypes.Movement);
		ScriptTutorial("tutorial-jump", yard, new Vector3(20.5f, 1f, 12f), TriggerTutorialPointers.ButtonTypes.Jump);
		ScriptTutorial("tutorial-action", yard, new Vector3(16f, 1f, 12f), TriggerTutorialPointers.ButtonTypes.Action);
	}

	static void ScriptHelpCommand(string name, Vector3 position, GameObject help, string arrow)
	{
		MiestasHelpCommand command = ScriptZone(name, EngineHost.FindAny("Yard"), position, new Vector3(1f, 3f, 2f)).AddComponent<MiestasHelpCommand>();
		command.helpObj = help;
		command.target = EngineHost.FindAny("GUICamera/Canvas/HelpArrows/" + arrow);
	}

	static void ScriptTutorial(string name, GameObject parent, Vector3 position, TriggerTutorialPointers.ButtonTypes type)
	{
		TriggerTutorialPointers pointer = ScriptZone(name, parent, position, new Vector3(1f, 3f, 2f)).AddComponent<TriggerTutorialPointers>();
		pointer.m_Type = type;
		pointer.m_Enable = true;
	}

	// ---- builders of the command objects ----

	// A key or card lying to be picked up: a trigger sphere turning in place, with its attention mark.
	static InventoryItem ScriptItem(string name, string tag, GameObject parent, Vector3 position)
	{
		GameObject go = Build.Obj(name, parent);
		go.tag = tag;
		go.transform.position = position;
		SphereCollider sphere = go.AddComponent<SphereCollider>();
		sphere.isTrigger = true;
		sphere.radius = 0.5f;
		// The item comes first: the triggers command the first CallaNixObject of the object.
		InventoryItem item = go.AddComponent<InventoryItem>();
		go.AddComponent<Rotate>().timeSec = new Vector3(0f, 2f, 0f);
		Build.Obj("attention", go).transform.localPosition = new Vector3(0f, 1.5f, 0f);
		return item;
	}

	// A door moving by offset when opened, with its creak.
	static Door ScriptDoor(string name, GameObject parent, Vector3 position, Vector3 offset)
	{
		GameObject go = ScriptSolid(name, parent, position, new Vector3(0.5f, 3f, 2f));
		go.AddComponent<AudioSource>().clip = Build.Clip(name, 1f);
		Door door = go.AddComponent<Door>();
		door.commData = go.AddComponent<CommandData>();
		door.commData.position = offset;
		door.commData.tweenTime = 1f;
		return door;
	}

	static Sound ScriptSound(string name, GameObject parent, Vector3 position, float seconds)
	{
		GameObject go = Build.Obj(name, parent);
		go.transform.position = position;
		go.AddComponent<AudioSource>().clip = Build.Clip(name, seconds);
		return go.AddComponent<Sound>();
	}

	// An attention arrow, hidden until its Enable command (its Enabler hides it at the start).
	static GameObject ScriptArrow(string name, GameObject parent, Vector3 position)
	{
		GameObject go = Build.Obj(name, parent);
		go.transform.position = position;
		go.AddComponent<Enabler>().enabled = false;
		go.SetActive(true);
		return go;
	}

	static GameObject ScriptSolid(string name, GameObject parent, Vector3 position, Vector3 size)
	{
		GameObject go = Build.Obj(name, parent);
		go.transform.position = position;
		go.AddComponent<BoxCollider>().size = size;
		return go;
	}

	static GameObject ScriptZone(string name, GameObject parent, Vector3 position, Vector3 size)
	{
		GameObject go = ScriptSolid(name, parent, position, size);
		go.GetComponent<BoxCollider>().isTrigger = true;
		return go;
	}
}
