// The battle: a loss and a win from the lobby to the result and home, and the rules the turns rest on.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Kit;

public class BattleTests
{
	static void StartBattle()
	{
		Assert.True(Game.Click("battlelDlg/btnStart"));
		Game.Frames(2);
		Assert.Equal("GameScene", UnityHost.CurrentScene);
	}

	/// <summary>
	/// Picks the first book whenever the quick slots are up, until the battle reaches its result state;
	/// returns the damage numbers seen over the huds.
	/// </summary>
	static HashSet<UIDamagePanel> Fight()
	{
		var panels = new HashSet<UIDamagePanel>();
		for (int f = 0; f < 3000 && eGAME_STATE.result != GameLogicMgr.Instance.getGameState; ++f)
		{
			Game.Click("quickDlg/equipList0/chiled/btnEvent");
			Game.Frames(1);
			panels.UnionWith(UIPanelMgr.Instance.GetComponentsInChildren<UIDamagePanel>());
		}
		Assert.Equal(eGAME_STATE.result, GameLogicMgr.Instance.getGameState);
		// The result opens 1.5 s after the last turn.
		UIResultDlg result = UIPlayDlg.Instance.resultDlg;
		Game.Wait(1.4f);
		Assert.False(result.gameObject.activeSelf);
		Game.Wait(0.2f);
		Assert.True(result.gameObject.activeSelf);
		return panels;
	}

	[Fact]
	public void BattleFromLobbyToResult()
	{
		Setup();
		UnityEngine.Random.InitState(7);
		ToLobby();

		// Loss: the last stage's monster with the starting gear; no reward, nothing raised.
		Data.SetScore(9);
		long gold = Data.getGold, cash = Data.getCash;
		StartBattle();
		UIPlayDlg play = UIPlayDlg.Instance;
		var openings = Enumerable.Range(1000, 11).Select(Str).ToList();
		Assert.Contains(Game.TextOf("UITalkDlg/attachParent/textText"), openings);
		Assert.False(play.readyDlg.gameObject.activeSelf);
		Assert.Equal(200, (int)play.quickDlg.equipList[0].invenData.itemIdx);
		Assert.False(play.quickDlg.equipList[1].chiled.activeSelf);
		Fight();
		Assert.Equal(0, GameLogicMgr.Instance.user.getHp);
		Assert.True(play.resultDlg.failedImg.activeSelf);
		Assert.False(play.resultDlg.successImg.activeSelf || play.resultDlg.reward_parent.activeSelf || play.resultDlg.levelup.activeSelf);
		Assert.Equal((9L, gold, cash), (Data.getScore, Data.getGold, Data.getCash));
		// Pause opens from its button over the result; its home leaves.
		Assert.True(Game.Click("btnPause"));
		Assert.True(Game.Click("pauseDlg/btnHome"));
		Game.Frames(2);
		Assert.Equal("MainScene", UnityHost.CurrentScene);

		// Win: stage 5 (a cash reward) with armour and sword that outlast the monster; the win's
		// experience (the score before it) takes the level from 1 to 2.
		Data.SetScore(4);
		Data.SetExp(6);
		Inven.SetItem(new InvenData(0, 3, 1, 1));
		Inven.SetItem(new InvenData(1, 102, 1, 1));
		StartBattle();
		play = UIPlayDlg.Instance;
		// Escape toggles the pause; its restart closes it.
		Game.Key(KeyCode.Escape);
		Assert.True(play.pauseDlg.isOpen);
		Game.Key(KeyCode.Escape);
		Assert.False(play.pauseDlg.isOpen);
		Assert.True(Game.Click("btnPause"));
		Assert.True(play.pauseDlg.isOpen);
		Assert.True(Game.Click("btnReStart"));
		Assert.False(play.pauseDlg.isOpen);

		HashSet<UIDamagePanel> panels = Fight();
		MonsterEntity monster = GameLogicMgr.Instance.monster;
		// The user's two blows and the monster's strike between them (a number or a miss).
		Assert.InRange(panels.Count, 3, 10);
		Assert.Contains(panels, p => Color.red == p.textShow.color);
		Assert.Equal("0/" + monster.getMaxHp, Game.TextOf("enemyEntity/texthp"));
		Assert.Equal(0f, play.enemyEntity.hp.fillAmount);
		// The monster announced its book.
		Assert.StartsWith(monster.selectBook.getItemRecord.getName, Game.TextOf("monsterTalk/attachParent/textText"));
		Assert.True(play.resultDlg.successImg.activeSelf && play.resultDlg.levelup.activeSelf);
		Assert.Equal("2", Game.TextOf("reward_parent/textReward"));
		Assert.Equal((5L, gold, cash + 2, 10L, 2), (Data.getScore, Data.getGold, Data.getCash, Data.getExp, Data.getLevel));
		Assert.Equal(5, Data.getBestScore);	// reported to the board and read back
		var saved = Saved<GameDataManagement>();
		Assert.Equal((5L, cash + 2, 10L, 5L), (saved.getScore, saved.getCash, saved.getExp, saved.getBestScore));
		// The models wear the gear: the player its Steel Sword, the monster its stage's weapon.
		string Worn(Entity e) { Transform r = e.GetComponent<EQ_Manager_Chibi>().weaponRoot;
			return string.Join(",", Enumerable.Range(0, r.childCount).Select(r.GetChild).Where(t => t.gameObject.activeSelf).Select(t => t.name)); }
		Assert.Equal(("102", "100"), (Worn(GameLogicMgr.Instance.user), Worn(monster)));
		// The blows' effects came from the pool and went back to it after their second.
		var effects = Game.All().Select(g => g.GetComponent<ObjectBase>()).Where(o => null != o).ToList();
		Assert.NotEmpty(effects);
		Assert.All(effects, o => Assert.False(o.isLife || o.gameObject.activeSelf));
		// Stage 6 pays gold: the result opened again pays it.
		play.resultDlg.Open();
		Assert.Equal(("120", gold + 120), (Game.TextOf("reward_parent/textReward"), Data.getGold));

		Assert.True(Game.Click("resultDlg/btnHome"));
		Game.Frames(2);
		Assert.Equal("MainScene", UnityHost.CurrentScene);
		Assert.Equal("6", Game.TextOf("battlelDlg/textScore"));
		Assert.Empty(UnityHost.Exceptions);
	}

	[Fact]
	public void TurnRules()
	{
		Setup();
		UnityEngine.Random.InitState(11);
		ToLobby();
		StartBattle();
		MonsterEntity monster = GameLogicMgr.Instance.monster;
		long max = monster.getMaxHp;

		// Hp stays within 0..max.
		monster.SetHp(max + 50);
		Assert.Equal(max, monster.getHp);
		monster.SetHp(-3);
		Assert.Equal(0, monster.getHp);

		// Damage is attack less defence; when defence soaks it all, 1 or 0.
		monster.SetDefence(10);
		monster.SetHp(max);
		monster.SetBeHit(14);
		Assert.Equal(max - 4, monster.getHp);
		var soaked = new HashSet<long>();
		for (int i = 0; i < 40; ++i)
		{
			monster.SetHp(max);
			monster.SetBeHit(i % 2 == 0 ? 10 : 3);
			soaked.Add(max - monster.getHp);
		}
		Assert.Equal(new HashSet<long> { 0, 1 }, soaked);

		// Attack maximum: a quarter of attack x grade for attack_add/attack_hp_up, a half for the other two, else 1; at least 1.
		monster.SetAttack(20);
		monster.selectBook = new InvenData(2, 200, 1, 3);
		Assert.Equal(new[] { 35, 35, 50, 50, 21 }, new[] { eABILITY_TYPE.attack_add, eABILITY_TYPE.attack_hp_up,
			eABILITY_TYPE.attack_add_failed, eABILITY_TYPE.attack_add_hp_down, eABILITY_TYPE.none }.Select(monster.GetAttackMax));
		monster.SetAttack(1);
		monster.selectBook = new InvenData(2, 200, 1, 1);
		Assert.Equal(2, monster.GetAttackMax(eABILITY_TYPE.attack_add));
		Assert.Equal(2, monster.GetAttackMax(eABILITY_TYPE.attack_add_failed));

		// A blow of the hp_down book costs the attacker the book's grade (3) in hp; one of the hp_up book, when
		// its 60% roll lands (seed 1), heals the attacker by the blow's roll.
		UserEntity user = GameLogicMgr.Instance.user;
		var hit = new Fsm_hit(user);
		long Strike(int book)
		{
			user.selectBook = new InvenData(2, book, 1, 3);
			user.SetHp(5);
			hit.Enter(null);
			for (int i = 0; i < 90; ++i)
				hit.Update();
			return user.getHp;
		}
		Assert.Equal(2, Strike(203));
		UnityEngine.Random.InitState(1);
		Assert.InRange(UnityEngine.Random.Range(0, 100), 0, 59);
		long heal = UnityEngine.Random.Range((int)user.getAttack, user.GetAttackMax(eABILITY_TYPE.attack_hp_up));
		UnityEngine.Random.InitState(1);
		Assert.Equal(5 + heal, Strike(202));
	}

	[Fact]
	public void WeightedBookChoice()
	{
		Setup();
		UnityEngine.Random.InitState(3);
		Assert.Equal(2, MathUtil.GetRandomRate(new List<int> { 0, 0 }));
		int[] count = new int[4];
		for (int i = 0; i < 4000; ++i)
			++count[MathUtil.GetRandomRate(new List<int> { 1, 0, 3 })];
		Assert.Equal(0, count[1] + count[3]);
		Assert.InRange(count[2], 2800, 3200);

		// The monster's pick: grade plus 5 when its type's hp check holds; no weight at all falls back to the first book.
		ToLobby();
		StartBattle();
		MonsterEntity monster = GameLogicMgr.Instance.monster;
		monster.books = new List<InvenData> { new InvenData(2, 202, 1, 0), new InvenData(3, 201, 1, 0) };
		monster.SetHp(0);
		monster.SetSelectBook();
		Assert.Same(monster.books[0], monster.selectBook);
		monster.SetHp(monster.getMaxHp);	// attack_add_failed's check (max/80 < hp) holds, attack_hp_up's does not
		for (int i = 0; i < 10; ++i)
		{
			monster.SetSelectBook();
			Assert.Same(monster.books[1], monster.selectBook);
		}
		Text talk = UIPlayDlg.Instance.monsterTalk.textText;
		Assert.StartsWith(monster.books[1].getItemRecord.getName, talk.text);
		Assert.Equal(Color.green, talk.color);

		// attack_add's check holds between max/80 and max/40, so it weighs as much as attack_add_failed there.
		XcSingleton<TableMgr>.Instance.stageTable.GetRecord(1).hp = 400;
		monster.Init();
		monster.books = new List<InvenData> { new InvenData(2, 200, 1, 0), new InvenData(3, 201, 1, 0) };
		monster.SetHp(monster.getMaxHp / 40 - 1);
		var picked = new HashSet<InvenData>();
		for (int i = 0; i < 20; ++i)
		{
			monster.SetSelectBook();
			picked.Add(monster.selectBook);
		}
		Assert.Equal(2, picked.Count);
	}

	sealed class Recorder : BaseFsm<int>
	{
		readonly List<string> m_log;
		public Recorder(int type, List<string> log) : base(type) { m_log = log; }
		public override void Enter(MsgBase msg) { m_log.Add(getFsmType + "enter"); base.Enter(msg); }
		public override void Update() { m_log.Add(getFsmType + "update"); }
		public override void End() { m_log.Add(getFsmType + "end"); }
		public override void SetMsg(MsgBase msg) { m_log.Add(getFsmType + "msg"); }
	}

	[Fact]
	public void FsmChangeIsQueuedAndMoverReachesTarget()
	{
		var log = new List<string>();
		var fsm = new FsmMgr<int>();
		Assert.True(fsm.AddFsm(1, new Recorder(1, log)));
		Assert.True(fsm.AddFsm(2, new Recorder(2, log)));
		Assert.False(fsm.AddFsm(2, new Recorder(3, log)));
		fsm.SetState(1);
		fsm.SetState(2);	// the last change before Update wins
		fsm.SetState(9);	// unknown: ignored
		Assert.Empty(log);
		fsm.Update();
		Assert.Equal(new[] { "2enter", "2update" }, log);
		log.Clear();
		fsm.SetState(1, Msg_Animation_stop_result.instance);
		fsm.SetMsg(Msg_Animation_stop_result.instance);	// heard by the current state only
		fsm.Update();
		Assert.Equal(new[] { "2msg", "2end", "1enter", "1msg", "1update" }, log);

		// The mover steps speed x deltaTime toward the target and snaps onto it without overshooting.
		Setup();
		Game.Frames(1);	// deltaTime 1/30
		var mover = new TargetMover();
		mover.SetPos(Vector3.zero);
		mover.SetTarget(new Vector3(1.05f, 0f, 0f));
		mover.SetOrgMoveSpeed(3f);
		mover.Update();
		Assert.Equal(Vector3.zero, mover.getPos);	// stopped until started
		mover.Start();
		for (int i = 0; i < 10; ++i)
			mover.Update();
		Assert.False(mover.isStop);
		Assert.InRange(mover.getPos.x, 0.99f, 1.01f);
		mover.Update();
		Assert.True(mover.isStop);
		Assert.Equal(new Vector3(1.05f, 0f, 0f), mover.getPos);
	}
}
