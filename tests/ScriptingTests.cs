using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>
/// Level scripting (job 12) and the inventory (job 13), played in miestas04's yard and street as a
/// player would: touching triggers and items, pressing the HUD's Use and Jump buttons.
/// </summary>
public class ScriptingTests : System.IDisposable
{
	// The menu starts (Main), then the level's scene loads with Registry.currentLevel set.
	static void StartLevel(Registry.Levels level)
	{
		Unload();
		EngineHost.Reset();
		ResetGameState();
		Scenes.RegisterAll();
		EngineHost.LoadScene("menu_mishkas");
		EngineHost.Step();
		Registry.currentLevel = (int)level;
		Application.LoadLevel(Registry.levelSceneNames[level]);
		EngineHost.Step();
		EngineHost.Step();
	}

	static void ResetGameState()
	{
		Registry.currentLevel = 0;
		Registry.score = 0;
		Registry.collectedCoins = 0;
		Registry.levelStars = new int[29];
		Registry.levelUnlocked = new int[29];
		Main.m_Intro = true;
		Pause.IsPaused = false;
	}

	static void Unload()
	{
		foreach (GameObject root in EngineHost.Roots)
			Object.Destroy(root);
		EngineHost.Step();
	}

	public void Dispose()
	{
		Unload();
		EngineHost.Reset();
		ResetGameState();
	}

	static GameObject Find(string path)
	{
		return EngineHost.FindAny(path);
	}

	static void Enter(string path)
	{
		EngineHost.Trigger(Registry.player, Find(path), true);
		EngineHost.Step();
	}

	static void Leave(string path)
	{
		EngineHost.Trigger(Registry.player, Find(path), false);
		EngineHost.Step();
	}

	// A press of a HUD button (down, a frame, up).
	static void Press(string button)
	{
		GameObject go = Find("GUICamera/Canvas/HUD/" + button + " Button");
		go.GetComponent<EventTrigger>().OnPointerDown(new PointerEventData(EventSystem.current));
		EngineHost.Step();
		go.GetComponent<EventTrigger>().OnPointerUp(new PointerEventData(EventSystem.current));
		EngineHost.Step();
	}

	static List<string> Warnings()
	{
		List<string> warnings = new List<string>();
		Application.logMessageReceived += (text, stack, type) => {
			if (type == LogType.Warning)
				warnings.Add(text);
		};
		return warnings;
	}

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
		Vector3 shut = Find("Yard/door-blue_key").transform.position;
		Assert.False(Find("Yard/attention-key-door").activeSelf);

		Enter("Yard/trigger-blue_key");
		Assert.True(Find("GUICamera/Canvas/HUD/Use Button").activeSelf);
		Press("Use");
		EngineHost.Run(1.5f);
		Assert.Equal(shut, Find("Yard/door-blue_key").transform.position);

		Enter("Yard/blue_key");
		Assert.True(Carries("blue_key"));
		Assert.Equal(Registry.player.transform, Find("blue_key").transform.parent);
		Assert.False(Find("blue_key/attention").activeSelf);
		Assert.True(Find("Yard/attention-key-door").activeSelf);

		Press("Use");
		EngineHost.Run(0.4f);
		float half = Find("Yard/door-blue_key").transform.position.y;
		Assert.InRange(half, shut.y + 0.5f, shut.y + 2.9f);
		EngineHost.Run(1f);
		Assert.Equal(shut.y + 3f, Find("Yard/door-blue_key").transform.position.y, 2);

		Assert.False(Carries("blue_key"));
		Assert.Equal(Find("Yard").transform, Find("blue_key").transform.parent);
		Assert.Equal(Find("Yard/key-hole").transform.position, Find("blue_key").transform.position);
		Assert.True(Find("blue_key/attention").activeSelf);
		Assert.False(Find("Yard/attention-key-door").activeSelf);
	}
}
