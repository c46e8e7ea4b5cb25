/*
 * What every level scene (each name of Registry.levelSceneNames) shares: the main camera with
 * CameraFollow, the prefabs (coin, orange), Registry with the three players, the "Controls" object
 * (HUD, Pause, WardrobeInventory), the "Scene" object the scene script goes on, FinishUI, the title
 * overlay, SoundPlayer, the ground, and the GUI (GUICamera/Canvas with FADER, HUD, Pause, Finish,
 * Wardrobe, HALFFADER). The scene's own part (Level.<scene>.cs, run before the GUI is built) adds
 * its scene script, its per-level groups (Coins-lN with CoinGuide children, Enemies-lN, flag-lN,
 * player-start-pst-lK ...), its finish triggers and its own objects, through the helpers below.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using I2.Loc;

public static partial class Scenes
{
	// The characters, in the order of Registry.active_player_id.
	static readonly string[] s_PlayerNames = { "Sara", "Oscar", "Kai" };

	/// <summary>
	/// The shared objects of the level scene being built, for its own part.
	/// </summary>
	public static class LevelParts
	{
		public static GameObject scene;
		public static GameObject controls;
		public static GameObject camera;
		public static GameObject[] players;
		public static LanguageSource terms;
	}

	static void Level(string name)
	{
		LevelShared();
		switch (name)
		{
		case "miestas04": Miestas04(); break;
		case "sachta_new": Sachta_new(); break;
		case "mishkas03": Mishkas03(); break;
		case "pelke": Pelke(); break;
		case "namas": Namas(); break;
		case "ola": Ola(); break;
		case "fabrikas": Fabrikas(); break;
		case "fabrikas02": Fabrikas02(); break;
		case "sapnas02": Sapnas02(); break;
		case "hrotorg": Hrotorg(); break;
		}
		// The GUI comes last: its scripts (the FADER's tween among them) then run after the scene's
		// own each frame, so a fade's end (a cut-scene's end enabling the HUD) has the last word.
		Build.Obj("EventSystem", null, typeof(EventSystem));
		LevelGui();
	}

	static void LevelShared()
	{
		GameObject camera = Build.Obj("Main Camera", null, typeof(Camera), typeof(AudioListener));
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0f, 4f, -16f);
		CameraFollow follow = camera.AddComponent<CameraFollow>();
		follow.m_Offset = new Vector3(0f, 1f, -16f);
		LevelParts.camera = camera;

		// Prefabs wait under an inactive root: their copies are made active.
		GameObject prefabs = Build.Obj("Prefabs", null);
		prefabs.SetActive(false);
		GameObject coin = Build.Obj("Coin", prefabs, typeof(Coin));
		SphereCollider coinCollider = coin.AddComponent<SphereCollider>();
		coinCollider.isTrigger = true;
		coinCollider.radius = 0.5f;
		Build.Obj("energy", coin);
		GameObject splash = Build.Obj("Splash", prefabs);
		GameObject orange = Build.Obj("Orange", prefabs, typeof(Rigidbody), typeof(SphereCollider));
		orange.GetComponent<SphereCollider>().radius = 0.25f;
		orange.tag = "apelsinas";
		orange.AddComponent<ProjectileHandler>().part = splash;

		GameObject registryObject = Build.Obj("Registry", null);
		Registry registry = registryObject.AddComponent<Registry>();
		registry.coinPrefab = coin;
		LevelParts.players = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			LevelParts.players[i] = LevelPlayer(i, orange);
			registry.players[i] = LevelParts.players[i];
		}


		GameObject controls = Build.Obj("Controls", null, typeof(HUD), typeof(Pause), typeof(WardrobeInventory));
		controls.tag = "Controls";
		LevelParts.controls = controls;

		GameObject scene = Build.Obj("Scene", null);
		scene.tag = "Scene";
		LevelParts.scene = scene;

		Build.Obj("FinishUI", null, typeof(FinishUI));
		Build.Obj("IconsBalloon", null, typeof(IconsBalloon));
		LevelTitles();

		GameObject sounds = Build.Obj("SoundPlayer", null, typeof(AudioSource));
		SoundPlayer soundPlayer = sounds.AddComponent<SoundPlayer>();
		string[] soundNames = Enum.GetNames(typeof(SoundTypes));
		soundPlayer.m_Clips = new AudioClip[soundNames.Length];
		for (int i = 0; i < soundNames.Length; i++)
			soundPlayer.m_Clips[i] = Build.Clip(soundNames[i], 0.5f);

		Ground(new Vector3(0f, -0.5f, 0f), new Vector3(400f, 1f, 400f));
	}

	static GameObject LevelPlayer(int id, GameObject orange)
	{
		GameObject player = Build.Obj("Player" + id, null, typeof(Rigidbody));
		player.tag = "Player";
		CapsuleCollider body = player.AddComponent<CapsuleCollider>();
		// The feet (the object's origin) stay just below the capsule, so the ground ray does not
		// start inside it.
		body.center = new Vector3(0f, 1.05f, 0f);
		body.height = 2f;
		body.radius = 0.4f;
		body.sharedMaterial = new PhysicMaterial();
		player.AddComponent<CharacterMotor>();
		player.AddComponent<Inventory>();

		GameObject model = Build.Obj("Model", player, typeof(Animator));
		foreach (string item in WardrobeSaving.instance.m_ItemNames)
			Build.Obj(item, model).SetActive(false);

		GameObject title = Build.UI("Canvas", player, typeof(Canvas), typeof(face));
		Build.UI("Text", title, typeof(Text));
		title.SetActive(false);

		GameObject hand = Build.Obj("Projectile", player);
		hand.layer = 2;	// Ignore Raycast: the throwing range is no obstacle
		hand.transform.localPosition = new Vector3(0f, 0.5f, 0f);
		SphereCollider reach = hand.AddComponent<SphereCollider>();
		reach.isTrigger = true;
		reach.radius = 8f;
		hand.AddComponent<Projectile>().projectile = orange;

		CustomCharacterController controller = player.AddComponent<CustomCharacterController>();
		controller.m_ID = id;
		return player;
	}

	static void LevelGui()
	{
		GameObject gui = Build.Obj("GUICamera", null, typeof(Camera));
		GameObject canvas = Build.UI("Canvas", gui, typeof(Canvas));

		GameObject fader = Build.UI("FADER", canvas, typeof(Image));
		fader.GetComponent<Image>().color = Color.black;
		TweenTextColor fade = fader.AddComponent<TweenTextColor>();
		fade.enabled = false;
		fade.duration = 1f;
		fade.from = Color.black;
		fade.to = Color.black;
		Build.UI("Text", fader, typeof(Text)).GetComponent<Text>().text = "Loading...";

		GameObject hud = Build.UI("HUD", canvas);
		foreach (string button in new[] { "Jump", "Left", "Right", "Skip", "Use", "Fire" })
		{
			GameObject go = Build.UI(button + " Button", hud, typeof(Image), typeof(Button), typeof(EventTrigger));
			Build.UI("Help", go, typeof(Image)).SetActive(false);
		}
		foreach (string panel in new[] { "Score Panel", "Time Panel" })
		{
			GameObject go = Build.UI(panel, hud, typeof(Image));
			Build.UI("Text", go, typeof(Text));
			Build.UI("Fill", go, typeof(Image));
		}
		Build.UI("Pause Button", hud, typeof(Image), typeof(Button));
		GameObject inventor = Build.UI("Inventor Button", hud, typeof(Image), typeof(EventTrigger));
		Build.UI("Image", inventor, typeof(Image));

		GameObject pause = Build.UI("Pause", canvas, typeof(Image));
		pause.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 1500f);
		GameObject pauseElements = Build.UI("PauseElements", pause);
		Build.UI("Level", pauseElements, typeof(Text));
		foreach (string button in new[] { "Continue", "Replay", "Graphics", "Menu" })
			Build.UI(button, pauseElements, typeof(Image), typeof(Button));
		GameObject graphics = Build.UI("GraphicsElements", pause);
		foreach (string mark in new[] { "HighOff", "HighOn", "LowOff", "LowOn" })
			Build.UI(mark, graphics, typeof(Image));
		foreach (string button in new[] { "ButtonLow", "ButtonHigh", "Back" })
			Build.UI(button, graphics, typeof(Image), typeof(Button));
		graphics.SetActive(false);

		Build.UI("HALFFADER", canvas, typeof(Image)).SetActive(false);

		GameObject finish = Build.UI("Finish", canvas, typeof(Image));
		finish.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 1600f);
		GameObject energy = Build.UI("Energy", finish);
		Build.UI("lbl-energy", energy, typeof(Text));
		GameObject progress = Build.UI("progress", energy, typeof(Image));
		progress.transform.localScale = new Vector3(2f, 1f, 1f);
		Build.UI("Level", finish, typeof(Text));
		GameObject stars = Build.UI("Stars", finish);
		foreach (string star in new[] { "star-finish", "star-dust", "star-time" })
			Build.UI(star, stars, typeof(Image));
		foreach (string button in new[] { "Replay", "Menu", "Continue" })
			Build.UI(button, finish, typeof(Image), typeof(Button));

		LevelWardrobe(canvas);
	}

	static void LevelWardrobe(GameObject canvas)
	{
		GameObject wardrobe = Build.UI("Wardrobe", canvas, typeof(Image));
		GameObject items = Build.UI("Items", wardrobe);
		for (int i = 0; i < 8; i++)
		{
			GameObject item = Build.UI("Item" + i, items, typeof(Image));
			foreach (string part in new[] { "CheckMark", "PriceField", "Coin", "Free" })
				Build.UI(part, item, typeof(Image));
			Build.UI("Button", item, typeof(Image), typeof(Button));
			Build.UI("Text", item, typeof(Text));
		}
		Build.UI("ClaimButton", wardrobe, typeof(Image), typeof(Button));
		Build.UI("ClaimTomorow", wardrobe, typeof(Image));
		GameObject counter = Build.UI("CoinCounter", wardrobe, typeof(Image));
		Build.UI("Text", counter, typeof(Text));
		Build.UI("Back", wardrobe, typeof(Image), typeof(Button));
		GameObject characters = Build.UI("Characters", wardrobe);
		for (int i = 0; i < 3; i++)
		{
			GameObject character = Build.Obj("Player" + i, characters, typeof(Animator));
			GameObject model = Build.Obj(s_PlayerNames[i], character);
			foreach (string name in WardrobeSaving.instance.m_ItemNames)
				Build.Obj(name, model).SetActive(false);
		}
		GameObject free = Build.UI("FreeToday", wardrobe);
		for (int i = 0; i < 9; i++)
			Build.UI("Item" + i, free, typeof(Image));
	}

	// The titles overlay: the term source (filled by the scene's part) and its first child, shown
	// with the title.
	static void LevelTitles()
	{
		GameObject titles = Build.Obj("Titles", null);
		LevelParts.terms = titles.AddComponent<LanguageSource>();
		GameObject overlay = Build.UI("TitlesCanvas", titles, typeof(Canvas));
		Text text = Build.UI("Text", overlay, typeof(Text)).GetComponent<Text>();
		overlay.SetActive(false);
		TitlesIntroUIController controller = titles.AddComponent<TitlesIntroUIController>();
		controller.m_TitlesCanvas = overlay;
		controller.m_TitlesText = text;
		controller.m_widthRegular = 1800f;
		controller.m_widthReduced = 1200f;
	}

	// ---- helpers for the scenes' own parts ----

	/// <summary>
	/// The scene script on the "Scene" object.
	/// </summary>
	static T LevelScript<T>() where T : Component
	{
		return LevelParts.scene.AddComponent<T>();
	}

	/// <summary>
	/// A group of coin guides (Coins-lN): Registry.InitCoins puts a coin at each.
	/// </summary>
	static GameObject CoinGuides(string name, CoinGuide.axisEnum axis, bool positiveDirection, params Vector3[] positions)
	{
		GameObject group = Build.Obj(name, null);
		for (int i = 0; i < positions.Length; i++)
		{
			GameObject guide = Build.Obj("coin" + i, group);
			guide.transform.position = positions[i];
			CoinGuide data = guide.AddComponent<CoinGuide>();
			data.axis = axis;
			data.positiveDirection = positiveDirection;
		}
		return group;
	}

	/// <summary>
	/// A flag group (flag-lN) holding the level's finish trigger ("finish").
	/// </summary>
	static FinishTrigger FinishFlag(string name, Vector3 position)
	{
		GameObject flag = Build.Obj(name, null);
		flag.transform.position = position;
		GameObject finish = Build.Obj("finish", flag);
		BoxCollider box = finish.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(2f, 4f, 4f);
		return finish.AddComponent<FinishTrigger>();
	}

	/// <summary>
	/// A marker the scene script moves the player to (player-start-pst-lK).
	/// </summary>
	static GameObject PlayerStart(string name, Vector3 position, Vector3 euler)
	{
		GameObject start = Build.Obj(name, null);
		start.transform.position = position;
		start.transform.eulerAngles = euler;
		return start;
	}

	/// <summary>
	/// A TriggerCommands trigger box.
	/// </summary>
	static TriggerCommands CommandTrigger(string name, GameObject parent, Vector3 position, Vector3 size)
	{
		GameObject go = Build.Obj(name, parent);
		go.transform.position = position;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = size;
		TriggerCommands trigger = go.AddComponent<TriggerCommands>();
		trigger.condition = new TriggerCommands.Condition();
		return trigger;
	}

	/// <summary>
	/// Solid ground: the players stand on it (their ground ray hits its top).
	/// </summary>
	static GameObject Ground(Vector3 center, Vector3 size)
	{
		GameObject ground = Build.Obj("ground", null);
		ground.transform.position = center;
		ground.AddComponent<BoxCollider>().size = size;
		return ground;
	}

	/// <summary>
	/// Where the players stand when the level starts (Registry puts all at Player0's place).
	/// </summary>
	static void PlacePlayers(Vector3 position, Vector3 euler)
	{
		foreach (GameObject player in LevelParts.players)
		{
			player.transform.position = position;
			player.transform.eulerAngles = euler;
		}
	}

	/// <summary>
	/// A term of the level's titles (TitlesController reads them by index).
	/// </summary>
	static void LevelTerm(string term, string text)
	{
		LevelParts.terms.mTerms.Add(new TermData { Term = term, Languages = new[] { text } });
	}
}

/// <summary>
/// Stands in for a cut-scene's animation clip events: the clip shows the Skip button after
/// skipAfter seconds and ends the cut-scene (CutScene.SkipCutScene) after length seconds.
/// </summary>
public class CutSceneClip : MonoBehaviour
{
	public float skipAfter = 1f;
	public float length = 30f;

	void Start()
	{
		Invoke("ShowSkip", skipAfter);
		Invoke("End", length);
	}

	void ShowSkip()
	{
		GetComponent<CutScene>().EnableSkipButton(1);
	}

	void End()
	{
		GetComponent<CutScene>().SkipCutScene();
	}
}
