/*
 * Sets up the Sachta scene for SACHTA through LAST_IN_SACHTA. After BaseScene.Init it keeps only
 * the current level's groups active, starting at suffix 2, and per level places the player and
 * hides one start arrow. On the first level, two chained coroutines show the talking heads after
 * two seconds. They also keep the HUD's Inventor button hidden until the talking heads' audio
 * ends.
 */
using System.Collections;
using UnityEngine;

public class SachtaScene : BaseScene
{
    public GameObject frontBg;
    public GameObject intro;
    public GameObject cam;
    public GameObject talkingHeads;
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

        int levelSuffix = 2;
        for (int i = (int)Registry.Levels.SACHTA; i <= (int)Registry.Levels.LAST_IN_SACHTA; i++)
        {
            GameObject.Find("Coins-l" + levelSuffix).SetActive(Registry.currentLevel == i);
            GameObject.Find("Enemies-l" + levelSuffix).SetActive(Registry.currentLevel == i);
            GameObject.Find("flag-l" + levelSuffix).SetActive(Registry.currentLevel == i);
            levelSuffix++;
        }

        switch (Registry.currentLevel)
        {
            case (int)Registry.Levels.SACHTA: //sachta 1
                StartCoroutine(EnableTalkingHeadsAfter(2f));
                GameObject.Find("start arrow4").SetActive(false);
                break;
            case (int)Registry.Levels.SACHTA_2: //sachta 2
                Transform pst1 = GameObject.Find("player-start-pst-l4").transform;
                Registry.player.transform.position = pst1.position;
                GameObject.Find("start arrow5").SetActive(false);
                break;
            case (int)Registry.Levels.SACHTA_3: //sachta 3
                Transform pst2 = GameObject.Find("player-start-pst-l5").transform;
                Registry.player.transform.position = pst2.position;
                GameObject.Find("start arrow6").SetActive(false);
                break;
            case (int)Registry.Levels.SACHTA_4: //sachta 4
                // SACHTA_4 moves the player but hides no start arrow.
                Transform pst3 = GameObject.Find("player-start-pst-l6").transform;
                Registry.player.transform.position = pst3.position;
                break;
        }

        FindObjectOfType<Registry>().InitCoins();
    }

    IEnumerator EnableTalkingHeadsAfter(float after)
    {
        yield return new WaitForSeconds(after);
        // The button coroutine is started only after the talking heads are active, since its loop
        // reads their AudioSource.
        talkingHeads.SetActive(true);
        StartCoroutine(EnableInventorAfterIntro());
    }

    IEnumerator EnableInventorAfterIntro()
    {       
        // transform.Find also reaches inactive children, so the button is found under GUICamera
        // even when it is currently hidden.
        GameObject button = GameObject.Find("GUICamera").transform.Find("Canvas/HUD/Inventor Button").gameObject;
        button.SetActive(false);
        // The coroutine waits frame by frame while the talking heads' audio plays or the game is
        // paused. It then waits one more second before showing the button.
        while (talkingHeads.GetComponent<AudioSource>().isPlaying || Pause.IsPaused)
        {
            yield return null;
        }
        yield return new WaitForSeconds(1);
        button.SetActive(true);
    }
}
