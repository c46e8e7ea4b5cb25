/*
 * Sets up the Miskas scene for MISKAS through LAST_IN_MISKAS and restores it when the player is
 * caught. Start records the key part's position and parent, keeps only the current level's groups
 * active and places the player. Reset puts the key back through ResetKey, resets the Meska
 * component, moves a caught player forward to a fixed point and shows a temporary help arrow.
 * HideKey hides the key once the player's inventory holds it.
 */
using System.Collections;
using UnityEngine;

public class MiskasScene : BaseScene
{
    public GameObject meska;
    public GameObject keyPart;
    Vector3 initKeyPosition;
    Transform initKeyParent;
    public GameObject frontBg;
    public GameObject startArrowPrefab;
    [HideInInspector]
    public bool playerWasCaught;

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
        // These recorded values are what ResetKey restores later.
        if (keyPart)
        {
            initKeyPosition = keyPart.transform.position;
            initKeyParent = keyPart.transform.parent;
        }
        base.Init();

        int levelSuffix = 6;
        for (int i = (int)Registry.Levels.MISKAS; i <= (int)Registry.Levels.LAST_IN_MISKAS; i++)
        {
            GameObject.Find("Coins-l" + levelSuffix).SetActive(Registry.currentLevel == i);
            GameObject.Find("Enemies-l" + levelSuffix).SetActive(Registry.currentLevel == i);
            GameObject.Find("flag-l" + levelSuffix).SetActive(Registry.currentLevel == i);
            levelSuffix++;
        }

        switch (Registry.currentLevel)
        {
            case (int)Registry.Levels.MISKAS:
                break;
            case (int)Registry.Levels.MISKAS_2: //miskas 2
                Transform pst = GameObject.Find("player-start-pst-l8").transform;
                Registry.player.transform.position = pst.position;
                break;
            case (int)Registry.Levels.MISKAS_3: //miskas 3
                Transform pst2 = GameObject.Find("player-start-pst-l9").transform;
                Registry.player.transform.position = pst2.position;
                break;
        }

        FindObjectOfType<Registry>().InitCoins();
    }

    public void Reset()
    {
        ResetKey();

        if (meska)
        {
            meska.GetComponent<Meska>().Reset();
        }

        // Only a caught player left of x 340.6866 is moved: at x 300 the player is placed at the
        // fixed point, while at x 350 they stay put.
        if (Registry.player.transform.position.x < 340.6866f && playerWasCaught) {
            Registry.player.transform.position = new Vector3(340.6866f, 16.70801f, -51.31569f);
        }

        StartCoroutine(EnableChildHelpArrow());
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
            // The key is reparented before its position is set; transform.position is in world
            // space, so the key lands at its recorded spot whatever the parent.
            Registry.player.GetComponent<Inventory>().RemoveItem(keyPart);
            keyPart.transform.parent = initKeyParent;
            keyPart.transform.position = initKeyPosition;
            keyPart.SetActive(true);
        }
    }

    public IEnumerator EnableChildHelpArrow()
    {
        // The arrow spawns three units above the player and is destroyed five seconds later by the
        // wait below.
        GameObject arrow = Instantiate(startArrowPrefab, Registry.player.transform.position + Vector3.up * 3, Quaternion.identity) as GameObject;
        arrow.transform.parent = Registry.player.transform;
        arrow.GetComponent<Enabler>().enabled = true;
        arrow.transform.parent = null;

        Registry.player.GetComponent<CustomCharacterController>().DisableControls(false);
        yield return new WaitForSeconds(5);
        Destroy(arrow);
    }

    void ResetScreenAlphaAndLoadMenu()
    {
        // The screen fade alpha is forced to 0 before LoadMenu.
        ScreenFade.CurrentAlpha = 0;
        LoadMenu();
    }
}
