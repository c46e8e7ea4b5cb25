using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The chaser scenes (mishkas03, pelke, namas) as a player meets them: each level's set-up, and the
/// bear, the beaver and Benas waking, chasing, being stunned by a trap and catching the player.
/// </summary>
public class ChaserTests : System.IDisposable
{
	// The menu starts (Main), then the level loads as IntroMap.PlayLevel loads it.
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
		Bebras.resetKey = false;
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

	// The player touches a trigger (or a trigger touches another), as physics would report it.
	static void Touch(GameObject a, string b)
	{
		EngineHost.Trigger(a, Find(b), true);
		EngineHost.Step();
	}

	static bool Playing(string path)
	{
		return Find(path).GetComponent<AudioSource>().isPlaying;
	}

	// ---- 9. Level set-up ----

	[Theory]
	[InlineData(Registry.Levels.MISKAS, "Coins-l6", 0f, 5)]
	[InlineData(Registry.Levels.MISKAS_2, "Coins-l7", -20f, 4)]
	[InlineData(Registry.Levels.MISKAS_3, "Coins-l8", -40f, 5)]
	public void Mishkas_ShowsTheLevelsGroups_PlacesThePlayer_SpawnsCoins(Registry.Levels level, string coins, float startX, int count)
	{
		StartLevel(level);

		foreach (string group in new[] { "Coins-l", "Enemies-l", "flag-l" })
			for (int l = 6; l <= 8; l++)
				Assert.Equal(l == (int)level, Find(group + l).activeSelf);
		Assert.Equal(startX, Registry.player.transform.position.x, 3);
		Assert.Equal(count, Registry.totalScore);
		Assert.All(Find(coins).transform.Cast<Transform>(), t => Assert.NotNull(t.GetComponent<Coin>()));

		Image fader = Find("GUICamera/Canvas/FADER").GetComponent<Image>();
		EngineHost.Run(1.1f);
		Assert.Equal(0f, fader.color.a);
	}
}
