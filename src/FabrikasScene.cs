/*
 * Sets up the Fabrikas scene for FABRIKAS through FABRIKAS_3. After BaseScene.Init it caches the
 * object tagged Controls and starts a fade. It then keeps only the current level's coin, enemy and
 * flag groups active and places the player per level, before the Registry initialises coins.
 */
using System.Collections;
using UnityEngine;

public class FabrikasScene : BaseScene
{
    public GameObject frontBg;
    public GameObject introSound;
    public Door dor;
    private string flag;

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
        controls = GameObject.FindWithTag("Controls");

        FadeOut(null, false);

        // Suffix 18 goes with FABRIKAS and rises by one per level index, giving 19 and 20 for the
        // next two levels in the loop.
        int levelSuffix = 18;
        for (int i = (int)Registry.Levels.FABRIKAS; i <= (int)Registry.Levels.FABRIKAS_3; i++)
        {
            GameObject.Find("Coins-l" + levelSuffix).SetActive(Registry.currentLevel == i);
            GameObject.Find("Enemies-l" + levelSuffix).SetActive(Registry.currentLevel == i);
            GameObject.Find("flag-l" + levelSuffix).SetActive(Registry.currentLevel == i);
            levelSuffix++;
        }

        switch (Registry.currentLevel)
        {
            case (int)Registry.Levels.FABRIKAS:
                // The intro sound is switched on only when Time.timeScale is exactly 1.
                if (Time.timeScale == 1)
                {
                    introSound.SetActive(true);
                }
                break;
            case (int)Registry.Levels.FABRIKAS_2: //fabrikas 2
                // Runs as a coroutine, so m_LastInput is set to -1 only after 0.1 seconds have
                // passed, not during Start itself.
                StartCoroutine(ChangePlayerRotation(0.1f));
                Transform pst = GameObject.Find("player-start-pst-l11").transform;
                Registry.player.transform.position = pst.position;
                break;
			case (int)Registry.Levels.FABRIKAS_3: 
				Transform pst2 = GameObject.Find("player-start-pst-l12").transform;
				Registry.player.transform.position = pst2.position;
			    dor.SetDorOpened();
				GameObject.Find("trigger (blue_card)").SetActive(false);
			    GameObject.Find("blue_card").SetActive(false);
                break;
        }

        FindObjectOfType<Registry>().InitCoins();
    }

    IEnumerator ChangePlayerRotation(float delay)
    {
        yield return new WaitForSeconds(delay);
        Registry.player.GetComponent<CustomCharacterController>().m_LastInput = -1;
    }

    /// <summary>
    /// The screen fade alpha is forced to 0 before LoadMenu, so the menu is reached with the fade
    /// cleared.
    /// </summary>
    void ResetScreenAlphaAndLoadMenu()
    {
        ScreenFade.CurrentAlpha = 0;
        LoadMenu();
    }
}
