/*
 * Manages the locked-level dialog in the intro scene: Start wires its exit, unlock and play-random
 * buttons, and OpenDialog slides it in or out and fills in the level name and price. Unlocking
 * shows a rewarded ad; when the ad finishes, the first level whose Registry.levelUnlocked state is
 * 1 becomes 2, the map and energy count are refreshed, data is saved and that level is played.
 * With no internet, or when the ad cannot be shown, the no-internet dialog appears instead.
 * PlayRandom picks a level index and loads its scene after a fade to black.
 */
using UnityEngine;
using UnityEngine.UI;

public class IntroBuyLevel : MonoBehaviour
{

    // About level dialog
    [HideInInspector]
    public GameObject m_Dialog;

    // Level info
    Text m_LevelName;
    Text m_EnergyCount;

    // Use this for initialization
    void Start()
    {
        FindUIElements();
    }

    // Find all components of ui
    void FindUIElements()
    {
        // Find dialog
        m_Dialog = GetComponent<IntroHUD>().m_MainUI.transform.Find("LockedLevel").gameObject;

        // Exit button
        Button button = m_Dialog.transform.Find("Exit").GetComponent<Button>();
        // Clearing listeners first keeps handlers from stacking if this wiring runs more than
        // once.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(delegate 
        { 
            SoundsManager.Instance.PlayBtnClick();
            OpenDialog(false);
        });

        // Unlock button
        button = m_Dialog.transform.Find("UnlockButton").GetComponent<Button>();
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(delegate { UnlockLevel(); });

        // Play random playable level
        button = m_Dialog.transform.Find("PlayRandomButton").GetComponent<Button>();
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(delegate { PlayRandom(); });
        
        // Get level info
        m_LevelName = m_Dialog.transform.Find("LevelName").GetComponent<Text>();
        m_EnergyCount = m_Dialog.transform.Find("Energy/Text").GetComponent<Text>();
    }

    // Update all dialog info
    void UpdateDialogValues(int level)
    {
        // -1 is OpenDialog's default, so calls made without a level, such as closing, leave the
        // texts unchanged.
        if( level == -1)
            return;
        // Level indices are zero-based, so index 0 is shown as "Level 1".
        m_LevelName.text = "Level " + (level + 1).ToString();
        m_EnergyCount.text = Main.m_Instance.Get<MonetizationData>().GetLevelPrice(level).ToString();
    }

    void EndOfRV (UnityEngine.Advertisements.ShowResult result)
    {
        if (result == UnityEngine.Advertisements.ShowResult.Finished)
        {
            // Only the first entry with state 1 is changed, because the loop returns right after
            // it, so one finished video unlocks one level; if no entry is 1, nothing happens.
            for (int i = 0; i < Registry.levelUnlocked.Length; i++)
            {
                if (Registry.levelUnlocked [i] == 1) {

                    Registry.levelUnlocked [i] = 2;

                    OpenDialog(false);
                    Registry.collectedCoins = 0;			
                    Object.FindObjectOfType<IntroMap>().RefreshLevel(i);
                    Object.FindObjectOfType<IntroHUD>().RefreshEnergyCount();
                    GetComponent<IntroMap>().PlayLevel(i);
                    SaveManager.SaveData ();
                    return;
                }
            }
		} 
    }

    // Unlock by watching a rewarded video
    void WatchRV()
    {
        // With no reachability the ad is never requested; otherwise a false return from
        // ShowRewardedAd also leads to the no-internet dialog.
        if (Application.internetReachability == NetworkReachability.NotReachable ||
            !Main.m_Instance.Get<AdsController>().ShowRewardedAd((result => EndOfRV(result))))
        {
            IntroHUD introHud = GetComponent<IntroHUD>();
            introHud.CustomDialogShow(introHud.m_NoInternetDialog, true);
        }
    }

    // Unlock
    public void UnlockLevel()
    {
        SoundsManager.Instance.PlayBtnClick();
        // Play RV with unlocking. on callback say about successfull unlock
        WatchRV();
    }

    public void RemoveAds()
    {
    }

    // Open or Close BuyDialog
    public void OpenDialog(bool value, int level = -1)
    {
        // Open dialog
        TweenAnchorPosition dialogTween = m_Dialog.GetComponent<TweenAnchorPosition>();
        // Opening slides the dialog from 1536 units above down to zero, and closing does the
        // reverse.
        dialogTween.from = value ? new Vector3(0,1536,0) : Vector3.zero;
        dialogTween.to = value ? Vector3.zero : new Vector3(0,1536,0);
        dialogTween.Reset();
        dialogTween.enabled = true;

        // Change rays states
        GetComponent<IntroHUD>().CustomDialogShow(null,value);
    
        // If Open
        if(value)
        {
            m_Dialog.SetActive(true);
        }
        // If close
        else
        {
            // Deactivation waits for the slide-out to finish, so the dialog stays visible while it
            // moves away.
            dialogTween.onFinished = delegate(){m_Dialog.SetActive(false);};
        }
        // Update all faeture dialog values
        UpdateDialogValues(level);
    }

    public void PlayRandom()
    {
        // Counts the levels whose state is 2.
        int boughtCount = 0;
        
        for (int i = 0; i < Registry.levelUnlocked.Length; i++)
        {
            if( Registry.levelUnlocked[i] == 2)
                boughtCount++;
        }

        // The integer overload excludes the upper bound, so 3 such levels give 0, 1 or 2, and the
        // result is used directly as a level index; with a count of 0 it returns 0.
        int levelId = Random.Range(0,boughtCount);
        Main.m_Instance.Get<Analitics>().LevelLoadTrigger();
        // Play FadeIn and load scene
        GetComponent<IntroAnimationController>().FadeToBlack(delegate 
        {
            // Everything inside this delegate runs only when the fade to black completes.
            Registry.LastPlayedLevel = levelId;
            SoundsManager.Instance.StopMenuAudio();
            Registry.currentLevel = levelId;
            Application.LoadLevel(Registry.levelSceneNames[(Registry.Levels)levelId]);
            // An interstitial is prepared for the level only while ads have not been removed.
            if (!Registry.RemovedAds)
            {
                Main.m_Instance.Get<AdsController>().PrepareInterstitialForLevel(false);
            }
            BackButtonListener.SetBackReturnState(BackButtonListener.ViewState.NotSet,null);
        });
    }
}
