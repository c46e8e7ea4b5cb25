/*
 * Holds game-wide state in static fields: screen and popup flags, the game mode, a string-keyed
 * data store, unlock and shop values, coin rewards for levels, mini-games and seven daily bonus
 * tiers, and the labels for unlock and purchase buttons. The instance has no state of its own, so
 * everything is read and written through the class.
 */
using UnityEngine;
using System.Collections.Generic;



public class Settings : MonoBehaviour
{
	#region 画面状況
    public static bool popupActive = false;
    /// <summary>
    /// Names of open popups, kept alongside the single popupActive flag.
    /// </summary>
    public static List<string> activePopups = new List<string>(); 
	public static bool dialogActive = false;
    public static bool forParentsActive = false;
	public static bool mapStarted = false;
	public static bool connectedToInternet = false;
	public static bool allowDragMap = true;
	public static Vector2 playerHeadPos = Vector2.zero;
	public static Vector2 balloonDeltaPos = Vector2.zero;
	public static bool waitForDragMap = false;
	public static bool dialogUILocked = false;
	public static int nextLevelNr = 0;
	public static bool avatarInUnlockedPosition = false;

	/// <summary>
	/// Has no initializer, so it starts false as a static bool.
	/// </summary>
	public static bool continueLevelLoading;

	public static bool miniGameIsOn = false;
	public static bool exitButtonPressed = false;

	public static bool plistLoaded = false;
    public static bool inGameVideoIsWatched = false;
    public static bool hideInGameVideoBanner = false;
	#endregion

	#region ゲーム全体の設定
	//バルーンのサイズ
	public static float balloonScale = 0.5f;
	//音楽が聞こえるか
	public static bool musicEnabled = true;
    public static float BLACK_BG_ALPHA = 0.75f;
    public static float FOOTSTEPS_MAX_VOLUME = 0.8f;
    public static float FOOTSTEPS_PITCH = 2f;
	//ミニゲモードの管理用
	public static int gameMode = 0;
	/// <summary>
	/// Values are stored as objects and read back as strings through getGameData.
	/// </summary>
	public static System.Collections.Generic.Dictionary<string,object> gameData = new System.Collections.Generic.Dictionary<string, object>();
	/// <summary>
	/// ゲームデータを管理.
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="value">Value.</param>
	public static void setGameData(string key, object value) {
		// Removing the key first turns this into an overwrite, because Dictionary.Add throws on a
		// key that already exists.
		if (gameData.ContainsKey(key)) {
			gameData.Remove(key);
		}
		gameData.Add (key, value);
	}
    public static int STORE_MODE = 1;
	public static bool showAdsBetweenLevels = true;
	public static bool adsRemoved = false;
	public static bool allUnlocked = false;
	public static bool remoteGameLevelDataLoaded = true;
	public static bool amazon = false;
	#endregion

	#region レベル解放ポップアップ制御
	//ポップアップが生成された場所
	public static string unlockPopupReferer = "cover";
	public static bool appsLocationLoaded = false;
	public static bool pricesAreSet = false;
	//どのレベルをクリックしたかによって、解放ポップアップのテキストを変える
	public static int clickedLevel = 1;

	public static int[] unlockCount = new int[]{0, 5, 200, 10, 10, 15, 15, 15, 15, 15, 20, 20, 20, 20, 20,
                                                25, 25, 25, 25, 25, 30, 30, 30, 30, 30, 35, 35, 35, 35, 35};
	public static int[] videoBonusPercentage = new int[]{20, 0, 10, 10, 10, 15, 15, 15, 15, 20, 20, 20, 20, 20,
                                                25, 25, 25, 25, 25, 30, 30, 30, 30, 30, 35, 35, 35, 35, 35};
    public static int[] playerUnlockCount = new int[]{0, 400, 200, 50};
    public static string[] playerNames = new string[]{"Emma","Kim","Sophia","Michael"};

	public static int LEVEL_STAR_COINS = 10;
	public static int MINIGAME_STAR_COINS = 10;
	public static int MINIGAME_HIT_COINS = 10;
	public static int MINIGAME_HIT_ENEMY_COINS = 1;
	/// <summary>
	/// Seven reward tiers, one per streak day; the caller decides how a streak day maps to a tier.
	/// </summary>
	public static int DAY_1_COINS = 10;
	public static int DAY_2_COINS = 25;
	public static int DAY_3_COINS = 50;
	public static int DAY_4_COINS = 100;
	public static int DAY_5_COINS = 250;
	public static int DAY_6_COINS = 400;
	public static int DAY_7_COINS = 500;
    public static int DAYLY_BONUS_SKIP_DAYS = 1;

    //video unlock popup:
	public static int videoCountForLevelUnlock = 2;
	public static int videoCountForFreeStrawberries = 2;
	public static int videoCountForInGameBonus = 4;
	public static int strawberriesCountForVideo = 50;
	/// <summary>
	/// The newlines in these labels split the button text over two lines.
	/// </summary>
	public static string unlockAllButtonLabel = "Unlock All LEVELS\n+ remove ads";
	public static string removeAdsButtonLabel = "Remove ads";
	public static string unlockWithVideoButtonLabel = "Unlock FOR FREE";
	public static string unlockWithStrawberriesButtonLabel = "Unlock with strawberries";
	public static string getFreeStrawberriesButtonLabel = "Get strawberries\nfor FREE!";
	public static string unlockWithVideoDisabledButtonLabel = "Come back later\nfor free level unlock";
	public static string unlockWithStrawberriesDisabledButtonLabel = "Not enough strawberries";
	public static string getFreeStrawberriesDisabledButtonLabel = "Come back later\nfor strawberries";
    #endregion

	//Flurryのパラメータ
	public static int FLURRY_AGE = 12;
	public static string FLURRY_GENDER = "M";
	public static string FLURRY_KEY = "YOUR_FLURRY_API_KEY";

	public Settings () {
	}

	public static int getGameMode() {
		// Returns gameMode minus one, so the default of 0 gives -1.
		return gameMode - 1;
	}
	public static string getGameData(string key, string defaultValue = "0") {
		object s=null;
		// A missing key and a key stored with null both return defaultValue, which is "0" unless
		// another value is given. Otherwise the stored object's ToString result is returned; for
		// example, a stored int 3 comes back as "3".
		if (Settings.gameData.TryGetValue(key, out s) && s != null) {
			return Settings.gameData[key].ToString ();
		}
		return defaultValue;
	}
}
