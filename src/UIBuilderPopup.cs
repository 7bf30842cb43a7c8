/*
 * Popup for choosing what to build on a selected UIBuilderObject. Open fills the first three slots
 * with wood, stone and house, and binds each slot to its own click handler. Each handler does
 * three things in order: it refuses if two workers are already busy, it checks and spends the
 * cost, and it writes the new type, the start state and a start time into the selected object's
 * data. Then it saves, resets the object and closes. Wood and stone each cost 10 gold. A house
 * costs 10 wood and 10 stone items.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class UIBuilderPopup : MonoBehaviour {

	public Button btnClose;

	public Button btnBuilder_tree;
	public Button btnBuilder_stone;
	public Button btnBuilder_house;

	public Text textBuilder_tree;
	public Text textBuilder_stone;
	public Text textBuilder_house;
	public Text textBuilder_house_tree;
	public Text textBuilder_house_stone;
	
	public GameObject madeParent;

	public UIBuilderPopupSlot[] slotlist;

	public UIBuilderObject select;

	// Use this for initialization
	void Awake () {

		if(null != btnClose)
		{
			btnClose.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
			btnClose.onClick.AddListener(Close);
		}
	}

	public void Open(UIBuilderObject _select, Vector3 _pos)
	{
		gameObject.SetActive(true);

		select = _select;

		// The build menu is shown only when the selected object has no type yet. An occupied
		// object gets the popup without it.
		madeParent.SetActive (false);

		// slotlist needs at least three entries in this fixed order, because the indices are
		// hard-coded.
		slotlist[0].Open(eBUILDER_TYPE.wood, OnClick_tree);
		slotlist[1].Open(eBUILDER_TYPE.stone, OnClick_stone);
		slotlist[2].Open(eBUILDER_TYPE.house, OnClick_house);

		if (eBUILDER_TYPE.none == _select.builderData.type) {
			madeParent.SetActive(true);
		}
	}

	void OnClick_tree()
	{
		// The worker check runs first, so a refused build spends nothing.
		if(XcSingleton<GameInfoMgr>.Instance.builderData.GetWorkerCount() >= 2)
		{
			XcSingleton<UIMsgBoxMgr>.Instance.OpenMsgBox(XcSingleton<TableMgr>.Instance.stringTable.GetText(38));

			return;
		}

		// With 9 gold this opens the gold dialog. With exactly 10 gold the build goes ahead and
		// leaves 0.
		if(XcSingleton<GameInfoMgr>.Instance.gameData.getGold < 10)
		{
			UIInappDlg.OpenDlg(UIInappDlg.eSTATE.GOLD);
			return;
		}
		select.builderData.type = eBUILDER_TYPE.wood;
		select.builderData.state = eBUILDER_STATE.start;
		// The start time is stored as local DateTime ticks.
		select.builderData.startTime = DateTime.Now.Ticks;
		XcSingleton<GameInfoMgr>.Instance.gameData.AddGold(-10);
		// Saving comes after both the gold change and the builder fields are set, so one save
		// stores them together.
		XcSingleton<GameInfoMgr>.Instance.Save();
		select.Reset ();
		Close();	
	}

	void OnClick_stone()
	{
		if(XcSingleton<GameInfoMgr>.Instance.builderData.GetWorkerCount() >= 2)
		{
			XcSingleton<UIMsgBoxMgr>.Instance.OpenMsgBox(XcSingleton<TableMgr>.Instance.stringTable.GetText(38));
			return;
		}

		if(XcSingleton<GameInfoMgr>.Instance.gameData.getGold < 10)
		{
			UIInappDlg.OpenDlg(UIInappDlg.eSTATE.GOLD);
			return;
		}

		select.builderData.type = eBUILDER_TYPE.stone;
		select.builderData.state = eBUILDER_STATE.start;
		select.builderData.startTime = DateTime.Now.Ticks;
		XcSingleton<GameInfoMgr>.Instance.gameData.AddGold(-10);
		XcSingleton<GameInfoMgr>.Instance.Save();
		select.Reset ();
		Close();	
	}

	void OnClick_house()
	{
		if(XcSingleton<GameInfoMgr>.Instance.builderData.GetWorkerCount() >= 2)
		{
			XcSingleton<UIMsgBoxMgr>.Instance.OpenMsgBox(XcSingleton<TableMgr>.Instance.stringTable.GetText(38));
			return;
		}

		// A house costs no gold, only wood and stone items.
		int woodCount = XcSingleton<GameInfoMgr>.Instance.invenData.GetItemCount(eRESOURCE_ITEM.RESOURCE_ITEM_WOOD);
		int stoneCount = XcSingleton<GameInfoMgr>.Instance.invenData.GetItemCount(eRESOURCE_ITEM.RESOURCE_ITEM_STONE);
		// Both counts must be at least 10. For example, 12 wood with 9 stone is refused and
		// nothing is removed.
		if(10 > woodCount || 10 > stoneCount)
		{
			XcSingleton<UIMsgBoxMgr>.Instance.OpenMsgBox(XcSingleton<TableMgr>.Instance.stringTable.GetText(36));
			return;
		}

		// Items are removed only after both counts pass the check above.
		XcSingleton<GameInfoMgr>.Instance.invenData.DeleteItem(eRESOURCE_ITEM.RESOURCE_ITEM_STONE, 10);
		XcSingleton<GameInfoMgr>.Instance.invenData.DeleteItem(eRESOURCE_ITEM.RESOURCE_ITEM_WOOD, 10);
		
		select.builderData.type = eBUILDER_TYPE.house;
		select.builderData.state = eBUILDER_STATE.start;
		select.builderData.startTime = DateTime.Now.Ticks;
		XcSingleton<GameInfoMgr>.Instance.Save();
		select.Reset ();
		Close();	
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
