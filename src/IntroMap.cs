/*
 * Builds the level-select map. Start resolves children under m_MapUI, clones a reference button
 * for each entry of Registry.levelUnlocked at the anchors L1..Ln, sizes the map to the screen
 * aspect, then places and scrolls to a pin at the last played level. The index in m_Buttons equals
 * the level ID; the pin, the tutorial arrow and RefreshLevel all index into it, so CreateAllLevels
 * has to run first. Clicking a level goes through PlayLevel, which checks lock state and price,
 * may spend coins to buy the level, then fades out and loads its scene. In levelUnlocked, 0 means
 * locked and 2 means bought.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

public class IntroMap : MonoBehaviour
{

	public GameObject m_MapUI;

	private GameObject m_TutorialArrow;
	private GameObject m_Pin;
	private GameObject m_MapContent;
	private GameObject m_LevelReference;

	private List<GameObject> m_Buttons = new List<GameObject>();

	private bool m_SkipUnlockFullDialog;

	void Start()
	{
		FindUIElements();
		CreateAllLevels();
		ScaleMapToScreen();
		RefreshPinPosition();

		ScrollMapToPin();

		RefreshPinVisual();
		RefreshTutorialArrow();
	}

	void Update()
	{
	}

	public void InstantMap()
	{
		Camera.main.transform.position = new Vector3(13.459f, 19.356f, -52.078f);
	}

	void FindUIElements()
	{
		//find UI elements
		m_MapContent = m_MapUI.transform.Find("Root/Map/Scroll View/Viewport/Content").gameObject;
		m_LevelReference = m_MapContent.transform.Find("Level_Reference").gameObject;
		m_Pin = m_MapContent.transform.Find("Pin").gameObject;
		m_TutorialArrow = m_MapContent.transform.Find("Arrow").gameObject;
	}

	/// <summary>
	/// Height stays at 1536 and width follows the aspect ratio. For example, a 16:9 screen gives a
	/// width of about 2730.7.
	/// </summary>
	void ScaleMapToScreen()
	{
		float aspect = 1f * Screen.width / Screen.height;
		m_MapUI.GetComponent<RectTransform>().sizeDelta = new Vector2(1536f * aspect, 1536f);
	}

	void CreateAllLevels()
	{
		Transform levelsRoot = m_MapContent.transform.Find("Levels");
		// The loop is 1-based to match the anchor names L1..Ln, and the button ID passed on is
		// zero-based. A missing anchor throws.
		for (int i = 1; i <= Registry.levelUnlocked.Length; i++)
		{
			RectTransform anchor = m_MapContent.transform.Find("L" + i).GetComponent<RectTransform>();
			CreateLevel(anchor.anchoredPosition3D, i - 1);
		}
	}

	void CreateLevel(Vector3 anchorPosition, int ID)
	{
		// create a level button
		GameObject button = (GameObject)Instantiate(m_LevelReference, Vector3.zero, Quaternion.identity);
		button.transform.SetParent(m_MapContent.transform);
		button.GetComponent<RectTransform>().localScale = Vector3.one;
		button.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;

		// set button position
		button.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(anchorPosition.x, anchorPosition.y, 0);

		// set on click function
		button.GetComponent<Button>().onClick.RemoveAllListeners();
		// ID is a separate parameter for each call, so each button starts its own level.
		button.GetComponent<Button>().onClick.AddListener(delegate
		{
			PlayLevel(ID);
		});

		// set graphic elements
		button.transform.Find("Lock").gameObject.SetActive(IsLevelLocked(ID));
		// Lock and flag are mutually exclusive. Stars add up, so levelStars 2 shows Star0 and
		// Star1.
		button.transform.Find("Flag").gameObject.SetActive(!IsLevelLocked(ID));

		button.transform.Find("Flag/Text").GetComponent<Text>().text = (ID + 1).ToString();

		button.transform.Find("Star0").gameObject.SetActive(Registry.levelStars[ID] >= 1);
		button.transform.Find("Star1").gameObject.SetActive(Registry.levelStars[ID] >= 2);
		button.transform.Find("Star2").gameObject.SetActive(Registry.levelStars[ID] >= 3);

		// add button to list
		m_Buttons.Add(button);
	}

	public void RefreshPinPosition()
	{
		// Moving the pin to the last sibling draws it above the level buttons.
		m_Pin.transform.SetAsLastSibling();
		m_Pin.GetComponent<RectTransform>().anchoredPosition = m_Buttons[Registry.LastPlayedLevel].GetComponent<RectTransform>().anchoredPosition;
	}

	public void RefreshPinVisual()
	{
		for (int i = 0; i < 3; i++)
			m_Pin.transform.Find("Pin" + i).gameObject.SetActive(Registry.active_player_id == i);
	}

	/// <summary>
	/// The visible width in map units is aspect × 1536. With aspect 1.5 that is 2304, and on a
	/// 6000-wide map half of it is 0.192 normalized. A pin at x 3000 (0.5) scrolls to 0.5, while a
	/// pin at or below 0.192 leaves the view at 0.
	/// </summary>
	void ScrollMapToPin()
	{
		float visArea = 1f * Screen.width / Screen.height * 1536f;
		float mapWidth = m_MapContent.GetComponent<RectTransform>().rect.width;
		float halfVisAreaNormalized = visArea / 2 / mapWidth;
		float pinNormalizedPos = m_Pin.GetComponent<RectTransform>().anchoredPosition.x / mapWidth;
		//scroll all the way to the left
		m_MapContent.GetComponentInParent<ScrollRect2>().horizontalNormalizedPosition = 0;
		//scroll right, to show last played level
		if (pinNormalizedPos > halfVisAreaNormalized)
		{
			m_MapContent.GetComponentInParent<ScrollRect2>().horizontalNormalizedPosition = pinNormalizedPos;
		}
	}

	/// <summary>
	/// Reset restarts the tween from the pin's current position toward the target button.
	/// </summary>
	void MovePinToLevel(int id)
	{
		TweenAnchorPosition tween = m_Pin.GetComponent<TweenAnchorPosition>();
		tween.from = m_Pin.GetComponent<RectTransform>().anchoredPosition;
		tween.to = m_Buttons[id].GetComponent<RectTransform>().anchoredPosition;
		tween.Reset();
		tween.enabled = true;
	}

	/// <summary>
	/// Reapplies the lock, flag and star state from CreateLevel to an existing button.
	/// </summary>
	public void RefreshLevel(int ID)
	{
		// set graphic elements
		m_Buttons[ID].transform.Find("Lock").gameObject.SetActive(IsLevelLocked(ID));
		m_Buttons[ID].transform.Find("Flag").gameObject.SetActive(!IsLevelLocked(ID));

		m_Buttons[ID].transform.Find("Flag/Text").GetComponent<Text>().text = (ID + 1).ToString();

		m_Buttons[ID].transform.Find("Star0").gameObject.SetActive(Registry.levelStars[ID] >= 1);
		m_Buttons[ID].transform.Find("Star1").gameObject.SetActive(Registry.levelStars[ID] >= 2);
		m_Buttons[ID].transform.Find("Star2").gameObject.SetActive(Registry.levelStars[ID] >= 3);
	}

	/// <summary>
	/// Finds the lowest locked level among indices 1 to 3. For example, with levels 0 and 1 open
	/// and 2 locked, the arrow animates from button 1 plus (0,50) to plus (100,150).
	/// </summary>
	void RefreshTutorialArrow()
	{
		bool isShown = false;
		int indicatedId = 0;
		for (int i = 0; i < Registry.levelUnlocked.Length; i++)
		{
			if (Registry.levelUnlocked[i] == 0)
			{
				if (i == 1 || i == 2 || i == 3)
				{
					indicatedId = i;
					isShown = true;
					break;
				}
			}
		}

		m_TutorialArrow.SetActive(isShown);

		if (isShown)
		{
			Vector3 from = m_Buttons[indicatedId - 1].GetComponent<RectTransform>().anchoredPosition + new Vector2(0f, 50f);
			Vector3 to = m_Buttons[indicatedId - 1].GetComponent<RectTransform>().anchoredPosition + new Vector2(100f, 150f);

			TweenAnchorPosition tween = m_TutorialArrow.GetComponent<TweenAnchorPosition>();
			tween.from = from;
			tween.to = to;
			tween.enabled = true;

			m_TutorialArrow.transform.SetAsLastSibling();
		}
	}

	bool IsLevelLocked(int id)
	{
		return Registry.levelUnlocked[id] == 0;
	}

	bool IsLevelBought(int id)
	{
		return (Registry.levelUnlocked[id] == 2);
	}

	//------------------------------------------
	// ON CLICK

	public void PlayLevel(int id)
	{
		Debug.Log("214");
		if (GetComponent<IntroForParents>().m_DialogOpened)
		{
			Debug.Log("215");
			return;
		}
		SoundsManager.Instance.PlayBtnClick();

		// Holding LeftShift or setting m_AllLevelUnlocked skips both the lock check and the price
		// check.
		if (IsLevelLocked(id) && !Input.GetKey(KeyCode.LeftShift) && !Main.m_AllLevelUnlocked)
		{
			Debug.Log("221");
			return;
		}
		else if (!IsLevelBought(id) && Main.m_Instance.Get<MonetizationData>().GetLevelPrice(id) > Registry.collectedCoins && !Input.GetKey(KeyCode.LeftShift) && !Main.m_AllLevelUnlocked)
		{
			Debug.Log("226");
			// In advanced billing, the first unaffordable click on ID 9 or higher opens
			// unlock-full for this map instance. Later clicks open the buy-level dialog, because
			// the skip flag stays set.
			if(Main.m_Instance.Get<MonetizationData>().IsBillingModeAdvanced() && id >= 9 && !m_SkipUnlockFullDialog)
			{
				GetComponent<IntroHUD>().UnlockFullDialogShow(true);
				m_SkipUnlockFullDialog = true;
			}
			else
				GetComponent<IntroBuyLevel>().OpenDialog(true, id);

			return;
		}
		else if (!IsLevelBought(id))
		{
			Debug.Log("232");
			// The price is truncated to int, deducted, and the level is marked bought (2) and
			// saved before loading.
			Registry.collectedCoins -= (int)Main.m_Instance.Get<MonetizationData>().GetLevelPrice(id);
			Registry.levelUnlocked[id] = 2;
			SaveManager.SaveData();
		}

		MovePinToLevel(id);

		Main.m_Instance.Get<Analitics>().LevelLoadTrigger();

		// The scene loads in the fade callback. LastPlayedLevel is set there, so the pin starts on
		// this level next time. An interstitial is prepared only while ads are not removed.
		GetComponent<IntroAnimationController>().FadeToBlack(delegate
		{
			Debug.Log("242");
			Registry.LastPlayedLevel = id;
			SoundsManager.Instance.StopMenuAudio();
			Registry.currentLevel = id;
			Application.LoadLevel(Registry.levelSceneNames[(Registry.Levels)id]);
			if (!Registry.RemovedAds)
			{
				Main.m_Instance.Get<AdsController>().PrepareInterstitialForLevel(false);
			}
			BackButtonListener.SetBackReturnState(BackButtonListener.ViewState.NotSet);
		});
	}
}
