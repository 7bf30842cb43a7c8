// Equipment, strengthening, the shop, the top-up dialog and the inventory panel and slots, played through
// the example's scenes, plus the rules they rest on: InvenManagement, prices, the grades at +1 and +12.
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static Kit;

public class ItemTests
{
	// The items the list's shown slots hold.
	static int[] Listed(string list) => Game.All()
		.Where(go => go.activeInHierarchy && Game.PathOf(go).Contains(list + "/") && null != go.GetComponent<UIInvenSlot>()
			&& go.GetComponent<UIInvenSlot>().chiled.activeSelf)
		.Select(go => (int)go.GetComponent<UIInvenSlot>().invenData.itemIdx).ToArray();

	static string Row(int row, int slot) =>
		$"attachRectTras/UIInvenSlotGroup(Clone){(row > 0 ? "#" + (row + 1) : "")}/invenSlotList{slot}/chiled/btnEvent";

	// The message box's text; it is closed by its OK.
	static string Msg()
	{
		string text = MsgText;
		Click(Shown("MsgBox(Clone)/btnCenterOk") ? "btnCenterOk" : "btnOk");
		return text;
	}

	// The top-up dialog's open tab, which is closed.
	static string Tab()
	{
		string tab = !Shown("UIInappDlg(Clone)") ? null : Shown("UIInappDlg(Clone)/cashShopDlg") ? "cash"
			: Shown("UIInappDlg(Clone)/goldShopDlg") ? "gold" : "?";
		if (null != tab)
			Click("UIInappDlg(Clone)/btnClose");
		return tab;
	}

	// Seeds the roll the next click makes and returns the make popup's button that roll makes the hit.
	static string Hit(int seed, bool hit = true)
	{
		Random.InitState(seed);
		int win = Random.Range(0, 2);
		Random.InitState(seed);
		return "makePopup/" + ((win == 0) == hit ? "btnMake" : "btnMake_1");
	}

	[Fact]
	public void Equipment_ListsMatchingItemsEquipsAndSaves()
	{
		string dir = ToMain();
		Inven.SetItem(101, 1, 2);	// slot 3: Iron Sword +2
		Inven.SetItem(2, 1, 1);		// slot 4: Leather Armour
		Inven.SetItem(201, 1, 1);	// slot 5: Book of Gamble
		Click("UIMainDlg/btnMake");
		Assert.Equal("7", Game.TextOf("totalStat/statParent/textAttack"));

		// The weapon slot shows the equipped sword and lists the other weapons only.
		Click("btnBook1");
		Assert.Equal("6", Game.TextOf("makeDlg/showStat/statParent/textAttack"));
		Assert.Equal(new[] { 101 }, Listed("makeDlg/invenListDlg"));
		Click("makeDlg/invenListDlg/" + Row(0, 0));
		Assert.Equal("36", Game.TextOf("makeDlg/showStat/statParent/textAttack"));
		Click("btnEquip");
		Assert.Equal(3, Inven.GetEquip(1));
		Assert.Equal("37", Game.TextOf("totalStat/statParent/textAttack"));
		Assert.False(Shown("makeDlg/invenListDlg"));

		Click("btnBook0");
		Assert.Equal(new[] { 2 }, Listed("makeDlg/invenListDlg"));
		// Choosing an empty slot drops the pick of the worn armour: strengthen then opens nothing.
		Click("btnBook4");
		Click("btnStrengthen");
		Assert.False(Shown("makePopup"));
		// The empty book slots list the books not worn; a book shows its description, not stats.
		Click("btnBook4");
		Assert.Equal(new[] { 201 }, Listed("makeDlg/invenListDlg"));
		Click("makeDlg/invenListDlg/" + Row(0, 0));
		Assert.Equal(XcSingleton<TableMgr>.Instance.itemTable.GetRecord(201).getDest, Game.TextOf("makeDlg/showStat/textDest"));
		Assert.False(Shown("makeDlg/showStat/statParent"));
		Click("btnEquip");
		Assert.Equal(5, Inven.GetEquip(4));
		Assert.True(Shown("makeDlg/equipList4/chiled"));

		Click("btnInfo");
		Assert.True(Shown("makeDlg/infoDlg"));
		Click("btnInfo");
		Assert.False(Shown("makeDlg/infoDlg"));
		Assert.Empty(UnityHost.Exceptions);

		ToMain(dir);
		Assert.Equal(101, (int)Inven.GetEquip_invenData(1).itemIdx);
		Assert.Equal(201, (int)Inven.GetEquip_invenData(4).itemIdx);
	}

	[Fact]
	public void Strengthen_HitRaisesMissOffersRevivalOrCancelAndCostsGold()
	{
		string dir = ToMain();
		Inven.SetItem(2, 1, 2);		// slot 3: Leather Armour +2 (200 gold a grade, sells at 50, revival 2 cash)
		Data.SetGold(5000);
		Click("UIMainDlg/btnMake");
		Click("btnBook0");
		Click("makeDlg/invenListDlg/" + Row(0, 0));
		string hit = Hit(1);
		Click("btnStrengthen");
		Assert.Equal("Leather Armour(+2)", Game.TextOf("makePopup/textName"));
		Assert.Equal("400", Game.TextOf("makePopup/textNeedCost"));
		Assert.Equal("100", Game.TextOf("makePopup/textSellCost"));

		string miss = Hit(2, false);
		Click(hit);
		Assert.Equal(3, (int)Inven.GetItem_SlotIdx(3).grade);
		Assert.Equal("Leather Armour(+3)", Game.TextOf("makePopup/textName"));
		Assert.Equal(4600, Data.getGold);

		// A miss above +1: the destroy dialog asks for the item's revival cash; the gold is gone either way.
		string miss2 = Hit(3, false);
		Click(miss);
		Assert.Equal(4000, Data.getGold);
		Assert.True(Shown("destoryDlg"));
		Assert.Equal("2", Game.TextOf("destoryDlg/textNeed"));
		Data.SetCash(1);
		Click("destoryDlg/btnRevival");
		Assert.Equal("cash", Tab());
		Assert.True(Shown("destoryDlg"));
		Data.SetCash(5);
		Click("destoryDlg/btnRevival");
		Assert.Equal(3, Data.getCash);
		Assert.False(Shown("destoryDlg"));
		Assert.Equal(3, (int)Inven.GetItem_SlotIdx(3).grade);

		// Cancel puts the grade back to +1, saved.
		Click(miss2);
		Assert.Equal(3400, Data.getGold);
		Click("destoryDlg/btnClose");
		Assert.False(Shown("destoryDlg"));
		Assert.Equal("Leather Armour(+1)", Game.TextOf("makePopup/textName"));

		// Short of gold: the gold tab, nothing taken.
		Data.SetGold(199);
		Click(hit);
		Assert.Equal("gold", Tab());
		Assert.Equal(199, Data.getGold);
		Assert.Equal(1, (int)Inven.GetItem_SlotIdx(3).grade);
		Assert.Empty(UnityHost.Exceptions);
		ToMain(dir);
		Assert.Equal(1, (int)Inven.GetItem_SlotIdx(3).grade);
	}

	[Fact]
	public void Strengthen_GradeRulesAtOneAndTwelve()
	{
		ToMain();
		Data.SetGold(100000);
		Click("UIMainDlg/btnMake");
		// Opens the popup on equip slot e holding the item and returns the hit (or miss) button.
		string Open(int e, int item, int grade, bool hit)
		{
			Inven.SetItem(new InvenData(10 + e, item, 1, grade));
			Inven.SetEquip(e, 10 + e);
			Click("UIMainDlg/btnMake");
			Click("btnBook" + e);
			string b = Hit(e, hit);
			Click("btnStrengthen");
			return b;
		}

		// At +1 the starting armour and weapon and any book only break; another item offers revival.
		foreach (var (e, item) in new[] { (0, 1), (1, 100), (2, 203) })
		{
			Click(Open(e, item, 1, false));
			Assert.True(Shown("makePopup/brokeEffect"), item.ToString());
			Assert.False(Shown("destoryDlg"));
		}
		Click(Open(0, 2, 1, false));
		Assert.True(Shown("destoryDlg"));

		// A hit at +12 makes the next item at +1.
		Click(Open(0, 2, 12, true));
		Assert.Equal(3, (int)Inven.GetItem_SlotIdx(10).itemIdx);
		Assert.Equal(1, (int)Inven.GetItem_SlotIdx(10).grade);
		Assert.Equal("Iron Armour(+1)", Game.TextOf("makePopup/textName"));

		// The last armour and weapon and every book stop at +12 with string 17 and cost nothing.
		long gold = Data.getGold;
		foreach (var (e, item) in new[] { (0, 3), (1, 102), (3, 201) })
		{
			Click(Open(e, item, 12, true));
			Assert.Equal(Str(17), Msg());
			Assert.Equal(12, (int)Inven.GetItem_SlotIdx(10 + e).grade);
		}
		Assert.Equal(gold, Data.getGold);
		Assert.Empty(UnityHost.Exceptions);
	}

	[Fact]
	public void Shop_BuysSellsAndStrengthens()
	{
		string dir = ToMain();
		Data.SetGold(300);
		Click("UIMainDlg/btnWork");
		Assert.Equal(new[] { "200", "200", "100", "100", "100", "1", "500", "500" }, Enumerable.Range(1, 8)
			.Select(i => Game.TextOf("UIItemShopSlot(Clone)" + (i > 1 ? "#" + i : "") + "/chiled/cost")));

		Click("UIItemShopSlot(Clone)/btnEvent");	// Leather Armour, 200 gold
		Assert.Equal("200", Game.TextOf("shopDlg/textCost"));
		Click("btnBuy");
		Assert.Equal(Str(9), Msg());
		Assert.Equal(Str(10), Msg());
		Assert.Equal(100, Data.getGold);
		Assert.Equal(2, (int)Inven.GetItem_SlotIdx(3).itemIdx);

		// The worn armour cannot be sold; the bought one shows its price, strengthens and sells.
		Click("invelListDlg/" + Row(0, 0));
		Assert.False(Shown("shopDlg/btnSell"));
		Click("invelListDlg/" + Row(0, 1));
		Assert.Equal("50", Game.TextOf("shopDlg/textSellCost"));
		Click("shopDlg/btnMake");
		Assert.Equal("Leather Armour(+1)", Game.TextOf("makePopup/textName"));
		Click("makePopup/btnClose");
		Click("shopDlg/btnSell");
		Assert.Equal(Str(20), Msg());
		Assert.Equal(150, Data.getGold);
		Assert.False(Inven.GetItem_SlotIdx(3).isExist);
		Assert.Equal(new[] { 1 }, Listed("shopDlg/invelListDlg"));
		Assert.Empty(UnityHost.Exceptions);

		ToMain(dir);
		Assert.Equal(150, Data.getGold);
		Assert.False(Inven.GetItem_SlotIdx(3).isExist);
	}

	[Fact]
	public void Shop_ShortOfMoneyOrRoomAndCashItems()
	{
		ToMain();
		Data.SetGold(199);
		Data.SetCash(0);
		Click("UIMainDlg/btnWork");
		Click("UIItemShopSlot(Clone)/btnEvent");	// 200 gold
		Click("btnBuy");
		Assert.Equal("gold", Tab());
		Click("UIItemShopSlot(Clone)#6/btnEvent");	// Revival Scroll, 1 cash
		Click("btnBuy");
		Assert.Equal("cash", Tab());
		Assert.Equal(0, Inven.GetRevivalItemCount());

		Data.SetCash(5);
		Click("btnBuy");
		Assert.Equal(Str(9), Msg());
		Assert.Equal(Str(10), Msg());
		Assert.Equal(4, Data.getCash);
		Assert.Equal(199, Data.getGold);
		Assert.Equal(1, Inven.GetRevivalItemCount());
		Assert.Equal(4, Saved<GameDataManagement>().getCash);

		while (!Inven.IsFull())
			Inven.SetItem(1000, 1, 0);
		Click("btnBuy");
		Assert.Equal(Str(8), Msg());
		Assert.Equal(4, Data.getCash);
		Assert.Empty(UnityHost.Exceptions);
	}

	[Fact]
	public void TopUp_TabsGoldForCashAndRewardedAd()
	{
		ToMain();
		Click("UIMainDlg/btnGold");
		Assert.True(Shown("goldShopDlg"));
		// Slot i costs etc[9+i] cash and gives etc[13+i] gold.
		Assert.Equal(("1", "100"), (Game.TextOf("slotList0/textCost"), Game.TextOf("slotList0/textCash")));
		Assert.Equal(("30", "4,000"), (Game.TextOf("slotList3/textCost"), Game.TextOf("slotList3/textCash")));
		Click("goldShopDlg/slotList0/btnBuy");
		Assert.Equal((4L, 200L), (Data.getCash, Data.getGold));
		GameDataManagement saved = Saved<GameDataManagement>();
		Assert.Equal((4L, 200L), (saved.getCash, saved.getGold));
		Assert.Equal(string.Format(Str(6), "100"), Msg());
		Assert.False(Shown("UIInappDlg(Clone)"));

		Click("UIMainDlg/btnGold");
		Click("goldShopDlg/slotList3/btnBuy");
		Assert.Equal((4L, 200L), (Data.getCash, Data.getGold));
		Assert.True(Shown("cashShopDlg"));
		// The tabs are one group: picking one turns the others off and shows only its panel.
		UIInappDlg dlg = UIInappDlg.Instance;
		string Tabs() => string.Concat(new[] { dlg.toggleCash, dlg.toggleGold, dlg.toggleTime }.Select(t => t.isOn ? "x" : "-"))
			+ (Shown("cashShopDlg") ? " cash" : "") + (Shown("goldShopDlg") ? " gold" : "");
		Assert.True(Game.Toggle("toggleGold", true));
		Assert.Equal("-x- gold", Tabs());
		Assert.True(Game.Toggle("toggleTime", true));
		Assert.Equal("--x", Tabs());
		Assert.True(Game.Toggle("toggleCash", true));
		Assert.Equal("x-- cash", Tabs());

		// The ad pays 10 to 18 cash; then the slot waits with its button off.
		Game.Wait(1);
		Random.InitState(5);
		int pay = Random.Range(10, 19);
		Random.InitState(5);
		Click("cashShopDlg/slotList0/btnBuy");
		Assert.Equal("rewardedVideo", Advertisement.Shown.Last());
		Assert.Equal(4 + pay, Data.getCash);
		Assert.Equal(4 + pay, Saved<GameDataManagement>().getCash);
		Assert.False(Shown("UIInappDlg(Clone)"));
		Click("UIMainDlg/btnCash");
		Assert.False(Game.Get<UnityEngine.UI.Button>("cashShopDlg/slotList0/btnBuy").interactable);
		Assert.Equal("00:00", Game.TextOf("cashShopDlg/slotList0/textCash"));
		// Again after its wait; an ad skipped before its end pays nothing.
		Game.Wait(1);
		Advertisement.Reply = ShowResult.Skipped;
		Assert.True(Game.Click("cashShopDlg/slotList0/btnBuy"));
		Assert.Equal(4 + pay, Data.getCash);
		Assert.Empty(UnityHost.Exceptions);
	}

	[Fact]
	public void Inventory_BuysSlotsUnlockingRowsAndOpensBuilder()
	{
		string dir = ToMain();
		for (int i = 0; i < 6; ++i)
			Inven.SetItem(2, 1, 1);		// seven armours: three rows, two of them open
		Click("UIMainDlg/btnWork");
		Assert.False(Shown("UIInvenSlotGroup(Clone)#2/btnLock"));
		Assert.True(Shown("UIInvenSlotGroup(Clone)#3/btnLock"));
		Data.SetCash(9);
		Click("btnLock");
		Assert.Equal("cash", Tab());
		Data.SetCash(25);
		Click("btnLock");
		Assert.Equal(string.Format(Str(1033), 10), Msg());
		Assert.Equal(15, Data.getCash);
		Assert.Equal(2, Inven.getInvenSlotCount);
		Assert.False(Shown("UIInvenSlotGroup(Clone)#3/btnLock"));

		Click("UIMainDlg/btnShop");
		Click("invenDlg/btnBuilder");
		Assert.Equal("BuilderScene", UnityHost.CurrentScene);
		Assert.Empty(UnityHost.Exceptions);
		ToMain(dir);
		Assert.Equal((2, 15L), (Inven.getInvenSlotCount, Data.getCash));
	}

	[Fact]
	public void Inven_StacksFillsEquipsAndCountsRevivals()
	{
		Setup();
		var inv = new InvenManagement();
		inv.Init();
		inv.AddItem(1000, 3);
		inv.AddItem(1000, 2);
		Assert.Equal(5, (int)inv.GetItem_SlotIdx(3).count);
		// An emptied slot is the first empty one again.
		inv.DeleteItem(1);
		Assert.Equal(1, inv.GetEmptySlotIdx());
		inv.AddItem(1001, 1);
		Assert.Equal(1001, (int)inv.GetItem_SlotIdx(1).itemIdx);

		// Revival items count across stacks and are spent from the first.
		inv.SetItem(500, 2, 0);
		inv.SetItem(500, 3, 0);
		Assert.Equal(5, inv.GetRevivalItemCount());
		inv.SetMinRevivalItemCount(1);
		Assert.Equal((1, 3), ((int)inv.GetItem_SlotIdx(4).count, (int)inv.GetItem_SlotIdx(5).count));

		// Equip slots hold inventory slots; the values sum over the worn items at their grades.
		inv.SetItem(new InvenData(6, 101, 1, 3));
		inv.SetEquip(1, 6);
		Assert.True(inv.IsEquiped_slot(6) && !inv.IsEquiped_slot(1));
		Assert.True(inv.IsEquipSlot(2) && !inv.IsEquipSlot(3) && !inv.IsEquipSlot(9));
		Assert.Null(inv.GetEquip_invenData(3));
		Assert.Equal(-1, inv.GetEquip(9));
		Assert.Equal(54, inv.GetEquipValue(eABILITY_TYPE.attack));
		Assert.Equal(2, inv.GetEquipValue(eABILITY_TYPE.defence));
		inv.DeleteItem(0);
		Assert.Equal(0, inv.GetEquipValue(eABILITY_TYPE.defence));

		// Full: a new item finds no room, a held one still stacks.
		while (-1 != inv.GetEmptySlotIdx())
			inv.SetItem(2, 1, 1);
		Assert.True(inv.IsFull());
		inv.AddItem(3, 1);
		Assert.Equal(0, inv.GetItemCount(3));
		inv.AddItem(1001, 4);
		Assert.Equal(5, inv.GetItemCount(1001));
	}

	[Fact]
	public void Prices_SellAndStrengthenByGrade()
	{
		Setup();
		// Equipment sells by grade whatever the count; other items at the unit price times the count.
		Assert.Equal(150, new InvenData(0, 2, 5, 3).GetSellCost());
		Assert.Equal(30, new InvenData(0, 500, 3, 7).GetSellCost());
	}
}
