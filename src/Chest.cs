/*
 * A level chest that opens once, on first contact with a Player-tagged collider. It plays its
 * animation and sound, then rewards either flying orbs or one unobtained wardrobe item. Start
 * moves the chest to a random child of ChestPositionsLevel plus the current level and sets the orb
 * and item odds; Reward rolls against those odds. While the InventoryTutorial pref isn't 1,
 * opening a chest locks controls, hides the HUD and opens the wardrobe after a second. EndTutorial
 * restores controls and HUD and records the pref.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
public class Chest : MonoBehaviour
{
    public GameObject m_Coin;
    public int m_OrbCount = 3;
    public string m_NewItemName;

    public bool m_WaitForClick;
    public bool m_IsOpened;
    public float m_OrbsProc;
    public float m_ItemsProc;

    public bool m_TutorialEnded;
    public bool m_TutorialStarted;
	// Use this for initialization
	void Start ()
	{
	    CalcReward();
        CalcPosition();
    }

    /// <summary>
    /// Returns true unless the key exists and holds 1; a missing key or any other value both mean
    /// the tutorial should play.
    /// </summary>
    bool ShouldPlayTutorial()
    {
        if (PlayerPrefs.HasKey("InventoryTutorial"))
        {
            if (PlayerPrefs.GetInt("InventoryTutorial", 0) == 1)
            {
                return false;
            }
            else return true;
        }
        else return true;
    }
    
    public void EndTutorial()
    {
        // Stored in PlayerPrefs, so ShouldPlayTutorial returns false for every later chest,
        // including in later sessions.
        PlayerPrefs.SetInt("InventoryTutorial", 1);
        m_TutorialEnded = true;
        Registry.player.GetComponent<CustomCharacterController>().DisableControls(false, 0);
        ShowHUD(true);
        ShowArrow(false);
    }
    void OnTriggerEnter(Collider c)
    {
        if (c.CompareTag("Player"))
        {
            // m_IsOpened makes the reward and tutorial happen only on the first Player entry.
            if (m_IsOpened == false) 
            {
                m_IsOpened = true;
                GetComponent<Animation>().Play();
                Reward();
                SoundPlayer.m_Instance.PlaySound(SoundTypes.OpenBox);
                if (ShouldPlayTutorial())
                {
                    m_TutorialStarted = true;
                    StartCoroutine(OpenInvetorWithDelay());
                    Registry.player.GetComponent<CustomCharacterController>().DisableControls(true, 1000);
                    ShowHUD(false);
                }
            }
        }
    }

    IEnumerator OpenInvetorWithDelay()
    {
        yield return new WaitForSeconds(1f);
        // Runs one second after opening and initialises the first WardrobeInventory found in the
        // scene.
        FindObjectOfType<WardrobeInventory>().Init();

    }
    private void CalcPosition()
    {
        GameObject positions = GameObject.Find("ChestPositionsLevel" + Registry.currentLevel);
        if (positions != null)
        {
            int kids = positions.transform.childCount;
            // The integer Random.Range excludes its upper bound, so index runs from 0 to kids
            // minus 1.
            int index = Random.Range(0, kids);
            gameObject.transform.position = positions.transform.GetChild(index).position;

        }
    }

    private void CalcReward()
    {
        // An item already received on this level turns every later chest roll into orbs.
        if (WardrobeSaving.instance.HasAlreadyRecievedItemOnLevel())
        {
            m_ItemsProc = 0;
            m_OrbsProc = 100;
            return;
        }
        // A positive m_ItemsProc set in the Inspector is kept as is, together with the Inspector
        // m_OrbsProc.
        if (m_ItemsProc > 0)
        {
            return;
        }
        if (ShouldPlayTutorial())
        {
            // In the tutorial the item chance is 100. m_OrbsProc keeps its Inspector value, so
            // with the default 0 every roll gives an item.
            m_ItemsProc = 100;
            return;
        }
        Wardrobe wardrobe = WardrobeSaving.instance.m_Items[Registry.active_player_id];
        int unobtained = 0;
        for (int i = 0; i < wardrobe.m_Available.Length; i++)
        {
            // Each unobtained item adds 5 percent. For example, 4 missing items give 20 for items
            // and 80 for orbs; with 20 or more missing, m_OrbsProc is 0 or less and every roll
            // gives an item.
            if (wardrobe.m_Available[i] == false) unobtained += 5;
        }
        m_ItemsProc = unobtained;
        m_OrbsProc = 100 - unobtained;
    }
    private void Reward()
    {
        // roll is 0 to 99, so an m_OrbsProc of 80 gives orbs for 80 of the 100 values.
        int roll = Random.Range(0, 100);
        Main.m_Instance.Get<Analitics>().SetOpenedChest();
        if (roll < m_OrbsProc)
        {
            Main.m_Instance.Get<Analitics>().SetChestType("Coins");
            AddOrbs();
        }
        else
        {
            Main.m_Instance.Get<Analitics>().SetChestType("Item");
            AddItem();
        }
    }

    private void AddOrbs()
    {
        for (int i = 0; i < m_OrbCount; i++)
        {
            // Each coin spawns at the Spawn child and is reparented to the chest's parent.
            GameObject coin = ((GameObject)Instantiate(m_Coin, gameObject.transform.Find("Spawn").position, Quaternion.identity));
            coin.transform.parent = gameObject.transform.parent;
            StartCoroutine(CoinMove(coin.transform, i));
        }

    }

    IEnumerator CoinMove(Transform coin, int index)
    {
        Vector3 startpos = coin.localPosition;
        float time = 0;
        // Spreads the coins sideways around the centre; with 3 coins, indices 0, 1 and 2 get
        // -2.25, -0.75 and 0.75.
        float xvalue = (index - m_OrbCount / 2.0f)*1.5f;
        Vector3 position = coin.localPosition; 
        position = Quaternion.Euler(0, transform.parent.eulerAngles.y, 0) * position;
        while (position.y >= startpos.y)
        {
            if (coin == null) break;
            time += Time.fixedDeltaTime*2;
            position = coin.localPosition;
            // Parabola 4t - 4t²: the coin rises 1 unit at t=0.5 and is back at the start height at
            // t=1. That ends the loop, since t advances by twice fixedDeltaTime per frame.
            position.y = startpos.y + (-4 * time * time + 4 * time);
            position.z -= Time.fixedDeltaTime*2;
            position.x += Time.fixedDeltaTime*xvalue;
            coin.localPosition = position;
            yield return null;
        }
        yield return null;
    }

    private void AddItem()
    {
        GameObject.Find("GUICamera").transform.Find("Canvas/HUD/Inventor Button/Image").gameObject.SetActive(true);
        Wardrobe wardrobe = WardrobeSaving.instance.m_Items[Registry.active_player_id];
        List<int> unobtained = new List<int>();
        for (int i = 0; i < wardrobe.m_Available.Length; i++)
        {
            if (wardrobe.m_Available[i] == false)
            {
                unobtained.Add(i);
            }
        }
        // Picks a random unobtained index; the matching item object must exist as a child
        // Spawn/<item name>.
        int itemIndex = unobtained[Random.Range(0, unobtained.Count)];
        m_NewItemName = WardrobeSaving.instance.m_ItemNames[itemIndex];
        StartCoroutine(ItemMove(gameObject.transform.Find("Spawn/" + m_NewItemName)));
        wardrobe.m_Available[itemIndex] = true;
        WardrobeSaving.instance.m_Items[Registry.active_player_id] = wardrobe;
        // The item is flagged as received on this level before saving, so later chests on the
        // level give orbs.
        WardrobeSaving.instance.RecievedItemOnLevel();
        WardrobeSaving.instance.Save();
    }

    IEnumerator ItemMove(Transform item)
    {
        yield return new WaitForSeconds(0.5f);
        Vector3 initscale = item.localScale;
        float speed = 8;
        float movespeed = 10;
        item.GetComponent<SimpleRotate>().enabled = true;
        item.localPosition = Quaternion.Euler(0, transform.parent.eulerAngles.y, 0) * item.localPosition;
        // Scale lerps toward 3.5 times its start size, so it passes 3 times and ends the loop.
        // speed decays 23 per second down to 0.3, and movespeed decays 33 per second down to -1,
        // turning the rise into a slight sink.
        while (item.localScale.x <= initscale.x*3)
        {
            item.localScale = Vector3.Lerp(item.localScale, initscale*3.5f, Time.fixedDeltaTime * speed);
            item.transform.position += Vector3.up * Time.fixedDeltaTime * movespeed/2;
            item.transform.localPosition -= new Vector3(0, 0, Time.fixedDeltaTime * 4);
            speed -= Time.fixedDeltaTime*23 ;
            movespeed-=Time.fixedDeltaTime*33;
            movespeed = Mathf.Clamp(movespeed, -1, float.MaxValue);
            speed = Mathf.Clamp(speed,0.3f, float.MaxValue);
            yield return null;
        }
        yield return null;
        // Once enlarged, the item is handed to AddItemToPlayer to fly into the player.
        StartCoroutine(AddItemToPlayer());
    }

    IEnumerator AddItemToPlayer()
    {
        Transform item = gameObject.transform.Find("Spawn/" + m_NewItemName);
        // The item lerps and shrinks toward a point 0.5 above the player until within 0.5 of it,
        // then is destroyed.
        while (Vector3.Distance(item.position, Registry.player.transform.position + new Vector3(0,0.5f,0)) > 0.5f)
        {
            item.position = Vector3.Lerp(item.position, Registry.player.transform.position + new Vector3(0, 0.5f, 0), Time.fixedDeltaTime * 15);
            item.localScale = Vector3.Lerp(item.localScale, Vector3.zero, Time.fixedDeltaTime * 15);
            yield return null;
        }
     Destroy(item.gameObject);
        yield return null;
    }

    void ShowHUD(bool value)
    {
        GameObject.Find("Controls").GetComponent<HUD>().EnableHUD(value);
    }

    void ShowArrow(bool value)
    {
        // The arrow child is optional; without it ShowArrow does nothing.
        Transform arrow = Registry.player.transform.Find("arrow");
        if (arrow == null) return;
        arrow.gameObject.SetActive(value);
    }
}
