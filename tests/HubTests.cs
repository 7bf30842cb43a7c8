// The intro, main hub, header and wallet, stat points, battle lobby and character select, played through the
// example's scenes, plus the rules they rest on.
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;
using static Kit;

/// <summary>
/// Plays the first scenes through the Kit helpers: the intro and its services, the main hub's
/// panels and Escape handling, the header and wallet texts, spending stat points, the battle lobby,
/// and the level gate for character select, along with the experience rules beneath them. Data and
/// Inven are the shared save state; tests change them directly and then check what the screens
/// show. UnityHost records the current scene, quit requests and exceptions, and most tests end by
/// requiring that no exception was thrown.
/// </summary>
public class HubTests
{
	/// <summary>
	/// Like Kit.ToMain, but also checks that the main scene is the one now open.
	/// </summary>
	static void ToMain()
	{
		Kit.ToMain();
		Assert.Equal("MainScene", UnityHost.CurrentScene);
	}

	/// <summary>
	/// Loading the scene again and waiting two frames lets its dialogs read the current save.
	/// </summary>
	static void Reload(string scene)
	{
		UnityHost.LoadScene(scene);
		Game.Frames(2);
	}

	// The top-up dialog's open tab: its toggle on and its panel shown.
	static string Tab()
	{
		// Gives "gold" only when the gold toggle is on, the gold panel is shown and the cash panel
		// is hidden, "cash" for the mirror case, and "?" otherwise. The dialog is closed each time
		// so the next button opens it afresh.
		UIInappDlg d = UIInappDlg.Instance;
		Assert.True(d.gameObject.activeInHierarchy);
		string tab = d.toggleGold.isOn && d.goldShopDlg.gameObject.activeSelf && !d.cashShopDlg.gameObject.activeSelf ? "gold"
			: d.toggleCash.isOn && d.cashShopDlg.gameObject.activeSelf && !d.goldShopDlg.gameObject.activeSelf ? "cash" : "?";
		d.Close();
		return tab;
	}

	[Fact]
	public void Intro_LoadsStartsServicesAndOpensMain()
	{
		Setup();
		// Login opened the loading image, and the answer (given at once here) closed it at the frame's end.
		Assert.True(Shown("Canvas/LoadingImg(Clone)"));
		Game.Frames(2);
		Assert.Null(Game.Find("Canvas/LoadingImg(Clone)"));
		Assert.True(Social.localUser.authenticated);
		Assert.True(UnityEngine.Advertisements.Advertisement.isInitialized);

		// A new save holds 100 gold, 5 cash, and items 1, 100 and 200 in the three equip slots.
		Assert.Equal(100, Data.getGold);
		Assert.Equal(5, Data.getCash);
		InvenManagement inven = Inven;
		Assert.Equal(new[] { 1, 100, 200 }, Enumerable.Range(0, 3).Select(i => (int)inven.GetEquip_invenData(i).itemIdx));

		// The language button shows string 10000 in a message box, and its OK button closes it.
		Assert.True(Game.Click("btnLanguage"));
		Game.Frames(1);
		Assert.Equal(Str(10000), MsgText);
		Assert.False(string.IsNullOrEmpty(MsgText));
		Assert.True(Game.Click("btnCenterOk"));
		Game.Frames(1);
		Assert.Null(Game.Find("MsgBox(Clone)"));

		Assert.True(Game.Click("btnStart"));
		Game.Frames(2);
		Assert.Equal("MainScene", UnityHost.CurrentScene);
		Assert.Empty(UnityHost.Exceptions);
	}

	[Fact]
	public void MainHub_SwitchesPanelsOpensTopUpAndAnswersEscape()
	{
		ToMain();
		string[] panels = { "battlelDlg", "makeDlg", "invenDlg", "shopDlg" };
		// Each button shows only its own panel: btnShop shows invenDlg and btnWork shows shopDlg.
		// The combine panel stays hidden throughout.
		foreach (var (button, shown) in new[] { ("btnMake", "makeDlg"), ("btnShop", "invenDlg"), ("btnWork", "shopDlg"), ("btnStart", "battlelDlg") })
		{
			Assert.True(Game.Click("UIMainDlg/" + button));
			Game.Frames(1);
			Assert.All(panels, p => Assert.Equal(p == shown, Shown("UIMainDlg/" + p)));
			Assert.False(Shown("UIMainDlg/combinDlg"));
		}

		Assert.True(Game.Click("UIMainDlg/btnGold"));
		Assert.Equal("gold", Tab());
		Assert.True(Game.Click("UIMainDlg/btnCash"));
		Assert.Equal("cash", Tab());

		Assert.True(Game.Click("btnOption"));
		Game.Frames(1);
		Assert.True(Shown("UIMainDlg/optionDlg"));
		// With the option panel open, Escape closes it and does not ask to leave.
		Game.Key(KeyCode.Escape);
		Assert.False(Shown("UIMainDlg/optionDlg"));
		Assert.Null(Game.Find("MsgBox(Clone)"));

		// The next Escape asks to leave, and a further Escape closes the question without
		// quitting.
		Game.Key(KeyCode.Escape);
		Assert.Equal(Str((int)eSTRING_TABLE.LEAVE_ASK), MsgText);
		Game.Key(KeyCode.Escape);
		Game.Frames(1);
		Assert.Null(Game.Find("MsgBox(Clone)"));
		Assert.False(UnityHost.QuitRequested);
		Assert.Empty(UnityHost.Exceptions);
	}

	[Fact]
	public void HeaderAndWallet_FollowTheSave()
	{
		ToMain();
		Assert.Equal("100", Game.TextOf("UICommonDlg/textGold"));
		Assert.Equal("Lv.1", Game.TextOf("UICommonDlg/textLevel"));
		// The alarm is shown because a new save has one unspent point.
		Assert.True(Shown("UICommonDlg/levle_alarm"));

		// 100 + 1,234,467 = 1,234,567, shown with thousands separators; cash is 5 + 10 = 15.
		Data.AddGold(1234467);
		Data.AddCash(10);
		Data.SetExp(35);		// level 3, 5 of 30
		Inven.AddItem(eRESOURCE_ITEM.RESOURCE_ITEM_WOOD, 4);
		Inven.AddItem(eRESOURCE_ITEM.RESOURCE_ITEM_STONE, 2);
		Data.stat_attack += 3;	// every point spent
		Game.Frames(1);
		Assert.Equal("1,234,567", Game.TextOf("UICommonDlg/textGold"));
		Assert.Equal("15", Game.TextOf("UICommonDlg/textCash"));
		Assert.Equal("Lv.3", Game.TextOf("UICommonDlg/textLevel"));
		// The level bar is filled 5 of 30.
		Assert.Equal(5f / 30f, Game.Get<Image>("UICommonDlg/imageLevel").fillAmount, 3);
		Assert.Equal("4", Game.TextOf("UICommonDlg/textWood"));
		Assert.Equal("2", Game.TextOf("UICommonDlg/textStone"));
		Assert.False(Shown("UICommonDlg/levle_alarm"));

		Assert.True(Game.Click("UICommonDlg/btnLevel"));
		Game.Frames(1);
		Assert.True(Shown("UIStatPopupDlg(Clone)"));
		Assert.True(Game.Click("UIStatPopupDlg(Clone)/btnClose"));
		Assert.True(Game.Click("UICommonDlg/btnGold"));
		Assert.Equal("gold", Tab());
		Assert.True(Game.Click("UICommonDlg/btnCash"));
		Assert.Equal("cash", Tab());

		// The wallet, in the builder scene.
		Assert.True(Game.Click("btnEnter"));
		Game.Frames(2);
		Assert.Equal("BuilderScene", UnityHost.CurrentScene);
		Assert.Equal("1,234,567", Game.TextOf("UIHaveGoldDlg/textGold"));
		Assert.Equal("15", Game.TextOf("UIHaveGoldDlg/textCash"));
		// The wallet shows the new cash one frame later.
		Data.AddCash(1);
		Game.Frames(1);
		Assert.Equal("16", Game.TextOf("UIHaveGoldDlg/textCash"));
		Assert.True(Game.Click("UIHaveGoldDlg/btnGold"));
		Assert.Equal("gold", Tab());
		Assert.True(Game.Click("UIHaveGoldDlg/btnCash"));
		Assert.Equal("cash", Tab());
		Assert.Empty(UnityHost.Exceptions);
	}

	[Fact]
	public void StatPoints_PopupAndMakePanelSpendOneAndSave()
	{
		ToMain();
		// 60 exp is 10 + 20 + 30 in full, so level 4 with four points.
		Data.SetExp(60);		// level 4: four points
		Assert.True(Game.Click("btnLevel"));
		Game.Frames(1);
		Assert.Equal("4", Game.TextOf("UIStatPopupDlg(Clone)/textStat_have"));
		Assert.True(Game.Click("UIStatPopupDlg(Clone)/btnStat_attack"));
		Assert.Equal("2", Game.TextOf("UIStatPopupDlg(Clone)/textStat_attack"));
		// With points left, the raise buttons stay shown.
		Assert.True(Shown("UIStatPopupDlg(Clone)/btnStat_hp"));
		Assert.True(Game.Click("UIStatPopupDlg(Clone)/btnClose"));

		Assert.True(Game.Click("UIMainDlg/btnMake"));
		Game.Frames(1);
		Assert.Equal("3", Game.TextOf("makeDlg/textStat_have"));
		Assert.True(Game.Click("makeDlg/btnStat_Defence"));
		Assert.True(Game.Click("makeDlg/btnStat_attack"));
		Assert.True(Game.Click("makeDlg/btnStat_hp"));
		// Attack took one point in the popup and one here, 1 + 1 + 1 = 3; defence and hp took one
		// each.
		Assert.Equal(("3", "2", "2"), (Game.TextOf("makeDlg/textStat_attack"), Game.TextOf("makeDlg/textStat_defence"), Game.TextOf("makeDlg/textStat_hp")));
		Assert.Equal("0", Game.TextOf("makeDlg/textStat_have"));
		// With no points left, every raise button is hidden.
		Assert.False(Shown("makeDlg/btnStat_attack") || Shown("makeDlg/btnStat_Defence") || Shown("makeDlg/btnStat_hp"));

		// The raises are in the save.
		var saved = Saved<GameDataManagement>();
		Assert.Equal((3L, 2L, 2L), ((long)saved.stat_attack, (long)saved.stat_defence, (long)saved.stat_hp));
		Assert.Empty(UnityHost.Exceptions);
	}

	[Fact]
	public void BattleLobby_ShowsTheNextMonsterAndItsButtonsWork()
	{
		ToMain();
		// A fresh save has no score or rank yet, and the last field shows the highest stage.
		Assert.Equal(new[] { "0", "0", "?", "max." + StageTable.max_stage },
			new[] { "textScore", "textBestScore", "textRank", "textMaxStageIdx" }.Select(t => Game.TextOf("battlelDlg/" + t)));
		// Stage 1's monster: its gear plus the stage's base values, and its one book.
		Assert.Equal(new[] { "6", "2", "20" }, new[] { "textAttack", "textDefence", "textHp" }.Select(t => Game.TextOf("monsterShowStat/statParent/" + t)));
		// Only the first of the three book slots is filled.
		Assert.Equal(new[] { true, false, false }, Enumerable.Range(0, 3).Select(i => Shown("monsterShowStat/books" + i + "/chiled")));

		// Between them, the five buttons open the leaderboard and achievements, the review and
		// Facebook pages, and the option panel with the version.
		foreach (string b in new[] { "btnRank", "btnAchievement", "btnMisstion", "btnFacebook", "btnOption" })
			Assert.True(Game.Click("battlelDlg/" + b));
		Game.Frames(1);
		Assert.Equal(new[] { "leaderboard", "achievements" }, Social.OpenedUI);
		Assert.Equal(new[] { Define.reviewUrl, Define.facebookurl }, Application.OpenedURLs);
		Assert.Equal("version(" + Application.version + ")", Game.TextOf("optionDlg/textVersion"));

		// A reported score: the board answers with the rank and best; at the last stage start is off.
		CloudMgr.Instance.SetScore(7);
		Data.SetScore(StageTable.max_stage);
		Reload("MainScene");
		Assert.Equal(new[] { "1", "7" }, new[] { "textRank", "textBestScore" }.Select(t => Game.TextOf("battlelDlg/" + t)));
		// Click reports false because start is disabled at the last stage.
		Assert.False(Game.Click("battlelDlg/btnStart"));

		// Below the last stage, start opens the game scene and logs one gamePlay event carrying
		// the score.
		Data.SetScore(3);
		Reload("MainScene");
		Assert.True(Game.Click("battlelDlg/btnStart"));
		Game.Frames(1);
		Assert.Equal("GameScene", UnityHost.CurrentScene);
		var ev = Assert.Single(Analytics.Events);
		Assert.Equal("gamePlay", ev.Key);
		Assert.Equal(3L, ev.Value["score"]);

		// The random button leads to its own scene.
		Reload("MainScene");
		Assert.True(Game.Click("battlelDlg/btnRandom"));
		Game.Frames(1);
		Assert.Equal("RandomGameScene", UnityHost.CurrentScene);
		Assert.Empty(UnityHost.Exceptions);
	}

	[Fact]
	public void CharacterSelect_NeedsLevel3()
	{
		ToMain();
		// 29 exp is 10 for level 1 and 19 of 20, one short of level 3, so a message refuses entry.
		Data.SetExp(29);		// level 2
		Assert.True(Game.Click("UIRandDlg/btnEnter"));
		Game.Frames(1);
		Assert.Equal("level need 3", MsgText);
		Assert.Equal("MainScene", UnityHost.CurrentScene);

		// 30 exp reaches level 3 and entry is allowed.
		Data.SetExp(30);
		Assert.True(Game.Click("UIRandDlg/btnEnter"));
		Game.Frames(1);
		Assert.Equal("BuilderScene", UnityHost.CurrentScene);
		Assert.Empty(UnityHost.Exceptions);
	}

	[Fact]
	public void ExperienceGivesLevelsAndStatPoints()
	{
		GameDataManagement d = new GameDataManagement();
		d.Init();
		// Each level needs 10 times its number in exp, and the points available are the level less
		// the points spent, so a new save has one.
		Assert.Equal((1, 0L, 10L, 1L), (d.getLevel, d.getCurExp, d.getMaxExp, d.GetHaveStat()));
		d.SetExp(9);
		Assert.Equal((1, 9L, 10L), (d.getLevel, d.getCurExp, d.getMaxExp));
		d.SetExp(25);			// 10 for level 1, then 15 of level 2's 20
		Assert.Equal((2, 15L, 20L, 2L), (d.getLevel, d.getCurExp, d.getMaxExp, d.GetHaveStat()));
		d.SetExp(65);			// 10 + 20 + 30, then 5 of 40
		Assert.Equal((4, 5L, 40L, 4L), (d.getLevel, d.getCurExp, d.getMaxExp, d.GetHaveStat()));
		// Four raises use up level 4's four points.
		d.stat_hp += 4;
		Assert.Equal(0L, d.GetHaveStat());
	}

	[Fact]
	public void QuitQuestion_CancelStaysOkQuits()
	{
		ToMain();
		Game.Key(KeyCode.Escape);
		// Cancel closes the question and the game keeps running.
		Assert.True(Game.Click("MsgBox(Clone)/btnCancel"));
		Game.Frames(1);
		Assert.Null(Game.Find("MsgBox(Clone)"));
		Assert.False(UnityHost.QuitRequested);

		// The dismissed question opens again, and its OK quits.
		Game.Key(KeyCode.Escape);
		Assert.True(Game.Click("MsgBox(Clone)/btnOk"));
		Assert.True(UnityHost.QuitRequested);
		Assert.Empty(UnityHost.Exceptions);
	}
}
