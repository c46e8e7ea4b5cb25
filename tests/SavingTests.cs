/*
 * Tests that SaveManager writes and restores the Registry's per-level stars and unlock states, the
 * audio and quality settings and the coin count, that LevelManager numbers levels from 1 and
 * refuses numbers out of range, and that Settings.getGameData falls back to a default. Registry
 * and Settings are static, so each test resets or clears them first and puts them back afterwards.
 */
using UnityEngine;
using Xunit;

public class SavingTests
{
	[Fact]
	public void SaveManager_RoundTripsEveryLevelAndTheSettings()
	{
		// Reset first, because values left in the static Registry by other tests would otherwise
		// mix with the ones saved here.
		EngineHost.Reset();
		Registry.levelStars = new int[29];
		Registry.levelUnlocked = new int[29];
		Registry.levelStars[5] = 3;
		Registry.levelStars[28] = 2;
		Registry.levelUnlocked[1] = 1;
		Registry.levelUnlocked[28] = 2;
		Registry.audioOn = false;
		Registry.currentQuality = Registry.HIGH_QUALITY;
		Registry.collectedCoins = 77;
		SaveManager.SaveData();

		// Fresh arrays and the opposite settings, so each assert below can pass only if LoadData
		// brought back the saved value.
		Registry.levelStars = new int[29];
		Registry.levelUnlocked = new int[29];
		Registry.audioOn = true;
		Registry.currentQuality = Registry.MEDIUM_QUALITY;
		Registry.collectedCoins = 0;
		SaveManager.LoadData();

		Assert.Equal(3, Registry.levelStars[5]);
		Assert.Equal(2, Registry.levelStars[28]);
		// Slot 0 was left at 0 when saving, yet a load is expected to give it 2.
		Assert.Equal(2, Registry.levelUnlocked[0]);
		Assert.Equal(1, Registry.levelUnlocked[1]);
		Assert.Equal(2, Registry.levelUnlocked[28]);
		Assert.False(Registry.audioOn);
		// Loading with audio off is expected to mute the AudioListener, not only set the flag.
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(Registry.HIGH_QUALITY, Registry.currentQuality);
		Assert.Equal(77, Registry.collectedCoins);

		// Put the statics back to sound on, medium quality and no coins, so later tests start from
		// these.
		Registry.audioOn = true;
		AudioListener.volume = 1;
		Registry.currentQuality = Registry.MEDIUM_QUALITY;
		Registry.collectedCoins = 0;
	}

	[Fact]
	public void LevelManager_CountsLevelsFromOneAndKeepsBounds()
	{
		EngineHost.Reset();
		LevelManager levels = new LevelManager();
		// Levels are numbered from 1 here, so GetStars(1) reads the first level: no stars yet,
		// unlocked (1), while level 2 is still locked and reports -1.
		Assert.Equal(0, levels.GetStars(1));
		Assert.Equal(1, levels.GetLockStatus(1));
		Assert.Equal(-1, levels.GetStars(2));

		// A first score on level 1 returns true and opens level 2, whose stars then read 0.
		Assert.True(levels.SetStars(1, 2));
		Assert.Equal(0, levels.GetStars(2));
		// A score of 1, lower than the stored 2, is refused with false.
		Assert.False(levels.SetStars(1, 1));
		// A new LevelManager sees the same 2 stars, so the value is kept outside the instance.
		Assert.Equal(2, new LevelManager().GetStars(1));

		// 0 and 31 both lie out of range: the getter gives -1, and the setter and Unlock give
		// false.
		Assert.Equal(-1, levels.GetStars(0));
		Assert.Equal(-1, levels.GetStars(31));
		Assert.False(levels.SetStars(31, 3));
		Assert.False(levels.Unlock(0, 1));
	}

	[Fact]
	public void Settings_GameDataFallsBackToItsDefault()
	{
		Settings.gameData.Clear();
		// With no default passed, a missing key yields "0".
		Assert.Equal("0", Settings.getGameData("missing"));
		// A stored null falls back to the given default.
		Settings.setGameData("key", null);
		Assert.Equal("20", Settings.getGameData("key", "20"));
		// A non-string value is read back as its string form.
		Settings.setGameData("key", 3);
		Assert.Equal("3", Settings.getGameData("key"));
		Settings.gameData.Clear();
	}
}
