/*
 * Runs the wardrobe screen where the active player buys, claims and wears eight clothing items.
 * Odd item IDs fill one slot (m_Selected) and even IDs fill another (m_Selected2). Item buttons go
 * through SwitchItem, which buys the item with coins or, for today's free item, starts a rewarded
 * ad, and then toggles it in its slot. SetItems then refreshes the screen, saves WardrobeSaving
 * and dresses the preview character. Init pauses time and scales the screen in, Close and
 * ForceClose reverse that, and m_Opening blocks Init and Close while the scale animation runs.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

/// <summary>
/// Holds a callback together with an item ID and a force flag; OnClick passes the ID and flag to it
/// and does nothing until SetEvent has set one.
/// </summary>
public class ButtonClickWardrobe : MonoBehaviour 
{
	private ButtonEvent m_Action;
	private bool m_Force;
	private int m_ID;

	public void SetEvent(ButtonEvent del, int id, bool force)
	{
		m_Action = del;
		m_ID = id;
		m_Force = force;
	}

	void OnClick()
	{
		if (m_Action != null)
		{
			m_Action(m_ID, m_Force);
		}	
	}
}

public class WardrobeInventory : MonoBehaviour 
{
	private GameObject m_GUIParent;
	public GameObject m_GUI;
	private int m_FreeItemIndex = 1;
	private bool m_Opening;
	private Transform m_ActivePlayerObject;
	private HUD m_Controls;
	private GameObject[] m_Outlines = new GameObject[8];
	private GameObject[] m_Items = new GameObject[8];

	// Use this for initialization
	void Start () 
	{
		m_GUIParent = GameObject.Find("GUICamera");
		m_GUI = m_GUIParent.transform.Find("Canvas/Wardrobe").gameObject;
		m_Controls = GameObject.Find("Controls").GetComponent<HUD>();
		for (int i = 0; i < m_Items.Length; i++)
		{
			m_Outlines[i] = m_GUI.transform.Find("Items/Item" + i + "/CheckMark").gameObject;
			m_Items[i] = m_GUI.transform.Find("Items/Item" + i).gameObject;
		}
		for (int i = 0; i < m_Items.Length; i++)
		{
			// This per-iteration copy is needed because every lambda would otherwise share the
			// loop variable i and see its final value, 8.
			int itemId = i;
			m_Outlines[i].gameObject.SetActive(false);
			
			Button btn = m_Items[i].transform.Find("Button").GetComponent<Button>();

			btn.onClick.AddListener(() => 
            {
                SwitchItem(itemId);
				SoundsManager.Instance.PlayBtnClick();
            });
		}
		Button claimButton = m_GUI.transform.Find("ClaimButton").GetComponent<Button>();
		claimButton.onClick.RemoveAllListeners();
		claimButton.onClick.AddListener(() => 
		{
			SoundsManager.Instance.PlayBtnClick();
			// A free-item index of 8 means every free item is claimed, so the button pays coins
			// for an ad instead.
			if (m_FreeItemIndex == 8)
			{
				WatchRVForCoins();
			}
			else
			{
				WatchRVForItem(m_FreeItemIndex);
			}
		});
		UpdateCoins();
		Button back = m_GUI.transform.Find("Back").GetComponent<Button>();
		back.onClick.AddListener(() => 
		{
			SoundsManager.Instance.PlayBtnClick();
			Close();
		});
		m_GUI.SetActive(false);
		// The force path only shows each saved item on the in-game player; -1, meaning nothing is
		// worn in that slot, is skipped.
		SwitchItem(WardrobeSaving.instance.m_Items[Registry.active_player_id].m_Selected2, true);
		SwitchItem(WardrobeSaving.instance.m_Items[Registry.active_player_id].m_Selected, true);
		m_GUIParent.transform.Find("Canvas/HUD/Inventor Button/Image").gameObject.SetActive(Main.m_Instance.Get<MonetizationData>().IsNewDay());
	}

	void UpdateCoins()
	{
		if (Main.m_Instance == null)
		{
			return;
		}
		m_GUI.transform.Find("CoinCounter/Text").GetComponent<Text>().text = Registry.collectedCoins.ToString();
		for (int i = 0; i < m_Items.Length; i++)
		{
			int price = Main.m_Instance.Get<MonetizationData>().GetItemPrice(i);
			m_Items[i].transform.Find("Text").GetComponent<Text>().text = price.ToString();
			// Prices the player cannot pay turn red, e.g. 15 coins against a price of 20.
			m_Items[i].transform.Find("Text").GetComponent<Text>().color = (Registry.collectedCoins >= price)? Color.white : Color.red;
		}
	}

	public void SwitchItem(int id, bool force = false)
	{
		if (id == -1)
		{
			return;
		}
		if (force)
		{
			Extensions.FindDeepChild(Registry.player.transform, WardrobeSaving.instance.m_ItemNames[id]).gameObject.SetActive(true);
			return;
		}
		Wardrobe wr = WardrobeSaving.instance.m_Items[Registry.active_player_id];
		// An unowned item is bought if affordable. Otherwise only today's free item reacts, by
		// starting its ad, and any other click ends here with nothing changed.
		if (!wr.m_Available[id])
		{			
			if (Registry.collectedCoins >= Main.m_Instance.Get<MonetizationData>().GetItemPrice(id))
			{
				BuyItem(id);
			}
			else
			{
				if (m_FreeItemIndex == id)
				{
					WatchRVForItem(id);
				}
				return;
			}
			UpdateCoins();
		}
		// Odd IDs share m_Selected: the worn item is hidden first, then a different ID is put on,
		// while clicking the worn one again takes it off and leaves -1. E.g. with 3 worn, clicking
		// 5 swaps to 5, and clicking 5 again leaves nothing worn.
		if (id % 2 == 1)
		{
			if (wr.m_Selected >= 0)
			{
				m_Outlines[wr.m_Selected].gameObject.SetActive(false);
				Extensions.FindDeepChild(Registry.player.transform, WardrobeSaving.instance.m_ItemNames[wr.m_Selected]).gameObject.SetActive(false);
			}
			if (wr.m_Selected != id)
			{
				Extensions.FindDeepChild(Registry.player.transform, WardrobeSaving.instance.m_ItemNames[id]).gameObject.SetActive(true);
				m_Outlines[id].gameObject.SetActive(true);
				wr.m_Selected = id;
			}
			else
			{
				Extensions.FindDeepChild(Registry.player.transform, WardrobeSaving.instance.m_ItemNames[id]).gameObject.SetActive(false);
				m_Outlines[id].gameObject.SetActive(false);
				wr.m_Selected = -1;
			}
		}
		// Even IDs work the same way with m_Selected2.
		if (id % 2 == 0)
		{
			if (wr.m_Selected2 >= 0)
			{
				m_Outlines[wr.m_Selected2].gameObject.SetActive(false);
				Extensions.FindDeepChild(Registry.player.transform, WardrobeSaving.instance.m_ItemNames[wr.m_Selected2]).gameObject.SetActive(false);
			}
			if (!force)
			{
				if (wr.m_Selected2 != id)
				{
					Extensions.FindDeepChild(Registry.player.transform, WardrobeSaving.instance.m_ItemNames[id]).gameObject.SetActive(true);
					m_Outlines[id].gameObject.SetActive(true);
					wr.m_Selected2 = id;
				}
				else
				{
					Extensions.FindDeepChild(Registry.player.transform, WardrobeSaving.instance.m_ItemNames[id]).gameObject.SetActive(false);
					m_Outlines[id].gameObject.SetActive(false);
					wr.m_Selected2 = -1;
				}
			}
		}

		if (Main.m_Instance != null)
		{
			Main.m_Instance.Get<Analitics>().ClickedOnItem(WardrobeSaving.instance.m_ItemNames[id]);
		}

		WardrobeSaving.instance.m_Items[Registry.active_player_id] = wr;
		SetItems();
		// m_ActivePlayerObject is assigned by ActivatePlayer inside SetItems, so SetItems must run
		// before this line.
		m_ActivePlayerObject.GetComponent<Animator>().SetTrigger("Spin");
	}

	void BuyItem(int id)
	{
		Wardrobe wr = WardrobeSaving.instance.m_Items[Registry.active_player_id];
		// Callers check affordability first; this method deducts the price without checking.
		Registry.collectedCoins -= Main.m_Instance.Get<MonetizationData>().GetItemPrice(id);
		wr.m_Available[id] = true;
		WardrobeSaving.instance.m_Items[Registry.active_player_id] = wr;
		SaveManager.SaveData();
	}

	void WatchRVForItem(int id)
	{
		Main.m_Instance.Get<AdsController>().ShowRewardedAd(result =>
		{
			// Only a fully watched ad grants the item; SwitchItem then finds it owned and puts it
			// on without charging.
			if (result == ShowResult.Finished)
			{
				Debug.Log("Gaunu nemokamai uz reklama");
				Wardrobe wr = WardrobeSaving.instance.m_Items[Registry.active_player_id];
				wr.m_Available[id] = true;
				WardrobeSaving.instance.m_Items[Registry.active_player_id] = wr;
				UpdateCoins();
				SwitchItem(id);
				SetItems();
			}
		});
	}

	void WatchRVForCoins()
	{
		Main.m_Instance.Get<AdsController>().ShowRewardedAd(result =>
		{
			if (result == ShowResult.Finished)
			{
				Registry.collectedCoins += 10;
				SaveManager.SaveData();
				UpdateCoins();
			}
		});
	}

	void ShowHUD(bool value)
	{
		m_Controls.EnableHUD(value);
	}

	void LoadTodaysFree()
	{
		MonetizationData data = Main.m_Instance.Get<MonetizationData>();
		// Runs only when MonetizationData reports a new day; otherwise m_FreeItemIndex keeps its
		// value, initially 1.
		if (data.IsNewDay())
		{
			if (!PlayerPrefs.HasKey("Player" + Registry.active_player_id + "_freeItemCount"))
			{
				m_FreeItemIndex = data.GetFreeItemIndex(0);
				PlayerPrefs.SetInt("Player" + Registry.active_player_id + "_freeItemCount", 0);
			}
			else
			{
				Wardrobe wr = WardrobeSaving.instance.m_Items[Registry.active_player_id];
				int claimedCount = 0;
				// Walks the free order and picks the first item not yet owned, storing how many
				// came before it; e.g. if the first two are owned, entry 2 in the order becomes
				// today's item. If all eight are owned, 8 marks that none is left.
				for (int i = 0; i < wr.m_Available.Length; i++)
				{
					if (wr.m_Available[data.GetFreeItemIndex(i)])
					{
						claimedCount ++;
					}
					else
					{
						PlayerPrefs.SetInt("Player" + Registry.active_player_id + "_freeItemCount", claimedCount);
						m_FreeItemIndex = data.GetFreeItemIndex(i);
						return;
					}
				}
				m_FreeItemIndex = 8;
			}
		}
	}

	void ProcessTodaysFreeCollected()
	{
		// With no free item left, the claim button stays up for coin ads and the preview slot
		// Item8 is shown.
		if (m_FreeItemIndex == 8)
		{
			(m_GUI.transform.Find("ClaimButton")).gameObject.SetActive(true);
			(m_GUI.transform.Find("ClaimTomorow")).gameObject.SetActive(false);
			ActivateFreeItem(8);
			return;
		}
		Wardrobe wr = WardrobeSaving.instance.m_Items[Registry.active_player_id];
		MonetizationData data = Main.m_Instance.Get<MonetizationData>();
		(m_GUI.transform.Find("ClaimButton")).gameObject.SetActive(!wr.m_Available[m_FreeItemIndex]);
		(m_GUI.transform.Find("ClaimTomorow")).gameObject.SetActive(wr.m_Available[m_FreeItemIndex]);
		Debug.Log("having todays free " + wr.m_Available[m_FreeItemIndex]);
		// Once today's item is claimed, the preview moves to the next unowned item in the free
		// order, replacing what SetItems showed.
		if (wr.m_Available[m_FreeItemIndex])
		{
			int itemID = 0;
			int claimedCount = 0;
			for (int i = 0; i < wr.m_Available.Length; i++)
			{
				if (wr.m_Available[data.GetFreeItemIndex(i)])
				{
					claimedCount ++;
				}
				else
				{
					itemID = data.GetFreeItemIndex(i);
					ActivateFreeItem(itemID);
					return;
				}
			}
		}
	}

	public void Init()
	{
		if (m_Opening)
		{
			return;
		}
		m_GUIParent.transform.Find("Canvas/HUD/Inventor Button/Image").gameObject.SetActive(false);
		ShowHUD(false);
		Camera.main.GetComponent<CameraFollow>().ZoomIn();
		Camera.main.GetComponent<CameraFollow>().ZoomCoroutine();
		StartCoroutine(Scale(1.0f, 1.0f));
		// Time.timeScale 0 freezes gameplay, but the Scale coroutine still advances: yield return
		// null resumes once per frame, and fixedDeltaTime is not scaled.
		Time.timeScale = 0.0f;
		m_GUI.SetActive(true);
		Chest chest = GameObject.FindObjectOfType<Chest>();
		if (chest != null)
		{
			if (chest.m_TutorialStarted)
			{
				chest.EndTutorial();
			}
		}
		LoadTodaysFree();
		SetItems();
		Registry.player.GetComponent<CustomCharacterController>().m_Input = 0f;
	}

	IEnumerator Scale(float factor, float target, bool close = false)
	{
		m_Opening = true;
		// Each frame moves a fraction fixedDeltaTime*4*factor of the way, e.g. 0.08 with a 0.02
		// step and factor 1. It stops once within 0.1 of target, so the final scale is not exact.
		while (Mathf.Abs(m_GUI.transform.localScale.x - target) > 0.1)
		{
			m_GUI.transform.localScale = Vector3.Lerp(m_GUI.transform.localScale, Vector3.one * target, Time.fixedDeltaTime * 4.0f * factor);
			yield return null;
		}
		if (close)
		{
			m_GUI.SetActive(false);
		}
		m_Opening = false;
	}

	public void Close(int id = 1, bool b = false)
	{
		if (m_Opening)
		{
			return;
		}
		ShowHUD(true);
		Camera.main.GetComponent<CameraFollow>().ZoomOut();
		Camera.main.GetComponent<CameraFollow>().CancelZoomCoroutine();
		// Closing scales to 0 at twice the opening speed and deactivates the GUI when done, while
		// time resumes at once.
		StartCoroutine(Scale(2f, 0f, true));
		Time.timeScale = 1.0f;
	}

	/// <summary>
	/// Unlike Close, this works mid-animation: it stops the coroutine, clears m_Opening and snaps
	/// the GUI shut.
	/// </summary>
	public void ForceClose()
	{
		ShowHUD(true);
		m_Opening = false;
		StopAllCoroutines();
		Camera.main.GetComponent<CameraFollow>().ZoomOut();
		Camera.main.GetComponent<CameraFollow>().CancelZoomCoroutine();
		m_GUI.transform.localScale = Vector3.zero;
		m_GUI.SetActive(false);
		Time.timeScale = 1.0f;
	}

	public void SetItems()
	{
		Wardrobe wr = WardrobeSaving.instance.m_Items[Registry.active_player_id];
		if (wr.m_Selected >= 0)
		{
			m_Outlines[wr.m_Selected].gameObject.SetActive(true);
		}
		if (wr.m_Selected2 >= 0)
		{
			m_Outlines[wr.m_Selected2].gameObject.SetActive(true);
		}
		for (int i = 0; i < m_Items.Length; i++)
		{
			// Price, coin icon and price text show only for items that are neither owned nor free
			// today; the Free label shows only for today's unowned free item.
			m_Items[i].transform.Find("PriceField").gameObject.SetActive(!wr.m_Available[i] && m_FreeItemIndex != i);
			m_Items[i].transform.Find("Coin").gameObject.SetActive(!wr.m_Available[i] && m_FreeItemIndex != i);
			m_Items[i].transform.Find("Text").gameObject.SetActive(!wr.m_Available[i] && m_FreeItemIndex != i);
			m_Items[i].transform.Find("Free").gameObject.SetActive(m_FreeItemIndex == i && !wr.m_Available[i]);
		}
		// Order matters: ActivatePlayer sets the m_ActivePlayerObject that ApplyObjectsOnPlayer
		// uses, and ProcessTodaysFreeCollected runs after ActivateFreeItem so it can replace the
		// preview.
		ActivatePlayer();
		ActivateFreeItem(m_FreeItemIndex);

		WardrobeSaving.instance.Save();
		ApplyObjectsOnPlayer();
		ProcessTodaysFreeCollected();
	}

	private void ActivatePlayer()
	{
		for (int i = 0; i < 3; i++)
		{
			if (Registry.active_player_id == i)
			{
				m_ActivePlayerObject = m_GUI.transform.Find("Characters/Player" + i);
			}
			m_GUI.transform.Find("Characters/Player" + i).gameObject.SetActive(Registry.active_player_id == i);
		}
	}

	private void ActivateFreeItem(int ID)
	{
		// Slots Item0 to Item8, where Item8 is shown when no free item is left; an ID outside 0 to
		// 8 hides all nine.
		for (int i = 0; i < 9; i++)
		{
			m_GUI.transform.Find("FreeToday/Item" + i).gameObject.SetActive(i == ID);
		}
	}

	private void ApplyObjectsOnPlayer()
	{
		Wardrobe wr = WardrobeSaving.instance.m_Items[Registry.active_player_id];
		// Dresses the preview character, not the in-game one, showing each item only if it is worn
		// in its slot.
		for (int i = 0; i < m_Items.Length; i++)
		{
			bool state = false;
			if (i % 2 == 1)
			{
				state =  wr.m_Selected == i;
				Extensions.FindDeepChild(m_ActivePlayerObject, WardrobeSaving.instance.m_ItemNames[i]).gameObject.SetActive(state);
			}
			else
			{
				state = wr.m_Selected2 == i;
				Extensions.FindDeepChild(m_ActivePlayerObject, WardrobeSaving.instance.m_ItemNames[i]).gameObject.SetActive(state);
			}
		}
	}
}
