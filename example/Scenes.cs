// The host's scenes and prefabs, built in code as the engine's scene files would hold them.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public static void Register()
	{
		UnityHost.RegisterScene("IntroScene", () => Builder.Build<UIIntroDlg>(Canvas()));
		UnityHost.RegisterScene("MainScene", MainScene);
		UnityHost.RegisterScene("GameScene", GameScene);
		UnityHost.RegisterScene("BuilderScene", BuilderScene);
		UnityHost.RegisterScene("RandomGameScene", RandomGameScene);

		Prefab<UIMsgBox>("UI/MsgBox", "MsgBox");
		Prefab<UILoadingImgDlg>("UI/LoadingImg", "LoadingImg");
		Prefab<UIStatPopupDlg>("UI/UIStatPopupDlg");
		Prefab<UIGoldShopDlg>("UI/UIGoldShopDlg");
		Prefab<UICashShopDlg>("UI/UICashShopDlg");
		Prefab<UIInvenSlotGroup>("UI/UIInvenSlotGroup");
		Prefab<UIItemShopSlot>("UI/UIItemShopSlot");
		Prefab<UIDamagePanel>("UI/UIDamagePanel");
		// The books' attack effects (attack_effect Hit_01..Hit_04), pooled by ObjectManager.
		for (int i = 1; i <= 4; ++i)
			Prefab<ObjectBase>("effect/Hit_0" + i, "Hit_0" + i);
		UnityHost.RegisterPrefab("UI/UIInappDlg", () =>
		{
			UIInappDlg dlg = Builder.Build<UIInappDlg>(null);
			// The tab labels show the shops' titles.
			Builder.Build<UIShowText>(dlg.toggleCash.transform, "label").tableIdx = 28;
			Builder.Build<UIShowText>(dlg.toggleGold.transform, "label").tableIdx = 29;
			// The three tabs sit in one toggle group.
			ToggleGroup tabs = dlg.gameObject.AddComponent<ToggleGroup>();
			foreach (Toggle toggle in new[] { dlg.toggleCash, dlg.toggleGold, dlg.toggleTime })
				toggle.group = tabs;
			return dlg.gameObject;
		});
	}

	static void Prefab<T>(string path, string name = null) where T : Component
	{
		UnityHost.RegisterPrefab(path, () => Builder.Build<T>(null, name).gameObject);
	}

	/// <summary>
	/// Every scene has the main camera and the canvas tagged AttachUI that holds the dialogs.
	/// </summary>
	static Transform Canvas()
	{
		Builder.Build<Camera>(null, "Main Camera").tag = "MainCamera";
		GameObject canvas = new GameObject("Canvas");
		canvas.tag = "AttachUI";
		return canvas.transform;
	}

	static void MainScene()
	{
		Transform ui = Canvas();
		Builder.Build<UICommonDlg>(ui);
		UIMainDlg main = Builder.Build<UIMainDlg>(ui);
		Builder.Build<UITabMenuDlg>(main.optionDlg.transform, "tabMenu");
		Builder.Build<UIRandDlg>(ui);
	}

	/// <summary>
	/// The two sides stand 8 apart; the battle screen's characters are the entities' own. Each model's part
	/// roots hold a blank part for each equip item of the ItemTable (weapons 100-102, armours 1-3).
	/// </summary>
	static void Place(Entity user, Entity monster)
	{
		user.transform.localPosition = new Vector3(-4, 0, 0);
		monster.transform.localPosition = new Vector3(4, 0, 0);
		foreach (EQ_Manager_Chibi eq in new[] { user.GetComponent<EQ_Manager_Chibi>(), monster.GetComponent<EQ_Manager_Chibi>() })
			for (int i = 0; i < 3; ++i)
			{
				new GameObject((100 + i).ToString()).transform.SetParent(eq.weaponRoot, false);
				new GameObject((1 + i).ToString()).transform.SetParent(eq.armorRoot, false);
			}
	}

	static void GameScene()
	{
		Transform ui = Canvas();
		GameLogicMgr logic = Builder.Build<GameLogicMgr>(null);
		Place(logic.user, logic.monster);
		UIPlayDlg play = Builder.Build<UIPlayDlg>(ui);
		play.player = logic.user.GetComponent<EQ_Manager_Chibi>();
		play.enemy = logic.monster.GetComponent<EQ_Manager_Chibi>();
		Builder.Build<UITalkDlg>(ui);
		Builder.Build<UIPanelMgr>(ui).damage = Resources.Load("UI/UIDamagePanel") as GameObject;
	}

	static void BuilderScene()
	{
		Transform ui = Canvas();
		// The plots' field is dragged about.
		Builder.Build<UIBuilderDlg>(ui).gameObject.AddComponent<uTools.uDragObject>();
		Builder.Build<UIHaveGoldDlg>(ui);
	}

	static void RandomGameScene()
	{
		Transform ui = Canvas();
		RandomGameLogicMgr logic = Builder.Build<RandomGameLogicMgr>(null);
		Place(logic.user, logic.monster);
		UIRandomPlayDlg dlg = Builder.Build<UIRandomPlayDlg>(ui);
		// The scene wires this button to the public OnClick_hpOpen (a persistent listener).
		Builder.Build<Button>(dlg.transform, "btnHpOpen").onClick.AddListener(dlg.OnClick_hpOpen);
		Builder.Build<UITalkDlg>(ui);
		Builder.Build<UIHaveGoldDlg>(ui);
	}
}
