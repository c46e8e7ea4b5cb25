/*
 * Sets up the Pelke scene for PELKE through LAST_IN_PELKE and restores it after the player is
 * caught. Start runs BaseScene.Init, records the key part's position and parent, keeps only the
 * current level's groups active, places the player and removes level props. It then initialises
 * coins and enables the AudioSource. Reset returns the key only while the static Bebras.resetKey
 * is set, and ResetKey clears that flag. Reset also resets the Bebras component, moves any caught
 * player to a fixed point and shows a five-second help arrow.
 */
using System.Collections;
using UnityEngine;

public class PelkeScene : BaseScene
{
    public GameObject bebras;
    public GameObject keyPart;
    Vector3 initKeyPosition;
    Transform initKeyParent;
    public GameObject frontBg;
    [HideInInspector]
    public bool playerWasCaught;
    public GameObject startArrowPrefab;
    public GameObject introSound;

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

        int levelSuffix = 9;
        for (int i = (int)Registry.Levels.PELKE; i <= (int)Registry.Levels.LAST_IN_PELKE; i++)
        {
            GameObject.Find("Coins-l" + levelSuffix).SetActive(Registry.currentLevel == i);
            GameObject.Find("Enemies-l" + levelSuffix).SetActive(Registry.currentLevel == i);
            GameObject.Find("flag-l" + levelSuffix).SetActive(Registry.currentLevel == i);
            levelSuffix++;
        }

        switch (Registry.currentLevel)
        {
            case (int)Registry.Levels.PELKE:
                // The intro sound plays only when Time.timeScale is exactly 1.
                if(Time.timeScale == 1){
                    introSound.SetActive(true);
                }
                GameObject.Find("raktas (part)").SetActive(false);
                break;
            case (int)Registry.Levels.PELKE_2: //pelke 2
                Transform pst = GameObject.Find("player-start-pst-l20").transform;
                Registry.player.transform.position = pst.position;
                GameObject.Find("blue_key").SetActive(false);
                GameObject.Find("raktas (part)").SetActive(false);
                GameObject.Find("trigger (blue_key)").SetActive(false);
                break;
            case (int)Registry.Levels.PELKE_3: //pelke 3
                Transform pst2 = GameObject.Find("player-start-pst-l21").transform;
                Registry.player.transform.position = pst2.position;
                GameObject.Find("trigger (red_key)").SetActive(false);
			    GameObject.Find("attention-in-house").SetActive(false);
                break;
        }

        FindObjectOfType<Registry>().InitCoins();
        GetComponent<AudioSource>().enabled = true;
    }

    public void Reset()
    {
        // Bebras.resetKey is static and shared across instances, and ResetKey sets it back to
        // false, so the key returns once each time the flag is raised.
        if (Bebras.resetKey)
        {
            ResetKey();
        }

        if (bebras)
        {
            bebras.GetComponent<Bebras>().Reset();
        }

        // Unlike Miskas and Namas, there is no x check here: any caught player is moved.
        if (playerWasCaught)
        {
            Registry.player.transform.position = new Vector3(181.3874f, 16.70779f, -51.01964f);
        }

        StartCoroutine(EnableChildHelpArrow());
    }

    public IEnumerator EnableChildHelpArrow()
    {
        GameObject arrow = Instantiate(startArrowPrefab, Registry.player.transform.position + Vector3.up * 3, Quaternion.identity) as GameObject;
        arrow.transform.parent = Registry.player.transform;
        arrow.GetComponent<Enabler>().enabled = true;
        arrow.transform.parent = null;
        arrow.transform.localEulerAngles = new Vector3(0, 180, 0);

        Registry.player.GetComponent<CustomCharacterController>().DisableControls(false);
        yield return new WaitForSeconds(5);
        Destroy(arrow);
    }


    public void HideKey()
    {
        // The key is hidden only when the player's inventory already holds it.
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
            // A caught player gets the key back three units lower: saved at (10, 5, 0), it returns
            // at (10, 2, 0).
            keyPart.transform.position = initKeyPosition + (playerWasCaught ? new Vector3(0, -3, 0) : Vector3.zero);
            keyPart.SetActive(true);
            // The flag is cleared only when keyPart exists; with no key part, Bebras.resetKey
            // stays raised.
            Bebras.resetKey = false;
        }
    }

    void ResetScreenAlphaAndLoadMenu()
    {
        // The screen fade alpha is forced to 0 before LoadMenu.
        ScreenFade.CurrentAlpha = 0;
        LoadMenu();
    }
}
