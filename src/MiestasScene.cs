/*
 * Sets up the Miestas scene for its two levels. On MIESTAS it starts the intro cut scene and hides
 * the level-1 coin and enemy groups. Skipping that intro runs ResetScreenAlphaAndLoadMiestas,
 * which hands the scene to the player. On MIESTAS_2 it hides level-0 items, moves and turns the
 * player to the l2 marker, sets the repeat counts of the tutorial triggers to 0 and hides their
 * hints. Both paths end with the Registry initialising coins.
 */
using UnityEngine;

public class MiestasScene : BaseScene
{
    public GameObject toMakeSaraRun;
    public GameObject frontBg;
    public GameObject intro;
    public GameObject cam;
    public GameObject enemies;
    public float startDelay;
	GameObject help_arrow_left;
	[HideInInspector]
    public string flag = "menu";
    public bool dontSplitLevels;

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

        switch (Registry.currentLevel)
        {
            case (int)Registry.Levels.MIESTAS: //miestas 1
                intro.GetComponent<CutScene>().Init();
                intro.GetComponent<CutScene>().SetSkipDelegate(ResetScreenAlphaAndLoadMiestas);
                intro.SetActive(true);

                // Only the l1 coin and enemy groups are hidden here; the l0 groups stay active for
                // this level.
                GameObject.Find("Coins-l1").SetActive(false);
                GameObject.Find("Enemies-l1").SetActive(false);
                break;
            case (int)Registry.Levels.MIESTAS_2: //miestas 2
                intro.SetActive(false);

                GameObject.Find("Coins-l0").SetActive(false);
                GameObject.Find("Chest-l1").SetActive(false);
                GameObject.Find("flag-l0").SetActive(false);

                Transform pst = GameObject.Find("player-start-pst-l2").transform;
                Registry.player.transform.position = pst.position;
                Registry.player.transform.eulerAngles = pst.eulerAngles;
                Registry.player.GetComponent<CustomCharacterController>().RotatePlayer(180);

                GameObject.Find("trigger (I need to warm up)").GetComponent<TriggerCommands>().repeatCount = 0;

                toMakeSaraRun.SetActive(false);

                GameObject.Find("trigger (jump)").GetComponent<TriggerCommands>().repeatCount = 0;
                GameObject.Find("trigger (open_gates)").GetComponent<TriggerCommands>().repeatCount = 0;
                GameObject.Find("trigger-arrow-disable").GetComponent<TriggerCommands>().repeatCount = 0;
                GameObject.Find("trigger-arrow-enable").GetComponent<TriggerCommands>().repeatCount = 0;

                GameObject.Find("attention-restaurant-jump").SetActive(false);
                GameObject.Find("attention-dor-switch").SetActive(false);

                GameObject.Find("arrow").SetActive(false);
                break;
        }

        FindObjectOfType<Registry>().InitCoins();
    }

    /// <summary>
    /// Runs as the intro's skip delegate set in Start. It reads the HUD from the inherited controls
    /// field, which must already be assigned by then. The scene camera is enabled only here, after
    /// the intro object is destroyed.
    /// </summary>
    void ResetScreenAlphaAndLoadMiestas()
    {
        controls.GetComponent<HUD>().EnableHUD(true);
        FadeOut(null, false);
        Destroy(intro);
        cam.GetComponent<Camera>().enabled = true;
        toMakeSaraRun.SetActive(true);
    }
}
