/*
 * Keeps star counts and lock states for 30 levels in PlayerPrefs behind a lazily created single
 * instance. Public methods take 1-based level numbers and shift them to the 0-based arrays and
 * keys, so level 1 is stored as "level_0" and "unlocked_0". A star value of -1 means not yet
 * reached, 0 playable without stars, and higher values are earned stars; lock state 0 is locked
 * and 1 unlocked. Each successful SetStars or Unlock rewrites all keys through Save.
 */
using System;
using UnityEngine;

public class LevelManager
{
    private static LevelManager instance = null;

    private int[] levelStars;   
    private int[] unlocked;
    private int levels = 30;

    public LevelManager()
    {
        levelStars = new int[levels];
        unlocked = new int[levels];

        for (int i = 0; i < levels; i++)
        {
            if (PlayerPrefs.HasKey("level_" + i))
            {
                levelStars[i] = PlayerPrefs.GetInt("level_" + i);
            }
            else
            {
                // level not played yet
                levelStars[i] = -1;
            }

            if (PlayerPrefs.HasKey("unlocked_" + i))
            {
                unlocked[i] = PlayerPrefs.GetInt("unlocked_" + i);
            }
            else
            {
                unlocked[i] = 0;
            }

        }

        // Guarantees level 1 is playable and unlocked on a fresh install; SetStars(1, 0) succeeds
        // because the stored -1 is lower.
        if (GetStars(1) < 0)
        {
            SetStars(1, 0);
        }

        if (GetLockStatus(1) < 1)
        {
            Unlock(1, 1);
        }
    }
    
    public static LevelManager GetInstance()
    {
        if (instance == null)
        {
            instance = new LevelManager();
        }

        return instance;
    }

    
    public int GetStars(int level)
    {
        level -= 1; // normalize to internal level index
        // Numbers outside 1 to 30 give -1, the same value as a level not yet reached.
        if (level >= levels)
        {
            return -1;
        }

        if (level < 0)
        {
            return -1;
        }

        return levelStars[level];
    }


    public bool SetStars(int level, int stars)
    {
        level -= 1; // normalize to internal level index
        if (level >= levels)
        {
            return false;
        }

        if (level < 0)
        {
            return false;
        }

        // Stars only ever rise: with 2 stored, SetStars(level, 2) or SetStars(level, 1) returns
        // false and saves nothing.
        if (levelStars[level] >= stars)
        {
            return false;
        }

        levelStars[level] = stars;

        // a finished level makes the next level playable
        if ((level < (levels - 1)) && (stars > 0))
        {
            if (levelStars[level + 1] < 0)
            {
                levelStars[level + 1] = 0;
            }
        }

        Save();
        return true;
    }


    public int GetLockStatus(int level)
    {
        level -= 1; // normalize to internal level index
        if (level >= levels)
        {
            return -1;
        }

        if (level < 0)
        {
            return -1;
        }

        return unlocked[level];
    }


    public bool Unlock(int level, int lock_state)
    {
        level -= 1; // normalize to internal level index

        if (level >= levels)
        {
            return false;
        }

        if (level < 0)
        {
            return false;
        }

        unlocked[level] = lock_state;
        Save();
        return true;
    }
    

    private void Save()
    {
        for (int i = 0; i < levels; i++)
        {
            PlayerPrefs.SetInt("level_" + i, levelStars[i]);
            PlayerPrefs.SetInt("unlocked_" + i, unlocked[i]);
        }
    }

    public void Reset()
    {
        for (int i = 0; i < levels; i++)
        {
            levelStars[i] = -1;
            PlayerPrefs.SetInt("level_" + i, -1);
            unlocked[i] = 0;
            PlayerPrefs.SetInt("unlocked_" + i, 0);
        }

        levelStars[0] = 0;
        PlayerPrefs.SetInt("level_0", 0);
        unlocked[0] = 1;
        PlayerPrefs.SetInt("unlocked_0", 1);
    }

    public void UnlockAll()
    {
        for (int i = 0; i < levels; i++)
        {
            // Levels not yet reached become 0 so they count as playable; earned stars are kept.
            if (levelStars[i] < 1)
            {
                levelStars[i] = 0;
            }
            PlayerPrefs.SetInt("level_" + i, levelStars[i]);

            unlocked[i] = 1;
            PlayerPrefs.SetInt("unlocked_" + i, 1);
        }

    }

    public void removeLocks()
    {
        for (int i = 0; i < levels; i++)
        {
            unlocked[i] = 1;
            PlayerPrefs.SetInt("unlocked_" + i, 1);
        }
        
        Save();
    }

    /// <summary>
    /// Returns the 1-based number of the first level with exactly 0 stars, playable but not yet
    /// starred, or 0 if there is none; e.g. stars [3, 1, 0, -1, ...] give 3.
    /// </summary>
    public int GetFirstLockedLevel()
    {
        int ret_value = 0;
        
        for (int i = 0; i < levels; i++)
        {
            Debug.LogWarning("unlocked[" + i + "]=" + unlocked[i] + ", data[" + i + "]=" + levelStars[i]);
            if (levelStars[i] == 0)
            {
                ret_value = i + 1;
                break;
            }
        }

        Debug.LogWarning("ret_value=" + ret_value);

        return ret_value;
    }

    public int GetLastPlayedLevel()
    {
        if (PlayerPrefs.HasKey("last_played_level"))
        {
            return PlayerPrefs.GetInt("last_played_level");
        }

        // Defaults to level 1 when nothing has been stored.
        return 1;
    }

    public bool SetLastPlayedLevel()
    {
        // Only positive level numbers are recorded; otherwise the stored value is left as is and
        // false is returned.
        if (Registry.currentLevel > 0)
        {
            SaveLastPlayedLevel();
            return true;
        }

        return false;
    }

    private void SaveLastPlayedLevel()
    {
        PlayerPrefs.SetInt("last_played_level", Registry.currentLevel);
    }

    public int GetCoinsCountToUnlockLevel(int level)
    {
        // Unlike the other methods, this checks the number as given, so 0 through 30 reach the
        // lookup. The setting falls back to "20", and Int32.Parse throws if the stored text is not
        // an integer.
        if (level > levels)
        {
            return 0;
        }

        if (level < 0)
        {
            return 0;
        }

        return Int32.Parse(Settings.getGameData("strawberriesToUnlockLevel_" + level, "20"));
    }

}
