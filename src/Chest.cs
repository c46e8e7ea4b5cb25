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
        FindObjectOfType<WardrobeInventory>().Init();

    }
    private void CalcPosition()
    {
        GameObject g = GameObject.Find("ChestPositionsLevel" + Registry.currentLevel);
        if (g != null)
        {
            int kids = g.transform.childCount;
            int index = Random.Range(0, kids);
            gameObject.transform.position = g.transform.GetChild(index).position;

        }
    }

    private void CalcReward()
    {
        if (WardrobeSaving.instance.HasAlreadyRecievedItemOnLevel())
        {
            m_ItemsProc = 0;
            m_OrbsProc = 100;
            return;
        }
        if (m_ItemsProc > 0)
        {
            return;
        }
        if (ShouldPlayTutorial())
        {
            m_ItemsProc = 100;
            return;
        }
        Wardrobe w = WardrobeSaving.instance.m_Items[Registry.active_player_id];
        int unobtained = 0;
        for (int i = 0; i < w.m_Available.Length; i++)
        {
            if (w.m_Available[i] == false) unobtained += 5;
        }
        m_ItemsProc = unobtained;
        m_OrbsProc = 100 - unobtained;
    }
    private void Reward()
    {
        int r = Random.Range(0, 100);
        Main.m_Instance.Get<Analitics>().SetOpenedChest();
        if (r < m_OrbsProc)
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
            GameObject o = ((GameObject)Instantiate(m_Coin, gameObject.transform.Find("Spawn").position, Quaternion.identity));
            o.transform.parent = gameObject.transform.parent;
            StartCoroutine(CoinMove(o.transform, i));
        }

    }

    IEnumerator CoinMove(Transform g, int index)
    {
        Vector3 startpos = g.localPosition;
        float time = 0;
        float xvalue = (index - m_OrbCount / 2.0f)*1.5f;
        Vector3 v = g.localPosition; 
        v = Quaternion.Euler(0, transform.parent.eulerAngles.y, 0) * v;
        while (v.y >= startpos.y)
        {
            if (g == null) break;
            time += Time.fixedDeltaTime*2;
            v = g.localPosition;
            v.y = startpos.y + (-4 * time * time + 4 * time);
            v.z -= Time.fixedDeltaTime*2;
            v.x += Time.fixedDeltaTime*xvalue;
            g.localPosition = v;
            yield return null;
        }
        yield return null;
    }

    private void AddItem()
    {
        GameObject.Find("GUICamera").transform.Find("Canvas/HUD/Inventor Button/Image").gameObject.SetActive(true);
        Wardrobe w = WardrobeSaving.instance.m_Items[Registry.active_player_id];
        List<int> unobtained = new List<int>();
        for (int i = 0; i < w.m_Available.Length; i++)
        {
            if (w.m_Available[i] == false)
            {
                unobtained.Add(i);
            }
        }
        int r = unobtained[Random.Range(0, unobtained.Count)];
        m_NewItemName = WardrobeSaving.instance.m_ItemNames[r];
        StartCoroutine(ItemMove(gameObject.transform.Find("Spawn/" + m_NewItemName)));
        w.m_Available[r] = true;
        WardrobeSaving.instance.m_Items[Registry.active_player_id] = w;
        WardrobeSaving.instance.RecievedItemOnLevel();
        WardrobeSaving.instance.Save();
    }

    IEnumerator ItemMove(Transform g)
    {
        yield return new WaitForSeconds(0.5f);
        Vector3 initscale = g.localScale;
        float speed = 8;
        float movespeed = 10;
        g.GetComponent<SimpleRotate>().enabled = true;
        g.localPosition = Quaternion.Euler(0, transform.parent.eulerAngles.y, 0) * g.localPosition;
        while (g.localScale.x <= initscale.x*3)
        {
            g.localScale = Vector3.Lerp(g.localScale, initscale*3.5f, Time.fixedDeltaTime * speed);
            g.transform.position += Vector3.up * Time.fixedDeltaTime * movespeed/2;
            g.transform.localPosition -= new Vector3(0, 0, Time.fixedDeltaTime * 4);
            speed -= Time.fixedDeltaTime*23 ;
            movespeed-=Time.fixedDeltaTime*33;
            movespeed = Mathf.Clamp(movespeed, -1, float.MaxValue);
            speed = Mathf.Clamp(speed,0.3f, float.MaxValue);
            yield return null;
        }
        yield return null;
        StartCoroutine(AddItemToPlayer());
    }

    IEnumerator AddItemToPlayer()
    {
        Transform g = gameObject.transform.Find("Spawn/" + m_NewItemName);
        while (Vector3.Distance(g.position, Registry.player.transform.position + new Vector3(0,0.5f,0)) > 0.5f)
        {
            g.position = Vector3.Lerp(g.position, Registry.player.transform.position + new Vector3(0, 0.5f, 0), Time.fixedDeltaTime * 15);
            g.localScale = Vector3.Lerp(g.localScale, Vector3.zero, Time.fixedDeltaTime * 15);
            yield return null;
        }
     Destroy(g.gameObject);
        yield return null;
    }

    void ShowHUD(bool value)
    {
        GameObject.Find("Controls").GetComponent<HUD>().EnableHUD(value);
    }

    void ShowArrow(bool value)
    {
        Transform arrow = Registry.player.transform.Find("arrow");
        if (arrow == null) return;
        arrow.gameObject.SetActive(value);
    }
}
