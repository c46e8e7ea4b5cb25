/*
 * Sets up the Hrotorg scene for HROTORG through LAST_IN_HROTHORG and handles leaving its final
 * level. Start first disables the boss and shifts it five units right, then runs BaseScene.Init,
 * keeps only the current level's groups active and places the player. On HROTORG_3 it also hides
 * the final flag's children, which ActivateFinishLine later shows again. On HROTORG_3 with the
 * finish popup open, LoadMenu shows the intro cut scene instead of going straight to the menu.
 */
using UnityEngine;
using System.Collections;

public class HrotorgScene : BaseScene
{
    public GameObject hrothorg;
    Vector3 initBossPosition;
    public GameObject frontBg;
    public GameObject intro;
    public GameObject cam;
    private string flag;
    private GameObject lastLvlFlag;

    void Awake()
    {
        if (Registry.levelUnlocked[0] != 1)
        {
            SaveManager.LoadData();
        }
    }

    void Start()
    {
        if (hrothorg)
        {
            initBossPosition = hrothorg.transform.position;
            hrothorg.GetComponent<CallaNixObject>().ExecuteCommand("Disable");

            // deltaX is raised by the same 5 as the x shift, so the controller's offset stays in
            // step with the moved transform.
            hrothorg.transform.position += new Vector3(5, 0, 0);
            hrothorg.GetComponent<HrothorgCtrl>().deltaX += 5;
        }
        base.Init();

        int levelSuffix = 26;
        for (int i = (int)Registry.Levels.HROTORG; i <= (int)Registry.Levels.LAST_IN_HROTHORG; i++)
        {
            GameObject.Find("Coins-l" + levelSuffix).SetActive(Registry.currentLevel == i);
            GameObject.Find("Enemies-l" + levelSuffix).SetActive(Registry.currentLevel == i);
            GameObject.Find("flag-l" + levelSuffix).SetActive(Registry.currentLevel == i);
            levelSuffix++;
        }

        switch (Registry.currentLevel)
        {
            case (int)Registry.Levels.HROTORG:
                break;
            case (int)Registry.Levels.HROTORG_2: //hrotorgas 2
                Transform pst = GameObject.Find("player-start-pst-l28").transform;
                Registry.player.transform.position = pst.position;
                break;
            case (int)Registry.Levels.HROTORG_3: //hrotorgas 3
                // The loop leaves levelSuffix one past the last suffix it used, so decrementing
                // points at the flag group of LAST_IN_HROTHORG; with three levels using 26 to 28,
                // the loop ends at 29 and this gives 28.
                levelSuffix--;
                Debug.Log("flag-l" + levelSuffix);
                lastLvlFlag = GameObject.Find("flag-l" + levelSuffix);
                for (int i = 0; i < lastLvlFlag.transform.childCount; i++)
                {
                    lastLvlFlag.transform.GetChild(i).gameObject.SetActive(false);
                }
                Transform pst2 = GameObject.Find("player-start-pst-l29").transform;
                Registry.player.transform.position = pst2.position;
                break;
        }

        FindObjectOfType<Registry>().InitCoins();
    }

    public void ActivateFinishLine()
    {
        // This relies on lastLvlFlag, which only the HROTORG_3 branch of Start assigns; called on
        // any other level it dereferences null.
        for (int i = 0; i < lastLvlFlag.transform.childCount; i++)
        {
            lastLvlFlag.transform.GetChild(i).gameObject.SetActive(true);
        }
    }

    IEnumerator ChangePlayerRotation(float delay)
    {
        yield return new WaitForSeconds(delay);
    }

    public override void LoadMenu()
    {
        flag = "menu";
        // Only the finish-popup case on HROTORG_3 takes the cut scene path; every other case falls
        // through to the base menu load.
        if (Registry.currentLevel == (int)Registry.Levels.HROTORG_3 && GameObject.Find("FinishUI").GetComponent<FinishUI>().popupOpened)
        {            
            FadeIn(delegate ()
            {
                ShowIntro();
                FadeOut(null, false);
            }, false);
        }
        else
        {
            base.LoadMenu();
        }
    }

    public void ShowIntro()
    {
        CutScene camera = intro.transform.Find("camera").GetComponent<CutScene>();
        camera.Init();
        camera.SetSkipDelegate(delegate ()
        {
            // Skipping the cut scene loads build index 0 directly.
            Application.LoadLevel(0);
        });

        intro.SetActive(true);
        GameObject halfScreenFader = GameObject.Find("HALFFADER");
        if (halfScreenFader)
        {
            halfScreenFader.SetActive(false);
        }
    }
}
