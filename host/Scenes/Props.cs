/*
 * The props and effects that run by themselves, the titles and voices, and the debug tools.
 * Every level gets the debug tools (Reporter with ReporterGUI, DebugHUD, CodeProfiler, EnemyStates),
 * the characters' leg events (AnimatorFunctions) and the letter spacing of their titles; each
 * scene gets the props that fit it, away from the players' way (trigger boxes on the Ignore Raycast
 * layer, so the players' ground and wall rays pass through them as in the game).
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	const int IgnoreRaycastLayer = 2;

	static void Props(string scene)
	{
		PropsShared();
		switch (scene)
		{
		case "miestas04": PropsMiestas(); break;
		case "sachta_new": PropsSachta(); break;
		case "mishkas03": PropsMiskas(); break;
		case "pelke": PropsPelke(); break;
		case "namas": PropsNamas(); break;
		case "ola": PropsOla(); break;
		case "fabrikas":
		case "fabrikas02": PropsFabrikas(); break;
		case "sapnas02": PropsSapnas(); break;
		case "hrotorg": PropsHrotorg(); break;
		}
	}

	static void PropsShared()
	{
		// The debug tools, on one object a tester reaches by name.
		GameObject tools = Build.Obj("Debug", null, typeof(Reporter), typeof(ReporterGUI), typeof(CodeProfiler), typeof(EnemyStates));
		DebugHUD hud = tools.AddComponent<DebugHUD>();
		hud.intro = EngineHost.FindAny("intro");
		hud.cam = LevelParts.camera;
		hud.controls = LevelParts.controls;
		hud.enemies = EngineHost.FindAny("Enemies-l" + Registry.currentLevel);

		// The characters' run clips call LegEvent on their models.
		foreach (GameObject player in LevelParts.players)
		{
			GameObject model = player.transform.Find("Model").gameObject;
			model.AddComponent<AnimatorFunctions>();
			model.AddComponent<RunClipEvents>();

			// The title over the character, centred and spaced out.
			GameObject title = player.transform.Find("Canvas/Text").gameObject;
			Text text = title.GetComponent<Text>();
			text.fontSize = 40;
			text.alignment = TextAnchor.MiddleCenter;
			title.AddComponent<LetterSpacing>().spacing = 10f;
		}
	}

	static void PropsMiestas()
	{
		// A voice and title at the start: the trigger runs the say-sound object's Execute.
		GameObject say = Build.Obj("say-lets-go", null);
		say.transform.position = new Vector3(6f, 1f, 0f);
		TriggerSaySound voice = say.AddComponent<TriggerSaySound>();
		voice.m_SaraSound = SoundTypes.JumpSara;
		voice.m_OscarSound = SoundTypes.JumpOscar;
		voice.m_KaiSound = SoundTypes.JumpKai;
		say.AddComponent<TitlesController>().m_titleIdOnTrigger = PropsTerm("Titles/LetsGo", "Let's go, the city is waiting!");
		TriggerCommands sayTrigger = CommandTrigger("trigger-say-lets-go", null, new Vector3(6f, 1f, 0f), new Vector3(1f, 3f, 4f));
		sayTrigger.gameObject.layer = IgnoreRaycastLayer;
		sayTrigger.target1 = say;
		sayTrigger.command1 = TriggerCommands.commEnum.Execute;

		GameObject fan = Build.Obj("roof-fan", null);
		fan.transform.position = new Vector3(10f, 8f, 6f);
		fan.AddComponent<Rotate>().timeSec = new Vector3(0f, 0f, 2f);

		GameObject river = Build.Obj("river", null, typeof(MeshRenderer));
		river.transform.position = new Vector3(0f, -0.6f, 12f);
		river.AddComponent<UVScroll>().speed = 0.2f;

		GameObject car = Build.Obj("car", null, typeof(MoveForward));
		car.transform.position = new Vector3(-30f, 0f, 20f);
		car.transform.eulerAngles = new Vector3(0f, 90f, 0f);

		// The camera's bounds box is shown only in the editor.
		GameObject bounds = Build.Obj("camera-bounds", null, typeof(MeshRenderer));
		bounds.transform.position = new Vector3(0f, 5f, 6f);
		bounds.AddComponent<ObjCtrl>().visible = false;
	}

	static void PropsSachta()
	{
		// A mine trolley: the player pushing against it drives its wheels.
		GameObject trolley = Build.Obj("trolley", null, typeof(Rigidbody));
		trolley.transform.position = new Vector3(12f, 0.75f, 8f);
		trolley.AddComponent<BoxCollider>().size = new Vector3(2f, 1f, 1.2f);
		Trolley drive = trolley.AddComponent<Trolley>();
		WheelCollider[] wheels = new WheelCollider[4];
		Transform[] meshes = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject wheel = Build.Obj("wheel" + (i + 1), trolley);
			wheel.transform.localPosition = new Vector3(i < 2 ? 0.7f : -0.7f, -0.5f, i % 2 == 0 ? 0.5f : -0.5f);
			wheels[i] = wheel.AddComponent<WheelCollider>();
			wheels[i].radius = 0.25f;
			meshes[i] = Build.Obj("wheelmesh" + (i + 1), trolley).transform;
			meshes[i].localPosition = wheel.transform.localPosition;
		}
		drive.wheel1 = wheels[0];
		drive.wheel2 = wheels[1];
		drive.wheel3 = wheels[2];
		drive.wheel4 = wheels[3];
		drive.wheelmesh1 = meshes[0];
		drive.wheelmesh2 = meshes[1];
		drive.wheelmesh3 = meshes[2];
		drive.wheelmesh4 = meshes[3];

		// A lift platform going round in the shaft; the player standing on it rides along.
		GameObject lift = Build.Obj("lift-platform", null);
		lift.transform.position = new Vector3(20f, 3f, 8f);
		lift.layer = IgnoreRaycastLayer;
		BoxCollider top = lift.AddComponent<BoxCollider>();
		top.isTrigger = true;
		top.size = new Vector3(2f, 0.5f, 2f);
		CircularMovement circle = lift.AddComponent<CircularMovement>();
		circle.radius = 2f;
		circle.timeSec = 8f;
		circle.isPlatform = true;

		// A barrier arm that lifts and stops at its limit.
		GameObject barrier = Build.Obj("barrier-arm", null, typeof(Rigidbody));
		barrier.transform.position = new Vector3(4f, 1.5f, 6f);
		barrier.AddComponent<Rotate>().timeSec = new Vector3(6f, 0f, 0f);
		barrier.AddComponent<LimitRotation>().maxLimit = new Vector3(60f, 0f, 0f);
	}

	static void PropsMiskas()
	{
		// The forest floor drawn from the terrain's heights.
		Build.Obj("Terrain", null, typeof(Terrain)).transform.position = new Vector3(-30f, -1f, 10f);
		GameObject floor = Build.Obj("forest-floor", null);
		floor.transform.position = new Vector3(-30f, -1f, 10f);
		floor.AddComponent<DrawPlane>().mat = new Material(Shader.Find("Standard"));

		GameObject butterfly = Build.Obj("butterfly", null);
		butterfly.transform.position = new Vector3(8f, 3f, 5f);
		TestMove1 flight = butterfly.AddComponent<TestMove1>();
		flight.radius = 1.5f;
		flight.timeSec = 4f;

		// A bird following the character.
		GameObject bird = Build.Obj("bird", null);
		bird.transform.position = new Vector3(-6f, 6f, 0f);
		SmoothFollow2 follow = bird.AddComponent<SmoothFollow2>();
		follow.target = LevelParts.players[Mathf.Clamp(Registry.active_player_id, 0, 2)].transform;
		follow.distance = 2f;
		follow.height = 3f;

		// A squirrel jumping down and grabbing at the triggers on its branch.
		GameObject squirrel = Build.Obj("squirrel", null, typeof(Animator), typeof(AnimTriggers));
		squirrel.transform.position = new Vector3(16f, 4f, 6f);
		squirrel.layer = IgnoreRaycastLayer;
		squirrel.AddComponent<SphereCollider>().radius = 0.3f;
		foreach (string name in new[] { "JumpTrigger", "GrabTrigger" })
		{
			GameObject trigger = Build.Obj(name, null);
			trigger.layer = IgnoreRaycastLayer;
			trigger.transform.position = squirrel.transform.position + (name == "JumpTrigger" ? new Vector3(1f, 0f, 0f) : new Vector3(2f, -2f, 0f));
			BoxCollider box = trigger.AddComponent<BoxCollider>();
			box.isTrigger = true;
		}
	}

	static void PropsPelke()
	{
		GameObject water = Build.Obj("swamp-water", null, typeof(MeshRenderer));
		water.transform.position = new Vector3(0f, -0.8f, 10f);
		water.AddComponent<UVScroll>().speed = 0.05f;

		GameObject dragonfly = Build.Obj("dragonfly", null, typeof(Test));
		dragonfly.transform.position = new Vector3(14f, 5f, 8f);

		// An old swinging log: the obsolete CircleMovement still drives it.
		GameObject log = Build.Obj("swing-log", null);
		log.transform.position = new Vector3(24f, 4f, 8f);
		log.layer = IgnoreRaycastLayer;
		log.AddComponent<BoxCollider>().isTrigger = true;
		CircleMovement swing = log.AddComponent<CircleMovement>();
		swing.axis = CircleMovement.axisEnum.Z;
		swing.radius = 1f;
		swing.speed = 2f;
	}

	static void PropsNamas()
	{
		// The intro camera rig: its clip plays, and only the overview camera is on.
		GameObject rig = Build.Obj("cameras", null, typeof(Animation), typeof(play));
		ChangeCamera change = rig.AddComponent<ChangeCamera>();
		Camera[] cameras = new Camera[4];
		string[] names = { "cam-overview", "cam-kai", "cam-oscar", "cam-sara" };
		for (int i = 0; i < 4; i++)
		{
			cameras[i] = Build.Obj(names[i], rig, typeof(Camera)).GetComponent<Camera>();
			cameras[i].transform.localPosition = new Vector3(-4f + 3f * i, 6f, -20f);
		}
		change.camera_0 = cameras[0];
		change.camera_4 = cameras[1];
		change.camera_5 = cameras[2];
		change.camera_6 = cameras[3];
		Inspector(change, "_cam0", true);

		// A toy ball the characters' hands pick up.
		foreach (GameObject player in LevelParts.players)
		{
			GameObject hand = Build.Obj("Hand", player);
			hand.tag = "hand";
			hand.layer = IgnoreRaycastLayer;
			hand.transform.localPosition = new Vector3(0.4f, 1f, 0.3f);
			SphereCollider reach = hand.AddComponent<SphereCollider>();
			reach.isTrigger = true;
			reach.radius = 0.2f;
		}
		GameObject ball = Build.Obj("toy-ball", null, typeof(PickUp));
		ball.transform.position = new Vector3(8f, 1f, 6f);
		ball.layer = IgnoreRaycastLayer;
		SphereCollider ballCollider = ball.AddComponent<SphereCollider>();
		ballCollider.isTrigger = true;
		ballCollider.radius = 0.3f;
	}

	static void PropsOla()
	{
		GameObject crystal = Build.Obj("crystal", null);
		crystal.transform.position = new Vector3(10f, 6f, 8f);
		crystal.AddComponent<Rotate>().timeSec = new Vector3(0f, 4f, 0f);
	}

	static void PropsFabrikas()
	{
		for (int i = 0; i < 2; i++)
		{
			GameObject gear = Build.Obj("gear" + i, null);
			gear.transform.position = new Vector3(6f + 3f * i, 7f, 8f);
			gear.AddComponent<Rotate>().timeSec = new Vector3(0f, 0f, i == 0 ? 3f : -3f);
		}
		GameObject belt = Build.Obj("conveyor-belt", null, typeof(MeshRenderer));
		belt.transform.position = new Vector3(14f, 0f, 8f);
		belt.AddComponent<UVScroll>().speed = 0.5f;
	}

	static void PropsSapnas()
	{
		// A talking dream bear; its talking layer fades in.
		GameObject bear = Build.Obj("dream-bear", null, typeof(Animator), typeof(AnimLayerSwich));
		bear.transform.position = new Vector3(12f, 0f, 8f);

		GameObject cloud = Build.Obj("cloud", null, typeof(MoveForward));
		cloud.transform.position = new Vector3(-40f, 14f, 30f);
		cloud.transform.eulerAngles = new Vector3(0f, 90f, 0f);
	}

	static void PropsHrotorg()
	{
		// The character says the level's aim when it starts.
		GameObject start = Build.Obj("start-title", null);
		TitlesController title = start.AddComponent<TitlesController>();
		title.m_titleIdOnTrigger = PropsTerm("Titles/StopHrothorg", "We have to stop Hrothorg!");
		title.m_PlayOnAwake = true;
	}

	// Adds a title term to the level's source; the number TitlesController reads it by.
	static int PropsTerm(string term, string text)
	{
		int index = LevelParts.terms.mTerms.Count;
		LevelTerm(term, text);
		return index + 2;
	}

	// An inspector value held in a private serialized field.
	static void Inspector(Component component, string field, object value)
	{
		component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(component, value);
	}
}

/// <summary>
/// Stands in for the events of the characters' run clip: while the model's Animator runs (Speed
/// above 0.1), LegEvent(0) and LegEvent(1) go out in turn, one a step.
/// </summary>
public class RunClipEvents : MonoBehaviour
{
	public float step = 0.3f;
	float m_Time;
	int m_Leg;

	void Update()
	{
		if (GetComponent<Animator>().GetFloat("Speed") < 0.1f)
		{
			m_Time = 0f;
			return;
		}
		m_Time += Time.deltaTime;
		if (m_Time < step)
			return;
		m_Time -= step;
		m_Leg = 1 - m_Leg;
		SendMessage("LegEvent", m_Leg);
	}
}
