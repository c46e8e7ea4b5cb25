/*
 * Runs the end-of-level popup: when a finish trigger fires, it scores the run as one to three
 * stars, adds coins, records the stars, unlocks the next level, saves, and slides the panel in.
 * The panel's entrance and each bar or star tween pass a step name that TweenComplete uses to
 * start the next step, so the coin counter, energy bar and stars advance as one chained sequence.
 * The buttons wired in FindUIElements lead to a replay or back to the map, each first showing an
 * ad whenever MonetizationData allows one for the current level.
 */
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;

public class FinishUI : MonoBehaviour {

	FinishTrigger myFinishTrigger;

	/// <summary>
	/// Filled by child path in FindUIElements: slot 0 is always revealed, slot 1 marks enough
	/// collected score and slot 2 marks finishing in time.
	/// </summary>
	public GameObject[] stars = new GameObject[3];
    /// <summary>
    /// Each star's scene scale, recorded before the stars are shrunk and hidden, so ShowStar can
    /// tween back to it.
    /// </summary>
    public Vector2[] starScales = new Vector2[3];

    public GameObject finishPanel;
    public GameObject finishLevelName;
    public GameObject finishenergyLbl;
    public GameObject blackBg;
	Image energyProgress;
	/// <summary>
	/// Full x-scale of the energy bar, read before the bar is collapsed to zero; every bar step
	/// scales to a fraction of this value.
	/// </summary>
	float initialWidth;

	/// <summary>
	/// Set once by HandleLevelFinish and read by TweenComplete to choose which extra stars to
	/// reveal.
	/// </summary>
	bool FinishedInTime = false;
	bool CollectedEnough = false;

    /// <summary>
    /// Guards HandleLevelFinish so only the first finish event is handled; nothing here sets it
    /// back to false.
    /// </summary>
    public bool popupOpened;

    private void Start() {
		FindUIElements();

		ShowBlackBg(false);
		Show(false);
	}

	private void FindUIElements() {
		GameObject guiCamera = GameObject.Find("GUICamera");

		finishPanel = guiCamera.transform.Find("Canvas/Finish").gameObject;
		finishenergyLbl = finishPanel.transform.Find("Energy/lbl-energy").gameObject;

        finishLevelName = finishPanel.transform.Find("Level").gameObject;
        blackBg = guiCamera.transform.Find("Canvas/HALFFADER").gameObject;

       energyProgress = finishPanel.transform.Find("Energy/progress").GetComponent<Image>();
		// The width must be read before the next line zeroes the scale, otherwise every later step
		// would compute from zero.
		initialWidth = energyProgress.transform.localScale.x;
		energyProgress.transform.localScale = new Vector3(0, energyProgress.transform.localScale.y, 1);

		stars[0] = finishPanel.transform.Find("Stars/star-finish").gameObject;
		stars[1] = finishPanel.transform.Find("Stars/star-dust").gameObject;
		stars[2] = finishPanel.transform.Find("Stars/star-time").gameObject;

		// Relies on starScales and stars having the same length; the stars are disabled only after
		// their scales are copied.
		for (int i = 0;i<starScales.Length;i++) {
            starScales[i] = new Vector2(stars[i].transform.localScale.x,stars[i].transform.localScale.y);
        }
		DisableStars();

        var replay = finishPanel.transform.Find("Replay").GetComponent<Button>();
        replay.onClick.AddListener(ReplayBtnPressed);

        var menu = finishPanel.transform.Find("Menu").GetComponent<Button>();
        menu.onClick.AddListener(CallBackToMap);

        var continueButton = finishPanel.transform.Find("Continue").GetComponent<Button>();
        continueButton.onClick.AddListener(NextBtnPressed);
    }

    /// <summary>
    /// OnLevelFinish is static, so the handler is removed on disable to stop events reaching a
    /// disabled or destroyed popup.
    /// </summary>
    private void OnEnable() {
		FinishTrigger.OnLevelFinish += HandleLevelFinish;
	}

	private void OnDisable() {
		FinishTrigger.OnLevelFinish -= HandleLevelFinish;
	}

    void ReplayBtnPressed() {
        // With an ad, the reload waits for the ad callback whatever its result; without one, it
        // runs after the scene fade.
        if(Main.m_Instance.Get<MonetizationData>().CanShowAd(Registry.currentLevel))
        Main.m_Instance.Get<AdsController>().ShowAd((result) => {
            {
                ReplayLevel(); Main.m_Intro = false;
            }
        }
        );
        else
            Registry.scene.GetComponent<BaseScene>().FadeIn(() =>
            {
                ReplayLevel();
            }, false);
    }

    void NextBtnPressed() {
        CallBackToMap();
        Show(false);
    }

    #region ANIMATIONS

    /// <summary>
    /// Sets the bar's x-scale to initialWidth / index, so index 4 gives a quarter, 2 a half,
    /// 1.3333334 three quarters and 1 the full width; with initialWidth 2, index 4 gives 0.5. Only
    /// the label tween carries the completion step.
    /// </summary>
    private void ScaleEnergyProgress(float index, string endEventName = null) {
		TweenParms tween = new TweenParms();
		tween.Ease(EaseType.EaseOutQuint);
		tween.Prop("localScale", new Vector3(initialWidth / index, energyProgress.transform.localScale.y, 1));

		HOTween.To(energyProgress.transform, 0.75f, tween);

		tween = new TweenParms();
		tween.Ease(EaseType.EaseOutQuint);
		// Moves the label so it tracks the bar's new end: the bar's x position plus its new width.
		tween.Prop("localPosition", new Vector3(energyProgress.transform.localPosition.x + initialWidth/index, finishenergyLbl.transform.localPosition.y, 0));
		if(endEventName != null)tween.OnComplete(TweenComplete, endEventName);

		HOTween.To(finishenergyLbl.transform, 0.75f, tween);
	}

	private void ShowStar(int index, string endEventName = null) {
		EnableStarObj(stars[index]);

		TweenParms tween = new TweenParms();
		tween.Ease(EaseType.EaseOutBounce);
        tween.Prop("localScale", new Vector3(starScales[index].x,starScales[index].y,1));
        if (endEventName != null) tween.OnComplete(TweenComplete, endEventName);

		HOTween.To(stars[index].transform, 0.75f, tween);
	}

    #endregion

    #region ShowHides

    private void EnableStarObj(GameObject star) {
		// Starts the star at 0.1 scale so the bounce tween grows it to its stored size.
		star.transform.localScale = new Vector3(0.1f,0.1f,1);
		star.SetActive(true);
	}

	private void DisableStars() {
		for (int i = 0 ; i < stars.Length;i++) {
			if(stars[i]) stars[i].SetActive(false);
		}
	}

	private void Show(bool show) {

            if (finishPanel)
            {
                // The panel is hidden by moving it 1600 units up instead of deactivating it.
                finishPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, show ? 0 : 1600);
            } 

	}

	private void ShowBlackBg(bool show) {
        if (blackBg)
        {
            blackBg.SetActive(show);
            if (show)
            {
               // Resets the backdrop to transparent before each fade, so it always fades from 0 to
               // 0.6 alpha.
               blackBg.GetComponent<Image>().color = new Color(0, 0, 0, 0f);

                TweenParms tween = new TweenParms();
                tween.Prop("color", new Color(0, 0, 0, 0.6f));
                HOTween.To(blackBg.GetComponent<Image>(), 0.5f, tween);
            }
        }
	}

    #endregion

    #region HANDLERS

    public void ReplayLevel() {
		Application.LoadLevel(Application.loadedLevel);
		Show(false);
	}

	/// <summary>
	/// Both branches clear Main.m_Intro, the ad branch only once the ad callback runs.
	/// </summary>
	public void CallBackToMap() {
        if (Main.m_Instance.Get<MonetizationData>().CanShowAd(Registry.currentLevel))
        {
            Debug.Log("CAN SHOW ADV");
            Main.m_Instance.Get<AdsController>().ShowAd((result) =>
            {
                {
                    GoBackToMap();
                    Main.m_Intro = false;
                }
            }
            );
        }
        else
        {
            Debug.Log("CAN NOT SHOW ADV");
            GoBackToMap();
            Main.m_Intro = false;
        }
    }

    private void GoBackToMap() {
        // Leaves the map load to a finished level; otherwise the press does nothing.
        if (!Registry.levelFinished)
        {
            return;
        }
        Settings.exitButtonPressed = true;
        // Wraps after the last level: 29 gives 30, while 30 or higher gives 1.
        int nextLevel = (Registry.currentLevel < 30) ? Registry.currentLevel+1 : 1;
        Settings.nextLevelNr = nextLevel;
            Registry.scene.GetComponent<BaseScene>().LoadMenu();
            Show(false);
    }

    public void HandleLevelFinish(float time, FinishTrigger sender) {
		if(popupOpened) return;
		popupOpened = true;

		myFinishTrigger = sender;
		ShowBlackBg(true);
		
		int stars = 1;
		// The multiply by 1f forces float division; for example, score 45 of 60 gives 0.75, which
		// earns a star if the percentage is 0.7 or less.
		if(Registry.score*1f/Registry.totalScore >= Registry.achievementScorePercentage) {
			CollectedEnough = true;
			stars += 1;
		}
		if(Registry.timeBonus) {
			FinishedInTime = true;
			stars += 1;
		}
		
		// Every star earns the level's reward on top of the score: score 45 with 2 stars and a
		// reward of 10 adds 65 coins.
		Registry.collectedCoins += Registry.score + stars * Main.m_Instance.Get<MonetizationData>().GetRewardForStar(Registry.currentLevel);
		
		LevelManager levelManager = LevelManager.GetInstance();
		int OldStars = levelManager.GetStars(Registry.currentLevel);
		
		finishLevelName.GetComponent<Text>().text = "Level " + (Registry.currentLevel+1);
		
		// Stored stars only ever rise, so a worse replay keeps the best result.
		if(Registry.levelStars[Registry.currentLevel] < stars)
			Registry.levelStars[Registry.currentLevel] = stars;

		// The bounds check leaves the unlock table unchanged on the last level.
		if(Registry.currentLevel+1 < Registry.levelUnlocked.Length)
			Registry.levelUnlocked[Registry.currentLevel+1] = Mathf.Max(Registry.levelUnlocked[Registry.currentLevel+1], 1);

        SaveManager.SaveData();

        // Resets the panel above the screen so it always slides in from the same place, even if it
        // was left visible.
        finishPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,1600);

        TweenParms tween = new TweenParms();
		tween.Prop("anchoredPosition", new Vector2(0, 0));
		tween.OnComplete(TweenComplete, "PopupShow");
		HOTween.To(finishPanel.GetComponent<RectTransform>(), 0.75f, tween);

        Main.m_Instance.Get<Analitics>().FinishTrigger(Time.time, stars, Registry.score);

		finishenergyLbl.GetComponent<Text>().text = "0";

        // On the last level, Continue is rewired to call CallBackToMap directly, dropping the
        // NextBtnPressed listener.
        if(Registry.currentLevel == (int)Registry.Levels.HROTORG_3)
        {
            var continueButton = finishPanel.transform.Find("Continue").GetComponent<Button>();
            continueButton.onClick.RemoveAllListeners();
            continueButton.onClick.AddListener(CallBackToMap);
        }
    }
	private void TweenComplete(TweenEvent e) {
		if(e.parms != null) {
            // HOTween hands the extra OnComplete arguments over as an object array, so the step
            // name is its first element.
            string message = ((object[])e.parms)[0].ToString();
            switch (message)
            {
                case "PopupShow":
                    finishenergyLbl.GetComponent<Text>().text = Registry.score.ToString();
                    ScaleEnergyProgress(4, "CoinsCollected");
                    break;
                case "CoinsCollected":
                    // The counter climbs by one star reward at each stage, matching the bar
                    // reaching a half here, then three quarters and the full width.
                    finishenergyLbl.GetComponent<Text>().text = (Registry.score + 1 * Main.m_Instance.Get<MonetizationData>().GetRewardForStar(Registry.currentLevel)).ToString();
                    ScaleEnergyProgress(2, null);
				    ShowStar(0, "FirstStarShow");
                    break;
                case "FirstStarShow":
                    // Exactly one of stars 1 and 2 is revealed here: star 2 when only the time
                    // bonus was earned, otherwise star 1.
                    if (FinishedInTime || CollectedEnough)
                    {
                        if (FinishedInTime && !CollectedEnough)
                        {
                            ShowStar(2, "SecondStarShow");

                        }
                        else if (!FinishedInTime && CollectedEnough)
                        {
                            ShowStar(1, "SecondStarShow");

                        }
                        else
                        {
                            ShowStar(1, "SecondStarShow");

                        }
                        ScaleEnergyProgress(1.3333334f);
                        finishenergyLbl.GetComponent<Text>().text = (Registry.score + 2 * Main.m_Instance.Get<MonetizationData>().GetRewardForStar(Registry.currentLevel)).ToString();
                    }
                    break;
                case "SecondStarShow":
                    // Both flags means star 1 was just shown, so star 2 finishes the sequence; in
                    // any other case the sequence ends at two stars.
                    if (FinishedInTime && CollectedEnough)
                    {
                        finishenergyLbl.GetComponent<Text>().text = (Registry.score + 3 * Main.m_Instance.Get<MonetizationData>().GetRewardForStar(Registry.currentLevel)).ToString();
                        ShowStar(2, null);
                        ScaleEnergyProgress(1);

                    }
                    break;
				default:
					break;
			}
		}
	}

    #endregion

    /// <summary>
    /// myFinishTrigger is only set by HandleLevelFinish, so this needs a finish event to have
    /// happened first.
    /// </summary>
    public void Mute() {
		myFinishTrigger.Mute();
	}
}
