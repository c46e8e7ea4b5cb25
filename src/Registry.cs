/*
 * Holds global game state in static fields: per-level tables keyed by Levels, the score counters
 * the HUD reads, quality, the active player object, and values persisted through PlayerPrefs. The
 * component part sets up each loaded scene. Awake resets per-level flags and activates the chosen
 * player character. Start finds the "Scene"-tagged object. InitCoins replaces coin guide markers
 * with coin prefab instances and sets totalScore from their count. Static fields keep their values
 * across scene loads, which is why Awake resets them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// !!! IMPORTANT NOTE !!!
/// When adding a new public variable, don't forget to add its default value in awake if it's not null, false or zero.

public class Registry : MonoBehaviour
{
	public static bool _debug = false;
	
	public static bool exit = true;
	public static AxisTrigger activeAxis;
	
	public static float camFollow_Y;
	
	// player data
	public static bool timeBonus;
	public static float levelTime;
	public static bool audioOn = true;
	public static bool levelFinished;
	public static int collectedCoins;
	public static int score;
	/// <summary>
	/// Set by InitCoins to the number of coin markers in the current level.
	/// </summary>
	public static int totalScore;
	/// <summary>
	/// Fraction of totalScore used as a threshold when the HUD colours the score label.
	/// </summary>
	public static float achievementScorePercentage = 0.8f;

	/// <summary>
	/// The LAST_IN_* names are aliases sharing values with existing members, so there are 29
	/// distinct levels, 0 to 28, matching the 29-slot arrays below. currentLevel holds one of these
	/// values as an int.
	/// </summary>
	public enum Levels {
		MIESTAS,
		MIESTAS_2,
		SACHTA,
		SACHTA_2,
		SACHTA_3,
		SACHTA_4,
		MISKAS,
		MISKAS_2,
		MISKAS_3, 
		PELKE,
		PELKE_2,
		PELKE_3,
		NAMAS,
		NAMAS_2,
		NAMAS_3,
		OLA,
		OLA_2,
		OLA_3,
		FABRIKAS,
		FABRIKAS_2,
		FABRIKAS_3,
		FABRIKAS_4,
		FABRIKAS_5,
		FABRIKAS_6,
		SAPNAS,
		SAPNAS_2,
		HROTORG,
		HROTORG_2,
		HROTORG_3,
		LAST_IN_SACHTA = SACHTA_4,
		LAST_IN_MISKAS = MISKAS_3,
		LAST_IN_PELKE = PELKE_3,
		LAST_IN_NAMAS = NAMAS_3,
		LAST_IN_OLA = OLA_3,
		LAST_IN_HROTHORG = HROTORG_3
	}

	/// <summary>
	/// Time limits in seconds, one per level. The HUD looks up every level here, so a new level
	/// needs an entry.
	/// </summary>
	public static Dictionary <Levels, float> levelCompletionTimes = new Dictionary <Levels, float> () {
		{ Levels.MIESTAS, 45f }, //to 45
		{ Levels.MIESTAS_2, 50f },//to 50
		{ Levels.SACHTA, 90f },//to 90
		{ Levels.SACHTA_2, 120f },//to 120
		{ Levels.SACHTA_3, 120f },//to 120
		{ Levels.SACHTA_4, 90f },//to 90
		{ Levels.MISKAS, 120f }, //to120
		{ Levels.MISKAS_2, 120f },//to 120
		{ Levels.MISKAS_3, 130f },//to 130
		{ Levels.FABRIKAS, 120f },//to 120
		{ Levels.FABRIKAS_2, 120f },//to 120
		{ Levels.FABRIKAS_3, 120f },//to 120
		{ Levels.FABRIKAS_4, 180f },//to 180
		{ Levels.FABRIKAS_5, 120f },//to 120
		{ Levels.FABRIKAS_6, 180f },//to 180
		{ Levels.NAMAS, 120f },//to 120
		{ Levels.NAMAS_2, 180f },//to 180
		{ Levels.NAMAS_3, 120f },//to 120
		{ Levels.PELKE, 120f },//to 120
		{ Levels.PELKE_2, 120f },//to 120
		{ Levels.PELKE_3, 120f },//to 120
		{ Levels.OLA, 120f },//to 120
		{ Levels.OLA_2, 180f },//to 180
		{ Levels.OLA_3, 120f },//to 120
		{ Levels.SAPNAS, 120f },
		{ Levels.SAPNAS_2, 120f },
		{ Levels.HROTORG, 120f },
		{ Levels.HROTORG_2, 180f },
		{ Levels.HROTORG_3, 180f },
	};

	/// <summary>
	/// Several levels share one scene. For example, FABRIKAS to FABRIKAS_3 use "fabrikas", and
	/// FABRIKAS_4 to FABRIKAS_6 use "fabrikas02".
	/// </summary>
	public static Dictionary <Levels , string> levelSceneNames = new Dictionary <Levels, string> () {
		{ Levels.MIESTAS, "miestas04" },
		{ Levels.MIESTAS_2, "miestas04" },
		{ Levels.SACHTA, "sachta_new" },
		{ Levels.SACHTA_2, "sachta_new" },
		{ Levels.SACHTA_3, "sachta_new" },
		{ Levels.SACHTA_4, "sachta_new" },
		{ Levels.MISKAS, "mishkas03" },
		{ Levels.MISKAS_2, "mishkas03" },
		{ Levels.MISKAS_3, "mishkas03" },
		{ Levels.PELKE, "pelke" },
		{ Levels.PELKE_2, "pelke" },
		{ Levels.PELKE_3, "pelke" },
		{ Levels.NAMAS, "namas" },
		{ Levels.NAMAS_2, "namas" },
		{ Levels.NAMAS_3, "namas" },
		{ Levels.OLA, "ola" },
		{ Levels.OLA_2, "ola" },
		{ Levels.OLA_3, "ola" },
		{ Levels.FABRIKAS, "fabrikas" },
		{ Levels.FABRIKAS_2, "fabrikas" },
		{ Levels.FABRIKAS_3, "fabrikas" },
		{ Levels.FABRIKAS_4, "fabrikas02" },
		{ Levels.FABRIKAS_5, "fabrikas02" },
		{ Levels.FABRIKAS_6, "fabrikas02" },
		{ Levels.SAPNAS, "sapnas02" },
		{ Levels.SAPNAS_2, "sapnas02" },
		{ Levels.HROTORG, "hrotorg" },
		{ Levels.HROTORG_2, "hrotorg" },
		{ Levels.HROTORG_3, "hrotorg" },
	};


	public static int MEDIUM_QUALITY = 0;
	public static int LOW_QUALITY = 1;
	public static int HIGH_QUALITY = 2;
	public static int currentQuality = MEDIUM_QUALITY;

	//
	// Stars & Lives
	//
	public static int[] levelStars = new int [29];
	public static int[] levelUnlocked = new int[29];

	public static GameObject player;
		
	// billing
    public static string appProduct = "buylvl";	// The ID of our product as it was registered in the Market
    public static bool isBillingSupported = false;			// Whether or not the current environment supports in-application billing
    public static string nupirkta = "ne";
    public static string pilnas = "taip";
    public static string purchaseBtn;
			
	// players
	public GameObject[] players = new GameObject [3];
	static int active_player_id_memory = 0;
	/// <summary>
	/// The getter reads PlayerPrefs on every access, defaulting to 0. A negative stored value is
	/// ignored and the last cached id is kept.
	/// </summary>
	public static int active_player_id {
		get {
			int new_id = PlayerPrefs.GetInt ("active_player_id_memory", 0);
			if (new_id >= 0)
				active_player_id_memory = new_id;
			
			return active_player_id_memory;
		}
		
		set {
			// PlayerPrefs is written only when the value changes from the cached one.
			if (active_player_id_memory != value)
			{
				PlayerPrefs.SetInt ("active_player_id_memory", value);
				active_player_id_memory = value;
				
			}
		}
	}
			
	public int activePlayerId;

	//coin table data
	public GameObject coinPrefab;
	CoinGuide coin_guide_data;
	public List <Transform> coins;
	public static GameObject dropCoin;
			
	// game data
	public static GameObject scene;
	public static GameObject settings;
	public static int currentLevel = 0;
	
	public static int LastPlayedLevel 
	{
		// Returns 0 when nothing has been saved yet.
		get { 
			if (PlayerPrefs.HasKey ("LastPlayer"))
				return PlayerPrefs.GetInt ("LastPlayer"); 
			else return 0;
		} 
		set { PlayerPrefs.SetInt ("LastPlayer", value); } 
	}
	
	public static bool RemovedAds
	{
		get {
			// Stored as 1 or 0 in PlayerPrefs; a missing key means false.
			if (PlayerPrefs.HasKey ("AdsRemoved"))
				return PlayerPrefs.GetInt ("AdsRemoved") == 1;
			else return false;
		}
		set {
			PlayerPrefs.SetInt ("AdsRemoved", value ? 1 : 0);
		}
	}
				
	#region publics
	void Awake ()
	{
		// if any players were missing, try to find them
		if (players [0] == null || players [1] == null || players [2] == null)
		{
			Debug.Log ("Player objects missing!");
			players [0] = GameObject.Find ("Player0");
			players [1] = GameObject.Find ("Player1");
			players [2] = GameObject.Find ("Player2");
		}

		// Static, so without this reset the values from the previous level would carry over into
		// the new scene.
		levelFinished = false;
		timeBonus = true;
		score = 0;

		activePlayerId = active_player_id;
		// eqPositions true moves every character to player 0's position.
		SetPlayer (activePlayerId, true);
		settings = this.gameObject;
	}

	// Use this for initialization
	void Start ()
	{
		scene = GameObject.FindWithTag ("Scene");
	}
	
	public static void returnActiveAxis ()
	{
		if (activeAxis)
		{
		}
	}
	
	public void InitCoins ()
	{
		GameObject coinsRoot = GameObject.Find ("Coins-l" + Registry.currentLevel);
		
		if (coinsRoot == null) Debug.Log ("obj null");
		
		// Only direct children of "Coins-l<level>" count as markers, for example "Coins-l3" for
		// currentLevel 3. ToList takes a copy, so destroying markers inside the loop does not
		// disturb the iteration.
		coins = coinsRoot.transform.Cast<Transform> ().ToList ();
		
		totalScore = coins.Count;
		
		foreach (Transform coin in coins)
		{
			coin_guide_data = coin.GetComponent <CoinGuide> ();
			GameObject newCoin = (GameObject) Instantiate (coinPrefab, coin.transform.position, coin.transform.rotation);
			
			newCoin.transform.parent = coin.transform.parent;
			newCoin.GetComponent <Coin> ().activeAxis = (coin_guide_data.axis == CoinGuide.axisEnum.X) ?
					Coin.axisEnum.X : Coin.axisEnum.Z;
					
			newCoin.GetComponent <Coin> ().positiveDirection = coin_guide_data.positiveDirection;
			
			// X-axis coins face a 180° yaw; all others face 90°.
			if (coin_guide_data.axis == CoinGuide.axisEnum.X)
				newCoin.transform.eulerAngles = new Vector3 (0, 180, 0);
			else
				newCoin.transform.eulerAngles = new Vector3 (0, 90, 0);
			
			Destroy (coin.gameObject);
		}
		
		// Placed 2 units above the current player, so player must already be set, which Awake does
		// through SetPlayer. The coin is left inactive with its collider off.
		dropCoin = (GameObject) Instantiate (coinPrefab, 
			player.transform.position + new Vector3 (0, 2.0f, 0), player.transform.rotation);
		
		dropCoin.GetComponent <Collider> ().enabled = false;
		dropCoin.SetActive (false);
	}
	
	public void SetPlayer (int id, bool eqPositions = false)
	{		
		// check if player id is in allowed range
		if (id < 0 || id >= players.Length)
			id = 0;
		
		for (int i = 0; i < players.Length; i++)
		{
			// if this player's id is different
			if (i != id)
			{
				// if this player is assigned
				if (players [i])
				{		
					// Unparenting detaches an unused character from objects such as an axis before
					// it is hidden.
					players [i].transform.parent = null;	// remove it from any objects (like Axis)
					players [i].SetActive (false);			// disable the object
				}
			}
			else if (players [i])
			{
				player = players [i];
				players [i].SetActive (true);
				// The selected character becomes Registry.player and the target of the main
				// camera's CameraFollow.
				Camera.main.GetComponent <CameraFollow> ().m_Target = players [i].transform;
			}
				
			if (eqPositions && players [i])
				players [i].transform.position = players [0].transform.position;
		}
	}

	#endregion
}
