using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// What the tests share to play the game as a player does: an empty world with the game's statics
/// back to their start values, the menu started as the host starts it, a level loaded from it, and
/// the player's taps, HUD presses and contacts. Test files use it with "using static Play;".
/// </summary>
public static class Play
{
	public const string Hud = "GUICamera/Canvas/HUD/";

	// An empty world (EngineHost.Reset destroys its objects as a quitting game does, so OnDisable
	// unhooks FinishUI from the static FinishTrigger.OnLevelFinish), then the game's statics reset.
	public static void Reset()
	{
		EngineHost.Reset();
		ResetStatics();
	}

	// The game's static values as a new run starts them (time scale, volume and quality are
	// EngineHost.Reset's); saved values and the world are kept.
	public static void ResetStatics()
	{
		Registry.currentLevel = 0;
		Registry.active_player_id = 0;
		Registry.score = 0;
		Registry.collectedCoins = 0;
		Registry.levelStars = new int[29];
		Registry.levelUnlocked = new int[29];
		Registry.currentQuality = Registry.MEDIUM_QUALITY;
		Settings.exitButtonPressed = false;
		Settings.nextLevelNr = 0;
		Settings.STORE_MODE = 1;
		Bebras.resetKey = false;
		Main.m_Intro = true;
		Main.m_AllLevelUnlocked = false;
		Pause.IsPaused = false;
		GameBilling.Service = new UnpaidBillingService();
		typeof(WardrobeSaving).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	// The menu as the host starts it (Main), after the given saved values.
	public static void StartMenu(params (string key, int value)[] saved)
	{
		foreach (var entry in saved)
			PlayerPrefs.SetInt(entry.key, entry.value);
		Scenes.RegisterAll();
		EngineHost.LoadScene("menu_mishkas");
		EngineHost.Step();
	}

	// From an empty world the menu starts, then the level loads with that character (and the saved
	// values read from and saved to prefsFile, if given).
	public static void StartLevel(Registry.Levels level, int player = 0, bool interstitial = false, string prefsFile = null)
	{
		Reset();
		if (prefsFile != null)
			EngineHost.UsePrefsFile(prefsFile);
		StartMenu();
		Registry.active_player_id = player;
		OpenLevel(level, interstitial);
	}

	// From the menu, the level loads as IntroMap.PlayLevel loads it: Registry.currentLevel set (and
	// the level's interstitial prepared, if asked), then the level's scene.
	public static void OpenLevel(Registry.Levels level, bool interstitial = false)
	{
		Registry.currentLevel = (int)level;
		if (interstitial)
			Main.m_Instance.Get<AdsController>().PrepareInterstitialForLevel(false);
		Application.LoadLevel(Registry.levelSceneNames[level]);
		EngineHost.Step();
		EngineHost.Step();
	}

	public static GameObject Find(string path)
	{
		return EngineHost.FindAny(path);
	}

	public static void Click(string path)
	{
		Find(path).GetComponent<Button>().onClick.Invoke();
		EngineHost.Step();
	}

	// A HUD button pressed (Down) or let go (Up), then a frame.
	public static void Down(string path)
	{
		Find(path).GetComponent<EventTrigger>().OnPointerDown(new PointerEventData(EventSystem.current));
		EngineHost.Step();
	}

	public static void Up(string path)
	{
		Find(path).GetComponent<EventTrigger>().OnPointerUp(new PointerEventData(EventSystem.current));
		EngineHost.Step();
	}

	// a touches the trigger b (the player a trigger, or a trigger another), as physics would report it.
	public static void Touch(GameObject a, string b)
	{
		EngineHost.Trigger(a, Find(b), true);
		EngineHost.Step();
	}

	// The player enters that trigger.
	public static void Enter(string path)
	{
		Touch(Registry.player, path);
	}

	public static bool Playing(string path)
	{
		return Find(path).GetComponent<AudioSource>().isPlaying;
	}

	// A group's coins (its children with a Coin).
	public static GameObject[] Coins(string group)
	{
		return Find(group).transform.Cast<Transform>().Select(t => t.gameObject).Where(go => go.GetComponent<Coin>() != null).ToArray();
	}
}

/// <summary>
/// A test class whose every test ends on an empty world and reset statics (Play.Reset).
/// </summary>
public abstract class PlayTests : System.IDisposable
{
	public void Dispose()
	{
		Play.Reset();
	}
}
