/*
 * Sets up the Ola scene for OLA through LAST_IN_OLA. After BaseScene.Init it keeps only the
 * current level's coin and flag groups active, starting at suffix 15. On the second and third
 * levels it moves the player to the l23 or l24 marker, and the Registry initialises coins last.
 */
using UnityEngine;

public class OlaScene : BaseScene
{
    void Awake()
    {
        if (Registry.levelUnlocked[0] != 1)
        {
            SaveManager.LoadData();
        }
    }

    void Start()
    {
        base.Init();

        int levelSuffix = 15;
        for (int i = (int)Registry.Levels.OLA; i <= (int)Registry.Levels.LAST_IN_OLA; i++)
        {
            // Each level here has only coin and flag groups; unlike the other scenes, there is no
            // enemy group to toggle.
            GameObject.Find("Coins-l" + levelSuffix).SetActive(Registry.currentLevel == i);
            GameObject.Find("flag-l" + levelSuffix).SetActive(Registry.currentLevel == i);
            levelSuffix++;
        }

        switch (Registry.currentLevel)
        {
            case (int)Registry.Levels.OLA:
                break;
            case (int)Registry.Levels.OLA_2: //ola 2
                Transform pst = GameObject.Find("player-start-pst-l23").transform;
                Registry.player.transform.position = pst.position;
                break;
            case (int)Registry.Levels.OLA_3: //ola 3
                Transform pst2 = GameObject.Find("player-start-pst-l24").transform;
                Registry.player.transform.position = pst2.position;
                break;
        }

        FindObjectOfType<Registry>().InitCoins();
    }
}
