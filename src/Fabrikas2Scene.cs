/*
 * Sets up the Fabrikas scene for its later levels, FABRIKAS_4 through FABRIKAS_6, based on the
 * level stored in Registry. Awake may reload saved progress first. Start then runs the shared
 * BaseScene.Init, keeps only the current level's coin, enemy and flag groups active, and applies
 * per-level player placement and prop changes. It asks the Registry to initialise coins last,
 * after those groups are settled.
 */
using UnityEngine;

public class Fabrikas2Scene : BaseScene
{
    public GameObject frontBg;
    public GameObject introSound;
    public GameObject blueCard;
    public GameObject arrowToBlueCard;
    public Door dor;
    private string flag;

    void Awake()
    {
        // Saved progress is reloaded from PlayerPrefs unless the first entry of
        // Registry.levelUnlocked is exactly 1.
        if (Registry.levelUnlocked[0] != 1)
        {
            SaveManager.LoadData();
        }
    }

    void Start()
    {
        base.Init();

        // Suffix 21 goes with FABRIKAS_4 and rises by one per level index, so with the second
        // level of the range current only Coins-l22, Enemies-l22 and flag-l22 stay active.
        int levelSuffix = 21;
        for (int i = (int)Registry.Levels.FABRIKAS_4; i <= (int)Registry.Levels.FABRIKAS_6; i++)
        {
            // GameObject.Find returns only active objects, so every one of these groups must be
            // active in the scene when Start runs, or the SetActive call throws.
            GameObject.Find("Coins-l" + levelSuffix).SetActive(Registry.currentLevel == i);
            GameObject.Find("Enemies-l" + levelSuffix).SetActive(Registry.currentLevel == i);
            GameObject.Find("flag-l" + levelSuffix).SetActive(Registry.currentLevel == i);
            levelSuffix++;
        }

        switch (Registry.currentLevel)
        {
            case (int)Registry.Levels.FABRIKAS_4:
                if (Time.timeScale == 1)
                {
                    introSound.SetActive(true);
                }
                break;
            case (int)Registry.Levels.FABRIKAS_5:
                Transform pst = GameObject.Find("player-start-pst-l14").transform;
                Registry.player.transform.position = pst.position;
                GameObject.Find("durys003").GetComponent<Door>().SetDorOpened();
                blueCard.SetActive(false);
                arrowToBlueCard.SetActive(false);
                GameObject.Find("trigger (blue_card)").SetActive(false);
                GameObject.Find("arow-sys_switcher").SetActive(false);
                GameObject.Find("trigger (switch+sounds)").SetActive(false);
                GameObject.Find("attention-switch-last-lvl").SetActive(false);
                break;
            case (int)Registry.Levels.FABRIKAS_6:
                Transform pst2 = GameObject.Find("player-start-pst-l15").transform;
                Registry.player.transform.position = pst2.position;
                GameObject.Find("durys003").GetComponent<Door>().SetDorOpened();
                blueCard.SetActive(false);
                arrowToBlueCard.SetActive(false);
                GameObject.Find("trigger (blue_card)").SetActive(false);
                GameObject.Find("Card (red)").SetActive(false);
                GameObject.Find("trigger (red_card)").SetActive(false);
                GameObject.Find("movable_0").SetActive(false);
                dor.SetDorOpened();
                break;
        }

        FindObjectOfType<Registry>().InitCoins();
    }
}
