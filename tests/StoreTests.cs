/*
 * Drives the store scene through its arrows, swipes and buttons, and checks slots, the Gp text,
 * item state, billing log lines and popups. SlotList moves 480 units per slot from x 240; Slot
 * turns that x back into an index, and StoreAt taps arrows until the index matches, so each test
 * reaches its slot as a player would. Every test begins with TestGame.Start, and Dispose fails it
 * on any logged exception line.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The store: slots, scrolling, buying, the failed-round path, and its bullet time and Gp popups.
/// </summary>
public class StoreTests : System.IDisposable
{
	/// <summary>No script threw along the way.</summary>
	public void Dispose() { TestGame.NoErrors(); }

	/// <summary>
	/// Slot 0 position and per-slot step; Slot and StoreAt only agree with the screen while these
	/// match the store layout.
	/// </summary>
	private const float SLOT0_X = 240f;
	private const float ITEM_INTERVAL = 480f;

	private static float ListX() { return GameObject.Find("SlotList").transform.position.x; }

	/// <summary>
	/// At x = 240 - 2 * 480 = -720, (-720 - 240) / 480 = -2, and Abs gives slot 2; the cast drops
	/// any fraction while the list is between slots.
	/// </summary>
	private static int Slot() { return (int)Mathf.Abs((ListX() - SLOT0_X) / ITEM_INTERVAL); }

	public StoreTests() { TestGame.Start(); }

	/// <summary>Opens the store and scrolls it with the arrows to a slot.</summary>
	private static void StoreAt(int iSlot)
	{
		TestGame.Open("store");
		// Arrow_Left raises the slot and Arrow_Right lowers it; 15 frames let each move finish
		// before x is read again.
		while (Slot() != iSlot)
		{
			Assert.True(Engine.Tap(Slot() < iSlot ? "Arrow_Left" : "Arrow_Right"));
			Engine.Step(15);
		}
	}

	[Fact]
	public void StoreOpensWithItsSlotsAndGp()
	{
		GameManager.instance.Gp = 1234;
		// Loaded directly rather than through Open, with only two frames, so slots 0 to 10 and the
		// Gp text are checked right after load; Revenge stays hidden outside the failed-round
		// path.
		Engine.LoadScene("store");
		Engine.Step(2);
		for (int i = 0; i <= 10; i++) Assert.NotNull(GameObject.Find("Slot" + i));
		Assert.Equal("1234", TestGame.Text("Text_NumGp"));
		Assert.False(TestGame.Shown("Revenge"));
	}

	[Fact]
	public void SwipeAndArrowsMoveOneSlotWithinTheEnds()
	{
		StoreAt(0);
		// One drag of -300 moves a single slot, to 240 - 480 = -240; the first Arrow_Right returns
		// to 240 and the second leaves it there at slot 0.
		Engine.Drag(-300);
		Engine.Step(15);
		Assert.Equal(SLOT0_X - ITEM_INTERVAL, ListX());
		TestGame.Tap("Arrow_Right");
		Engine.Step(15);
		TestGame.Tap("Arrow_Right");
		Engine.Step(15);
		Assert.Equal(SLOT0_X, ListX());
	}

	[Fact]
	public void BuyingAsksBilling()
	{
		StoreAt(0);
		// While billing answers unpaid, Buy only logs the request for item_0_0.
		TestGame.Tap("Slot0/Store_Buy");
		Assert.True(TestGame.Logged("IABAndroid.purchaseProduct item_0_0 (unpaid)"));
	}

	[Fact]
	public void EquipTogglesABoughtItem()
	{
		// Marking the item bought makes Equip act; the label switches to Unequip and a second tap
		// unequips.
		GameManager.instance.GetItem(1, 0).Purchased = true;
		StoreAt(1);
		TestGame.Tap("Slot1/Store_Equip");
		Assert.True(GameManager.instance.GetItem(1, 0).Equip);
		Assert.Equal("Unequip", TestGame.Text("Slot1/Store_Equip/Text_Equip"));
		TestGame.Tap("Slot1/Store_Equip");
		Assert.False(GameManager.instance.GetItem(1, 0).Equip);
	}

	[Theory]
	[InlineData(6, "Slot6/Store_Buy", "StorePopup_BulletTime(Clone)")]
	[InlineData(7, "Slot7/Store_Buy", "StorePopup_Grenade(Clone)")]
	[InlineData(10, "Store_Gacha", "Gachapon(Clone)")]
	public void ConsumableSlotsOpenTheirPopups(int iSlot, string strButton, string strPopUp)
	{
		// Each consumable slot opens its popup and disables the SlotList script.
		StoreAt(iSlot);
		TestGame.Tap(strButton);
		Assert.NotNull(GameObject.Find(strPopUp));
		Assert.False(TestGame.Script<StoreManagerScript>("SlotList").enabled);
	}

	[Fact]
	public void LotteryDrawnInTheStoreLeavesTheStoreBarShowingTheGpLeft()
	{
		// 12000 minus one 9900 draw leaves 2100, which the bar shows once the result and the
		// lottery are both closed.
		GameManager.instance.Gp = 12000;
		StoreAt(10);
		TestGame.Tap("Store_Gacha");
		TestGame.Tap("Buy");
		Engine.Step(100);
		TestGame.Tap("Gacha_button3");
		TestGame.Tap("Quit");
		Engine.Step();
		Assert.Equal("2100", TestGame.Text("Text_NumGp"));
		Assert.True(TestGame.Shown("SmallItem(Clone)"));
	}

	[Fact]
	public void AfterAFailedRoundKillsAreAddedAndRevengeOrQuitLeave()
	{
		TestGame.Open("mission");
		// The failed flag and 60 kills are set before the store loads; the store logs no SetScript
		// receiver on GunUpgradePopUp, M1911's kill total reloads as 60, and Revenge shows.
		GameManager.instance.m_bMissionFailed = true;
		ZombieManagerScript.ResultGameData.iCountZombieKill = 60;
		Engine.LoadScene("store");
		Engine.Step(2);
		Assert.True(TestGame.Logged("SendMessage SetScript has no receiver! (GunUpgradePopUp)"));
		GunData gun = GameManager.instance.GetGunData("M1911");
		gun.LoadKill();
		Assert.Equal(60, gun.TotalKill);
		Assert.True(TestGame.Shown("Revenge"));

		// After SetPopUp is sent by hand, the last SetPos line of the ad plugin places it at
		// 85,52.
		GameObject.Find("SlotList").SendMessage("SetPopUp");
		Assert.Equal("AdPopCorn.SetPos 85,52", Engine.Log.FindLast(strLine => strLine.StartsWith("AdPopCorn.SetPos")));
		// Revenge loads Game1, and Quit goes to the mission scene and clears m_bMissionFailed.
		TestGame.Tap("Revenge");
		Assert.True(TestGame.Logged("LoadLevel Game1"));
		TestGame.Tap("Quit");
		Engine.Step();
		Assert.Equal("mission", Engine.SceneName);
		Assert.False(GameManager.instance.m_bMissionFailed);
	}

	[Fact]
	public void BulletTimePopupBuysWithGpAndChargesThroughTheGpPopup()
	{
		GameManager.instance.Gp = 3000;
		StoreAt(6);
		TestGame.Tap("Slot6/Store_Buy");
		TestGame.Tap("Store_Buy1");
		// 3000 - 2500 = 500 for five bullet times; a second Buy1 with 500 left changes nothing,
		// and Buy2 asks billing for item_6_1.
		Assert.Equal(500, GameManager.instance.Gp);
		Assert.Equal(5, GameManager.instance.BlitTime);
		Assert.Equal("5", TestGame.Text("SmallItem/Text_ItemText"));
		TestGame.Tap("Store_Buy1");
		Assert.Equal(5, GameManager.instance.BlitTime);
		TestGame.Tap("Store_Buy2");
		Assert.True(TestGame.Logged("purchaseProduct item_6_1 (unpaid)"));

		// Charge stacks the Gp popup and hides Charge; the first Cancel closes only the Gp popup,
		// the second closes the bullet time popup and enables SlotList again.
		TestGame.Tap("Charge");
		Assert.NotNull(GameObject.Find("StorePopup_Gp(Clone)"));
		Assert.False(TestGame.Shown("Charge"));
		TestGame.Tap("Cancel");
		Engine.Step();
		Assert.Null(GameObject.Find("StorePopup_Gp(Clone)"));
		Assert.True(TestGame.Shown("Charge"));
		TestGame.Tap("Cancel");
		Engine.Step();
		Assert.Null(GameObject.Find("StorePopup_BulletTime(Clone)"));
		Assert.True(TestGame.Script<StoreManagerScript>("SlotList").enabled);
	}

	[Fact]
	public void GpPopupAsksBillingForAPackAndCancels()
	{
		StoreAt(8);
		TestGame.Tap("Slot8/Store_Buy");
		// The Gp slot lists pack 4 at $9.99; buying it asks billing for item_8_4, and Cancel
		// closes the popup and enables the list again.
		Assert.Equal("$9.99", TestGame.Text("Store_Buy4/Text_ItemPrice"));
		TestGame.Tap("Store_Buy4");
		Assert.True(TestGame.Logged("purchaseProduct item_8_4 (unpaid)"));
		TestGame.Tap("Cancel");
		Engine.Step();
		Assert.Null(GameObject.Find("StorePopup_Gp(Clone)"));
		Assert.True(TestGame.Script<StoreManagerScript>("SlotList").enabled);
	}
}
