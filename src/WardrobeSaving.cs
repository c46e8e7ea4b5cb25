/*
 * Loads and saves the wardrobes of three players in PlayerPrefs under "Player0" to "Player2",
 * through a lazily created single instance. It also keeps per-level flags for items already
 * received.
 */
using System.Collections.Generic;
using UnityEngine;

public class WardrobeSaving
{
	private static WardrobeSaving m_instance;
	public Dictionary<int, Wardrobe> m_Items = new Dictionary<int, Wardrobe>();
	public string[] m_ItemNames = new string[]{"cap", "backpack", "Indiancap", "Indianbackpack", "piratcap", "piratcloth", "supermask", "supercloth"};

	public static WardrobeSaving instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new WardrobeSaving();
			}
			return m_instance;
		}
	}

	public WardrobeSaving()
	{
		for (int i = 0; i < 3; i++)
		{
			Wardrobe wr = new Wardrobe();
			wr.m_Selected = -1;
			wr.m_Selected2 = -1;
			if (PlayerPrefs.HasKey("Player" + i))
			{
				// Expects eight '_'-separated numbers: 0 not owned, 1 owned, 2 owned and worn. Odd
				// indexes fill m_Selected and even ones fill m_Selected2; e.g. "0_2_1_0_0_0_0_0"
				// owns items 1 and 2 and wears item 1.
				string str = PlayerPrefs.GetString("Player"+i);
				string[] items = str.Split('_');
				for (int j = 0; j < wr.m_Available.Length; j++)
				{
					int itemState = int.Parse(items[j]);
					wr.m_Available[j] = (itemState >= 1)? true : false;
					if (itemState > 1)
					{
						if (j % 2 == 1)
						{
							wr.m_Selected = j;
						}
						else
						{
							wr.m_Selected2 = j;
						}
					}
				}
			}
			else
			{
				wr.m_Selected = -1;
				wr.m_Selected2 = -1;
				for (int j = 0; j < wr.m_Available.Length; j++)
				{
					wr.m_Available[j] = false;
				}
			}
			m_Items.Add(i, wr);
		}
	}

	public void RecievedItemOnLevel()
	{
		PlayerPrefs.SetInt("Player" + Registry.active_player_id + "Level" + Registry.currentLevel, 1);
	}

	public bool HasAlreadyRecievedItemOnLevel()
	{
		// True only when the flag for the active player and current level is stored as 1.
		if (PlayerPrefs.HasKey("Player" + Registry.active_player_id + "Level" + Registry.currentLevel) &&  PlayerPrefs.GetInt("Player" + Registry.active_player_id + "Level" + Registry.currentLevel) == 1)
		{
			return true;
		}
		return false;
	}

	public void Save()
	{
		for (int i = 0; i < 3; i++)
		{
			string str = string.Empty;
			for (int j = 0; j < 8; j++)
			{
				// A worn index writes 2 regardless of its owned flag, so reloading it marks the
				// item owned.
				if (j == m_Items[i].m_Selected || j == m_Items[i].m_Selected2)
				{
					str += "2";
				}
				else if (m_Items[i].m_Available[j])
				{
					str += "1";
				}
				else
				{
					str += "0";
				}
				if (j < 7)
				{
					str += "_";
				}
			}
			PlayerPrefs.SetString("Player" + i, str);
		}
	}
}

/// <summary>
/// Holds one player's wardrobe: m_Selected is the worn odd-indexed item and m_Selected2 the worn
/// even-indexed one, each -1 when the slot is empty, and m_Available flags ownership of all eight
/// items.
/// </summary>
public class Wardrobe
{
	public int m_Selected;
	public int m_Selected2;
	public bool[] m_Available = new bool[8];
}
