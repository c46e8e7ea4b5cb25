/*
 * Opens the wardrobe from the HUD in MIESTAS_2 and checks buying items with coins, wearing and
 * taking them off, the daily free item from the claim button, and each character's choices as kept
 * in PlayerPrefs by WardrobeSaving. Choices are saved per character as eight underscore-separated
 * values: 0 not owned, 1 owned, 2 worn. Each test builds its start through StartLevel, which
 * resets, writes any given PlayerPrefs, opens the menu and then loads the level.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// The wardrobe (job 18), opened from the HUD's Inventor Button in miestas04 level 2 as a player
/// would: items bought with coins, selected on the player, free ones by rewarded video through
/// AdsController and the ads stand-in, kept per character by WardrobeSaving.
/// </summary>
public class WardrobeTests : PlayTests
{
	const string Wardrobe = "GUICamera/Canvas/Wardrobe/";

	// The menu starts (a new day: no start saved), then level 2 loads with these saved values.
	static void StartLevel(int coins, string player0 = null, string freeCount = null)
	{
		// The PlayerPrefs are written after the reset and before the menu, so both the menu and
		// the level read them.
		Play.Reset();
		if (player0 != null)
			PlayerPrefs.SetString("Player0", player0);
		if (freeCount != null)
			PlayerPrefs.SetInt("Player0_freeItemCount", int.Parse(freeCount));
		StartMenu();
		// Coins are set between the menu and the level, so the level opens with exactly this
		// count.
		Registry.collectedCoins = coins;
		OpenLevel(Registry.Levels.MIESTAS_2);
	}

	static void Open()
	{
		// Calls OnPointerDown on the button's EventTrigger directly, then runs 1 s for the
		// wardrobe to open.
		Find(Hud + "Inventor Button").GetComponent<EventTrigger>().OnPointerDown(new PointerEventData(EventSystem.current));
		EngineHost.Run(1f);
	}

	static bool Worn(string item)
	{
		// Searches the player's whole hierarchy for the item by name.
		return Extensions.FindDeepChild(Registry.player.transform, item).gameObject.activeSelf;
	}

	static Wardrobe Sara
	{
		// Slot 0 of m_Items holds the wardrobe of character Player0.
		get { return WardrobeSaving.instance.m_Items[0]; }
	}

	[Fact]
	public void InventorButton_OpensTheWardrobe_StoppingTime_AndBackClosesIt()
	{
		StartLevel(120);
		Assert.False(Find(Wardrobe).activeSelf);
		Assert.True(Find("GUICamera/Canvas/HUD/Inventor Button/Image").activeSelf);

		// Opening sets the time scale to 0 and hides the Jump Button and the button's own image.
		Open();
		Assert.True(Find(Wardrobe).activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Find("GUICamera/Canvas/HUD/Jump Button").activeSelf);
		Assert.False(Find("GUICamera/Canvas/HUD/Inventor Button/Image").activeSelf);
		Assert.Equal("120", Find(Wardrobe + "CoinCounter/Text").GetComponent<Text>().text);
		// Item1 costs 100: affordable with 120, its price is white; Item2's is red.
		Assert.Equal("100", Find(Wardrobe + "Items/Item1/Text").GetComponent<Text>().text);
		Assert.Equal(Color.white, Find(Wardrobe + "Items/Item1/Text").GetComponent<Text>().color);
		Assert.Equal(Color.red, Find(Wardrobe + "Items/Item2/Text").GetComponent<Text>().color);
		Assert.True(Find(Wardrobe + "Characters/Player0").activeSelf);
		Assert.False(Find(Wardrobe + "Characters/Player1").activeSelf);

		Click(Wardrobe + "Back");
		EngineHost.Run(1f);
		Assert.False(Find(Wardrobe).activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Find("GUICamera/Canvas/HUD/Jump Button").activeSelf);

		// Closed at once, time goes on as well.
		Open();
		// ForceClose shuts the wardrobe at once and also sets the time scale back to 1.
		Find("Controls").GetComponent<WardrobeInventory>().ForceClose();
		Assert.False(Find(Wardrobe).activeSelf);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void Item_BoughtWithEnoughCoins_IsWorn_TooFewCoinsRefuse_AndASecondClickTakesItOff()
	{
		StartLevel(120);
		Open();

		// Buying Item1 takes 100 of 120 coins, marks it owned, selects it and puts the backpack
		// on.
		Click(Wardrobe + "Items/Item1/Button");
		Assert.Equal(20, Registry.collectedCoins);
		Assert.True(Sara.m_Available[1]);
		Assert.Equal(1, Sara.m_Selected);
		Assert.True(Worn("backpack"));
		Assert.True(Find(Wardrobe + "Items/Item1/CheckMark").activeSelf);
		Assert.False(Find(Wardrobe + "Items/Item1/PriceField").activeSelf);
		Assert.Equal("20", Find(Wardrobe + "CoinCounter/Text").GetComponent<Text>().text);
		// Slot 1 saves as 2 while worn; after it is taken off it is saved as 1, owned.
		Assert.Equal("0_2_0_0_0_0_0_0", PlayerPrefs.GetString("Player0"));

		// With 20 coins Item2 is refused: nothing is paid, owned or worn.
		Click(Wardrobe + "Items/Item2/Button");
		Assert.Equal(20, Registry.collectedCoins);
		Assert.False(Sara.m_Available[2]);
		Assert.Equal(-1, Sara.m_Selected2);
		Assert.False(Worn("Indiancap"));

		// A second click takes the item off, with no coins back.
		Click(Wardrobe + "Items/Item1/Button");
		Assert.Equal(-1, Sara.m_Selected);
		Assert.False(Worn("backpack"));
		Assert.Equal(20, Registry.collectedCoins);
		Assert.Equal("0_1_0_0_0_0_0_0", PlayerPrefs.GetString("Player0"));
	}

	[Fact]
	public void TodaysFreeItem_ComesByRewardedVideo_AndWhenAllAreClaimed_TenCoins()
	{
		StartLevel(0);
		Open();
		// With no coins, today's free item is Item0, and the claim button is shown.
		Assert.True(Find(Wardrobe + "Items/Item0/Free").activeSelf);
		Assert.True(Find(Wardrobe + "FreeToday/Item0").activeSelf);
		Assert.True(Find(Wardrobe + "ClaimButton").activeSelf);

		// The claim gives the cap as owned and worn in m_Selected2, costs nothing and then shows
		// ClaimTomorow.
		Click(Wardrobe + "ClaimButton");
		EngineHost.Step();
		Assert.True(Sara.m_Available[0]);
		Assert.Equal(0, Sara.m_Selected2);
		Assert.True(Worn("cap"));
		Assert.Equal(0, Registry.collectedCoins);
		Assert.True(Find(Wardrobe + "ClaimTomorow").activeSelf);

		// Every free item owned: the claim button gives coins instead.
		StartLevel(5, "1_1_1_1_1_1_1_1", "0");
		Open();
		Assert.True(Find(Wardrobe + "FreeToday/Item8").activeSelf);
		Click(Wardrobe + "ClaimButton");
		EngineHost.Step();
		Assert.Equal(15, Registry.collectedCoins);
		Assert.Equal(15, PlayerPrefs.GetInt("CollectedCoins"));
		Assert.Equal("15", Find(Wardrobe + "CoinCounter/Text").GetComponent<Text>().text);
	}

	[Fact]
	public void Wardrobe_IsKeptPerCharacter_AndWornAgainInTheNextLevel()
	{
		// From "2_1_0_2_0_0_0_0", item 0 (cap) is worn in m_Selected2, item 3 (Indianbackpack) in
		// m_Selected, and item 1 is only owned.
		StartLevel(0, "2_1_0_2_0_0_0_0");
		Assert.Equal(0, Sara.m_Selected2);
		Assert.Equal(3, Sara.m_Selected);
		Assert.True(Sara.m_Available[1]);
		Assert.False(Sara.m_Available[2]);
		Assert.True(Worn("cap"));
		Assert.True(Worn("Indianbackpack"));
		Assert.False(Worn("backpack"));

		// Kai's wardrobe is his own.
		Assert.False(WardrobeSaving.instance.m_Items[2].m_Available[0]);
		Assert.Equal(-1, WardrobeSaving.instance.m_Items[2].m_Selected2);
	}
}
