/*
 * Sets up a scene shared by several levels: Awake loads saved data if needed, and Start shows only
 * the current level's coins, enemies and flags. It then plays the intro cutscene or places the
 * player at a start point. EndCutScene is the cutscene's skip callback and returns control to the
 * player.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class SapnasScene : BaseScene
{
    public GameObject frontBg;
    public GameObject intro;
    public GameObject cam;

    string flag;

	void Awake()
    {
        // The load is skipped once the first level entry already holds 1.
        if (Registry.levelUnlocked[0] != 1)
        {
            SaveManager.LoadData();
        }
    }

	void Start () 
    {
        Init();

        // The name suffix starts at 24 and rises with the level index. GameObject.Find sees only
        // active objects, so every group in the range must be active when Start runs.
        int levelSuffix = 24;
        for (int i = (int)Registry.Levels.SAPNAS; i <= (int)Registry.Levels.SAPNAS_2; i++ )
        {
            GameObject.Find("Coins-l" + levelSuffix).SetActive(Registry.currentLevel == i);
            GameObject.Find("Enemies-l" + levelSuffix).SetActive(Registry.currentLevel == i);
            GameObject.Find("flag-l" + levelSuffix).SetActive(Registry.currentLevel == i);

            levelSuffix++;
        }

        switch (Registry.currentLevel)
        {
            case (int)Registry.Levels.SAPNAS:
                // The intro plays only at normal time scale.
                if (Time.timeScale == 1)
                {
                    CutScene cs = intro.transform.Find("camera").GetComponent<CutScene>();
                    cs.Init();
                    cs.SetSkipDelegate(EndCutScene);
                    intro.SetActive(true);
                }
                break;

            case (int)Registry.Levels.SAPNAS_2:
                GameObject startPos = GameObject.Find("player-start-pst-l26").transform.gameObject;

                Registry.player.transform.position = startPos.transform.position;
                StartCoroutine(ChangePlayerRotation(0.1f));

                intro.SetActive(false);
                break;
        }

        GameObject.FindObjectOfType<Registry>().InitCoins();
    }

    public void EndCutScene()
    {
        cam.GetComponent<Camera>().enabled = true;

        controls.GetComponent<HUD>().EnableHUD(true);

        FadeOut(null, false);
        Destroy(intro);
    }

    IEnumerator ChangePlayerRotation(float delay)
    {
        yield return new WaitForSeconds(delay);
        Registry.player.GetComponent<CustomCharacterController>().m_LastInput = -1f;
    }

}
