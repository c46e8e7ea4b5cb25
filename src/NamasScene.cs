/*
 * Sets up the Namas scene for NAMAS through LAST_IN_NAMAS and restores it after the player is
 * caught. Start runs BaseScene.Init, records the key part's position and parent, keeps only the
 * current level's groups active, places the player and hides level props. It then initialises
 * coins and enables the scene's AudioSource. Reset returns the key, resets the Benas component,
 * moves a caught player left of x 425 to a fixed point and shows a help arrow that is destroyed
 * after five seconds.
 */
using UnityEngine;
using System.Collections;

public class NamasScene : BaseScene
{
    public GameObject benas;
    public GameObject keyPart;
    Vector3 initKeyPosition;
    Transform initKeyParent;
    public GameObject frontBg;
    [HideInInspector]
    public bool playerWasCaught;
    public GameObject startArrowPrefab;

    bool fade_in_complete;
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

        if (keyPart)
        {
            initKeyPosition = keyPart.transform.position;
            initKeyParent = keyPart.transform.parent;
        }

        // Suffix 12 goes with NAMAS and rises by one per level index, so the second level in the
        // range uses Coins-l13, Enemies-l13 and flag-l13.
        int levelSuffix = 12;
        for (int i = (int)Registry.Levels.NAMAS; i <= (int)Registry.Levels.LAST_IN_NAMAS; i++)
        {
            GameObject.Find("Coins-l" + levelSuffix).SetActive(Registry.currentLevel == i);
            GameObject.Find("Enemies-l" + levelSuffix).SetActive(Registry.currentLevel == i);
            GameObject.Find("flag-l" + levelSuffix).SetActive(Registry.currentLevel == i);
            levelSuffix++;
        }

        switch (Registry.currentLevel)
        {
            case (int)Registry.Levels.NAMAS:
                GameObject.Find("raktas (part)/attention").SetActive(false);
                break;
            case (int)Registry.Levels.NAMAS_2: //namas 2
                Transform pst = GameObject.Find("player-start-pst-l17").transform;
                Registry.player.transform.position = pst.position;
                // The coroutine sets the controller's m_LastInput to -1 after 0.1 seconds, once
                // the move to the l17 marker has already happened.
                StartCoroutine(ChangePlayerRotation(0.1f));
                GameObject.Find("raktas (part)/attention").SetActive(false);
                break;
            case (int)Registry.Levels.NAMAS_3: //namas 3
                Transform pst2 = GameObject.Find("player-start-pst-l18").transform;
                Registry.player.transform.position = pst2.position;
                GameObject.Find("trigger (blue_card)").SetActive(false);
                break;
        }

        FindObjectOfType<Registry>().InitCoins();
        // The AudioSource is enabled only at the end of Start, after the level props and coins are
        // arranged.
        GetComponent<AudioSource>().enabled = true;
    }

    IEnumerator ChangePlayerRotation(float delay)
    {
        yield return new WaitForSeconds(delay);
        Registry.player.GetComponent<CustomCharacterController>().m_LastInput = -1;
    }

    public void Reset()
    {
        Debug.Log(">>>>>>>>>> NamasScene.Reset() > " + Time.time);

        ResetKey();

        if (benas)
        {
            benas.GetComponent<Benas>().Reset();
        }

        // A caught player at x 300 is sent to x 163.2402, while one at x 430 is not moved.
        if (Registry.player.transform.position.x < 425f && playerWasCaught)
        {
            Registry.player.transform.position = new Vector3(163.2402f, 21.65751f, -52.04575f);
        }

        StartCoroutine(EnableChildHelpArrow());
    }

    public IEnumerator EnableChildHelpArrow()
    {
        GameObject arrow = Instantiate(startArrowPrefab, Registry.player.transform.position + Vector3.up * 3, Quaternion.identity) as GameObject;
        arrow.transform.parent = Registry.player.transform;
        arrow.GetComponent<Enabler>().enabled = true;
        arrow.transform.parent = null;
        // Unlike MiskasScene, the arrow is also turned 180 degrees on Y after it is detached from
        // the player.
        arrow.transform.localEulerAngles = new Vector3(0, 180, 0);

        Registry.player.GetComponent<CustomCharacterController>().DisableControls(false);
        yield return new WaitForSeconds(5);
        Destroy(arrow);
    }


    public void HideKey()
    {
        if (keyPart && Registry.player.GetComponent<Inventory>().ItemExists(keyPart))
        {
            keyPart.SetActive(false);
        }
    }

    public void ResetKey()
    {
        if (keyPart)
        {
            Registry.player.GetComponent<Inventory>().RemoveItem(keyPart);
            keyPart.transform.parent = initKeyParent;
            keyPart.transform.position = initKeyPosition;
            keyPart.SetActive(true);
        }
    }

    void ResetScreenAlphaAndLoadMenu()
    {
        ScreenFade.CurrentAlpha = 0;
        LoadMenu();
    }
}
