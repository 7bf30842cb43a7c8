// The builder plots and the dice game, played through the example's scenes, and the rules they rest on.
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Kit;

public class BuilderDiceTests
{
	static RandomGameLogicMgr Logic => MonoSingletonBase<RandomGameLogicMgr>.Instance;
	static bool Shown(string name) => Game.Find(name).activeInHierarchy;	// unlike Kit.Shown, a missing object throws

	/// <summary>A fresh game on the main scene; then the builder or the dice scene when named.</summary>
	static void NewGame(params string[] clicks)
	{
		ToMain();
		foreach (string c in clicks)
			Click(c);
	}

	/// <summary>Moves a plot's start back by that many seconds, as if they had passed on the clock.</summary>
	static void Age(BuilderData data, long seconds) { data.startTime = data.startTime - seconds * TimeSpan.TicksPerSecond; }

	static void Age(int plot, long seconds) { Age(Info.builderData.GetItem(plot), seconds); }

	[Fact]
	public void Builder_BuildCollectHouseIncomeRemove_KeptAcrossScenesAndSaves()
	{
		NewGame("UIMainDlg/btnShop", "btnBuilder");
		Assert.Equal("BuilderScene", UnityHost.CurrentScene);
		Assert.Equal("0/2", Game.TextOf("textWorker"));

		// Wood on plot 0 and stone on plot 1: 10 gold each, 30 minutes, both workers busy.
		Click("builderList0/btnClick");
		Click("slotlist0/btnClick");
		Click("builderList1/btnClick");
		Click("slotlist1/btnClick");
		Assert.Equal(80, Data.getGold);
		Assert.Equal("2/2", Game.TextOf("textWorker"));
		Assert.Equal("00:30:00", Game.TextOf("builderList0/completeTime/textTime"));
		Assert.True(Shown("builderList1/stone/startObj"));

		// A building plot opens the remove popup, not the build popup.
		Click("builderList0/btnClick");
		Assert.True(Shown("housePopup"));
		Assert.False(Shown("builderpopup"));
		Click("housePopup/btnClose");

		// Half an hour on: each gives its item with the toast and empties.
		Age(0, 1800);
		Age(1, 1800);
		Game.Frames(2);
		Assert.False(Shown("builderList0/completeTime"));
		Click("builderList0/btnClick");
		Assert.True(Shown("UIBuilderDlg/reward"));
		Assert.Equal("1", Game.TextOf("reward/textCost"));
		Click("builderList1/btnClick");
		Assert.Equal(1, Inven.GetItemCount(1000));
		Assert.Equal(1, Inven.GetItemCount(1001));
		Assert.True(Shown("builderList0/defaultObject"));
		Assert.False(Shown("builderpopup"));
		Assert.Equal("0/2", Game.TextOf("textWorker"));

		// A house takes 10 wood and 10 stone and 3 hours; then it holds 500 gold every 3 hours.
		Inven.AddItem(1000, 9);
		Inven.AddItem(1001, 9);
		Click("builderList0/btnClick");
		Click("slotlist2/btnClick");
		Assert.Equal(0, Inven.GetItemCount(1000) + Inven.GetItemCount(1001));
		Assert.Equal("03:00:00", Game.TextOf("builderList0/completeTime/textTime"));
		Age(0, 10800);
		Game.Frames(2);
		Assert.Equal(eBUILDER_STATE.complete, Info.builderData.GetItem(0).state);
		Assert.False(Shown("builderList0/housecomplete"));
		Age(0, 10800);
		Game.Frames(2);
		Assert.True(Shown("builderList0/housecomplete"));
		Click("builderList0/btnClick");
		Assert.Equal(580, Data.getGold);
		Assert.Equal("500", Game.TextOf("reward/textCost"));
		Assert.False(Shown("builderList0/housecomplete"));
		Game.Click("builderpopup/btnClose");

		// Remove asks first; OK empties the plot.
		Click("builderList0/btnClick");
		Click("housePopup/btnDelete");
		Assert.Equal(Str(37), MsgText);
		Click("btnOk");
		Assert.True(Shown("builderList0/defaultObject"));
		Assert.Equal(eBUILDER_TYPE.none, Saved<BuilderManagement>().GetItem(0).type);

		// A plot building when the player leaves is there on return and in the save.
		Click("builderList2/btnClick");
		Click("slotlist1/btnClick");
		Click("UIBuilderDlg/btnClose");
		Assert.Equal("MainScene", UnityHost.CurrentScene);
		Click("UIMainDlg/btnShop");
		Click("btnBuilder");
		Assert.True(Shown("builderList2/stone/startObj"));
		Assert.Equal("1/2", Game.TextOf("textWorker"));
		var saved = Saved<BuilderManagement>();
		Assert.Equal(eBUILDER_TYPE.stone, saved.GetItem(2).type);
		Assert.Equal(eBUILDER_TYPE.none, saved.GetItem(0).type);
		Assert.Empty(UnityHost.Exceptions);
	}

	[Fact]
	public void Builder_Refusals_WorkerCapGoldAndItems()
	{
		NewGame("UIMainDlg/btnShop", "btnBuilder");
		Data.SetGold(20);
		Click("builderList0/btnClick");
		Click("slotlist0/btnClick");
		Click("builderList1/btnClick");
		Click("slotlist1/btnClick");

		// A third job while two are building: string 38, even before the house's items are counted or the wood's gold.
		Click("builderList2/btnClick");
		foreach (string slot in new[] { "slotlist2", "slotlist0" })
		{
			Click(slot + "/btnClick");
			Assert.Equal(Str(38), MsgText);
			Click("btnCenterOk");
		}

		// One worker free but no gold: the gold tab, nothing built.
		Age(0, 1800);
		Game.Frames(2);
		Click("builderList0/btnClick");
		Click("builderList2/btnClick");
		Click("slotlist0/btnClick");
		Assert.True(Shown("UIInappDlg(Clone)/goldShopDlg"));
		Assert.False(Shown("UIInappDlg(Clone)/cashShopDlg"));
		Assert.Equal(eBUILDER_TYPE.none, Info.builderData.GetItem(2).type);
		Click("UIInappDlg(Clone)/btnClose");

		// A house short of wood: string 36, no item taken.
		Inven.AddItem(1000, 8);
		Inven.AddItem(1001, 10);
		Click("builderList2/btnClick");
		Click("slotlist2/btnClick");
		Assert.Equal(Str(36), MsgText);
		Assert.Equal(9, Inven.GetItemCount(1000));
		Assert.Equal(10, Inven.GetItemCount(1001));
		Assert.Equal(eBUILDER_TYPE.none, Info.builderData.GetItem(2).type);

		// A timer with no close button of its own.
		new GameObject("time").AddComponent<UIBuilderCompleteTime>().Open(Info.builderData.GetItem(2));
		Game.Frames(1);
		Assert.Empty(UnityHost.Exceptions);
	}

	[Fact]
	public void BuilderData_StatesRemainingTimeWorkersAndSaveData()
	{
		NewGame();
		var plots = new BuilderManagement();
		BuilderData wood = plots.GetItem(0), house = plots.GetItem(1), done = plots.GetItem(3);
		plots.GetItem(2);
		wood.type = eBUILDER_TYPE.wood;
		wood.startTime = DateTime.Now.Ticks;
		Age(wood, 600);
		house.type = eBUILDER_TYPE.house;
		house.startTime = DateTime.Now.Ticks;
		done.type = eBUILDER_TYPE.stone;
		done.state = eBUILDER_STATE.complete;
		Assert.InRange(wood.GetReaminTime(), 1199, 1200);
		Assert.InRange(house.GetReaminTime(), 10799, 10800);
		// Only typed plots still building count as workers.
		Assert.Equal(2, plots.GetWorkerCount());
		plots.Update();
		Assert.Equal(eBUILDER_STATE.start, wood.state);

		// Finished: a house restarts its clock for the first payout; wood stays complete.
		Age(wood, 1200);
		Age(house, 10800);
		plots.Update();
		plots.Update();
		Assert.Equal(eBUILDER_STATE.complete, wood.state);
		Assert.Equal(eBUILDER_STATE.complete, house.state);
		Assert.InRange(house.GetReaminTime(), 10799, 10800);
		Assert.Equal(0, plots.GetWorkerCount());
		Age(house, 10800);
		plots.Update();
		Assert.Equal(eBUILDER_STATE.reward, house.state);

		// The save keeps every plot's slot, type, state, level and start.
		plots.Save();
		var loaded = Saved<BuilderManagement>();
		for (int i = 0; i < 4; ++i)
		{
			BuilderData a = plots.GetItem(i), b = loaded.GetItem(i);
			Assert.Equal((a.type, a.state, (int)a.level, (long)a.startTime), (b.type, b.state, (int)b.level, (long)b.startTime));
		}
	}

	[Fact]
	public void Dice_WinPaysAndRaisesStage_LossSpendsLife_NoLifeStartsOver()
	{
		NewGame();
		Data.SetExp(10);
		Data.randomhp = 2;
		Click("btnRandom");
		Assert.Equal("RandomGameScene", UnityHost.CurrentScene);
		Assert.Equal(Str(21), Game.TextOf("UITalkDlg/attachParent/textText"));
		Assert.Equal(2, Logic.hp);

		// Stage 1: the player rolls higher, runs, strikes once, and is paid.
		long gold = Data.getGold, cash = Data.getCash;
		UnityEngine.Random.InitState(SeedWin);
		Click("btnClick_1");
		Assert.True(int.Parse(Game.TextOf("playerNumber/attachParent/textText")) > int.Parse(Game.TextOf("monsterNumber/attachParent/textText")));
		Assert.False(Shown("btnClick_1"));
		Game.Wait(4);
		Assert.InRange(Data.getGold - gold + (Data.getCash - cash) * 100, 10, 100);
		Assert.Equal("stage.2", Game.TextOf("textState"));
		Assert.True(Shown("btnClick_1"));
		var saved = Saved<GameDataManagement>();
		Assert.Equal(Data.getGold, saved.getGold);
		gold = Data.getGold;

		// The monster rolls higher: the player falls and a life is spent.
		UnityEngine.Random.InitState(SeedLoss);
		Click("btnClick_1");
		Game.Wait(4);
		Assert.Equal(1, Logic.hp);
		Assert.Equal(0.5f, Game.Get<Image>("hpBar").fillAmount);
		Assert.Equal("stage.2", Game.TextOf("textState"));
		Assert.Equal(gold, Data.getGold);

		// The last life: the failed dialog, and the run starts over at stage 1 with full lives.
		UnityEngine.Random.InitState(SeedLoss);
		Click("btnClick_1");
		Game.Wait(4);
		Assert.True(Shown("UIRandomPlayDlg/failed"));
		Assert.Equal(string.Format(Str(32), 50), Game.TextOf("failed/textDest"));
		Assert.Equal("stage.1", Game.TextOf("textState"));
		Assert.Equal(2, Logic.hp);
		Click("failed/btnReset");
		Assert.False(Shown("UIRandomPlayDlg/failed"));
		Assert.True(Shown("btnClick_1"));

		Click("UIRandomPlayDlg/btnPause");
		Assert.Equal("MainScene", UnityHost.CurrentScene);
		Assert.Empty(UnityHost.Exceptions);
	}

	[Fact]
	public void Dice_LivesCostAndLevelGate_TieRollsAgain()
	{
		NewGame("btnRandom");
		GameDataManagement data = Data;
		Click("btnHpOpen");
		Assert.Equal("1/1", Game.TextOf("textHplevel"));
		Assert.Equal("100", Game.TextOf("textHpNeedgold"));

		// At the player's level no more lives are sold (string 33).
		Click("btnHpUp");
		Assert.Equal(Str(33), MsgText);
		Assert.Equal(100, data.getGold);
		Click("btnCenterOk");

		// Level 2: short of the price opens the gold tab; with it, a life costs lives x 100.
		data.SetExp(10);
		data.SetGold(99);
		Click("btnHpUp");
		Assert.True(Shown("UIInappDlg(Clone)/goldShopDlg"));
		Click("UIInappDlg(Clone)/btnClose");
		data.SetGold(100);
		Click("btnHpUp");
		Assert.Equal(0, data.getGold);
		var saved = Saved<GameDataManagement>();
		Assert.Equal((0L, 2), (saved.getGold, saved.getRandomHp));
		Assert.Equal("2/2", Game.TextOf("textHplevel"));
		Assert.Equal("200", Game.TextOf("textHpNeedgold"));

		// A tie: both attack where they stand, nothing changes, and the roll comes back.
		Logic.stage_level = 2;
		Vector3 user = Logic.user.transform.position, monster = Logic.monster.transform.position;
		UnityEngine.Random.InitState(SeedTie);
		Click("btnClick_1");
		Assert.Equal(Game.TextOf("playerNumber/attachParent/textText"), Game.TextOf("monsterNumber/attachParent/textText"));
		Game.Wait(4);
		Assert.Equal((user, monster), (Logic.user.transform.position, Logic.monster.transform.position));
		Assert.Equal((1, "stage.2"), (Logic.hp, Game.TextOf("textState")));
		Assert.True(Shown("btnClick_1"));
		Assert.Empty(UnityHost.Exceptions);
	}

	const int SeedWin = 1, SeedLoss = 3, SeedTie = 0;	// stage 1 always a win; then monster 5 over player 2, and 5 against 5
}
