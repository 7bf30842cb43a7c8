/*
 * Runs the equipment panel: one slot per equip position, a stat-point allocator, and buttons to
 * equip or strengthen the selected item. Clicking a position button selects that position's slot
 * and opens the inventory list filtered to its item type. Picking a list item makes it the new
 * selection, and Equip writes it into the chosen position. m_selectInvenSlot and m_equipIndex
 * carry the selection between these handlers. Each change to game data is saved through
 * GameInfoMgr before the view is redrawn.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMakeDlg : MonoBehaviour {

	/// <summary>
	/// Indexed by equip position: entry i shows the item whose inventory index GetEquip(i) returns.
	/// OnClick_book indexes entries 0 to 4, matching btnBook.
	/// </summary>
	public UIInvenSlot[] 	equipList;

	public Button			btnInfo;
	public EQ_Manager_Chibi user;
	public UIInvenListDlg	invenListDlg;
	public Button			btnEquip;
	public Button			btnStrengthen;
	public Button			btnClose;
	public UIShowStat		showStat;

	/// <summary>
	/// Currently highlighted slot, either an equipList entry chosen by position or an item picked
	/// from the inventory list. While it is null, the Equip and Strengthen handlers return without
	/// acting.
	/// </summary>
	public UIInvenSlot		m_selectInvenSlot;

	/// <summary>
	/// Position last chosen through OnClick_book; OnClick_Equip writes the selection into this
	/// position, so a position must be chosen before Equip is pressed.
	/// </summary>
	public int m_equipIndex = -1;
	public UIShowStat		totalStat;

	public Text				textStat_attack;
	public Text				textStat_defence;
	public Text				textStat_hp;
	public Text				textStat_have;

	public Button			btnStat_attack;
	public Button			btnStat_Defence;
	public Button			btnStat_hp;

	public Button[]			btnBook;

	public GameObject		infoDlg;

	/// <summary>
	/// Clears the selection and hides the action buttons and the info panel so a fresh open shows
	/// no stale choice, then redraws the equipped slots and stat points.
	/// </summary>
	public void Open() {
		gameObject.SetActive(true);
		m_selectInvenSlot = null;

		if(null != invenListDlg)
			invenListDlg.Close();

		totalStat.ShowTotal();
		showStat.Reset();
		if(null != btnEquip) {
			btnEquip.gameObject.SetActive(false);
		}
		if(null != btnStrengthen) {
			btnStrengthen.gameObject.SetActive(false);
		}

		if(null != infoDlg) {
			infoDlg.SetActive(false);
		}

		ResetEquipList();
		ResetStat();
	}
	public void Close() {
		gameObject.SetActive(false);
	}

	/// <summary>
	/// A value of -1 from GetEquip means the position is empty and its slot is closed; otherwise
	/// the slot shows the item at that inventory index. The character parts and total stats are
	/// refreshed afterward so they match the slots.
	/// </summary>
	public void ResetEquipList() {
		for(int i=0; i < equipList.Length; ++i)  {
			int inven_idx = XcSingleton<GameInfoMgr>.Instance.invenData.GetEquip(i);
			if(-1 == inven_idx) {
				equipList[i].Close();
				continue;
			}
			equipList[i].Open(null, XcSingleton<GameInfoMgr>.Instance.invenData.GetItem_SlotIdx(inven_idx));
		}
		user.SetCharParts();
		totalStat.ShowTotal();

	}

	/// <summary>
	/// Stores the selected item's slotIdx in position m_equipIndex and saves, then closes the list
	/// and redraws so the model and totals reflect the change.
	/// </summary>
	void OnClick_Equip() {
		if(null == m_selectInvenSlot)
			return;

		XcSingleton<GameInfoMgr>.Instance.invenData.SetEquip(m_equipIndex, m_selectInvenSlot.invenData.slotIdx);
		XcSingleton<GameInfoMgr>.Instance.Save();

		invenListDlg.Close();
		ResetEquipList();
	}
	/// <summary>
	/// Strengthening is handed to the shared make popup on UIMainDlg, which receives the selected
	/// slot.
	/// </summary>
	void OnClick_Strengthen() {

		if(null == m_selectInvenSlot)
			return;

		MonoSingletonBase<UIMainDlg>.Instance.makePopup.Open(m_selectInvenSlot);
	}

	void OnClick_Close() {

		if(null == invenListDlg)
			return;

		invenListDlg.Close();
	}

	/// <summary>
	/// Position buttons 1 to 5 map to positions 0 to 4.
	/// </summary>
	void OnClick_book_1() {
		OnClick_book(0);
	}
	void OnClick_book_2() {
		OnClick_book(1);
	}
	void OnClick_book_3() {
		OnClick_book(2);
	}
	void OnClick_book_4() {
		OnClick_book(3);
	}
	void OnClick_book_5() {
		OnClick_book(4);
	}

	void OnClick_Info() {
		infoDlg.SetActive(!infoDlg.activeSelf);
	}

	/// <summary>
	/// Clears the old highlight, then selects the equipped slot at this position if it holds an
	/// item, or resets the stat view if it is empty. The list is filtered by position: 0 is armor,
	/// 1 is weapon, and any other position (2 to 4) is book. Strengthen is shown even for an empty
	/// position, where its handler then returns on the null selection. Equip stays hidden until a
	/// list item is picked.
	/// </summary>
	void OnClick_book(int _equipIdx) {
		if(null != m_selectInvenSlot) {
			m_selectInvenSlot.SetSelectActive(false);
		}

		InvenData invenData = XcSingleton<GameInfoMgr>.Instance.invenData.GetEquip_invenData(_equipIdx);
		if(null != invenData) {
			showStat.Open(invenData);
			m_selectInvenSlot = equipList[_equipIdx];
			m_selectInvenSlot.SetSelectActive(true);
		}else {
			showStat.Reset();
			m_selectInvenSlot = null;
		}

		m_equipIndex = _equipIdx;
		if(_equipIdx == 0) {
			invenListDlg.Open(eEQUIP.armor, OnInvenListItemEvent, false, -1, false);
		}else if(_equipIdx == 1) {
			invenListDlg.Open(eEQUIP.weapon, OnInvenListItemEvent, false, -1, false);
		}else {
			invenListDlg.Open(eEQUIP.book, OnInvenListItemEvent, false, -1, false);
		}

		if(null != btnStrengthen) {
			btnStrengthen.gameObject.SetActive(true);
		}

		if(null != btnEquip) {
			btnEquip.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Most buttons play the button sound before their handler; the five position buttons get no
	/// sound.
	/// </summary>
	void Awake() {
		if(null != btnEquip) {
			btnEquip.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
			btnEquip.onClick.AddListener(OnClick_Equip);
		}
		if(null != btnStrengthen) {
			btnStrengthen.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
			btnStrengthen.onClick.AddListener(OnClick_Strengthen);
		}

		if(null != btnClose) {
			btnClose.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
			btnClose.onClick.AddListener(OnClick_Close);
		}

		if(null != btnInfo) {
			btnInfo.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
			btnInfo.onClick.AddListener(OnClick_Info);
		}

		if(null != btnBook[0]) {
			btnBook[0].onClick.AddListener(OnClick_book_1);
		}

		if(null != btnBook[1]) {
			btnBook[1].onClick.AddListener(OnClick_book_2);
		}

		if(null != btnBook[2]) {
			btnBook[2].onClick.AddListener(OnClick_book_3);
		}

		if(null != btnBook[3]) {
			btnBook[3].onClick.AddListener(OnClick_book_4);
		}

		if(null != btnBook[4]) {
			btnBook[4].onClick.AddListener(OnClick_book_5);
		}

		if(null != btnStat_attack) {
			btnStat_attack.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
			btnStat_attack.onClick.AddListener(OnClick_attack);
		}

		if(null != btnStat_Defence) { 
			btnStat_Defence.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
			btnStat_Defence.onClick.AddListener(OnClick_defence);
		}

		if(null != btnStat_hp) {
			btnStat_hp.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
			btnStat_hp.onClick.AddListener(OnClick_hp);
		}
	}

	/// <summary>
	/// Called by the inventory list when an item is picked. The old highlight is cleared first, so
	/// a pick that is not a UIInvenSlot leaves nothing highlighted. Equip is shown only while the
	/// picked item's isUseItem is false.
	/// </summary>
	public void OnInvenListItemEvent(UIListItem _itemSlot) {

		if(null != m_selectInvenSlot) {
			m_selectInvenSlot.SetSelectActive(false);
		}

		UIInvenSlot invenSlot = _itemSlot as UIInvenSlot;
		if(null == invenSlot)
			return;

		showStat.Open(invenSlot.invenData);

		m_selectInvenSlot = invenSlot;
		m_selectInvenSlot.SetSelectActive(true);

		if(null != btnEquip) {
			btnEquip.gameObject.SetActive(!invenSlot.isUseItem);
		}
		if(null != btnStrengthen) {
			btnStrengthen.gameObject.SetActive(true);
		}
	}


	/// <summary>
	/// Adds one to the attack stat and saves. ResetStat then re-reads the available points from
	/// GetHaveStat and updates the labels and buttons.
	/// </summary>
	void OnClick_attack() {

		++XcSingleton<GameInfoMgr>.Instance.gameData.stat_attack;
		XcSingleton<GameInfoMgr>.Instance.Save();
		ResetStat();
	}
	
	/// <summary>
	/// Same flow as OnClick_attack, applied to defence.
	/// </summary>
	void OnClick_defence() {
		
		++XcSingleton<GameInfoMgr>.Instance.gameData.stat_defence;
		XcSingleton<GameInfoMgr>.Instance.Save();
		ResetStat();
	}

	/// <summary>
	/// Same flow as OnClick_attack, applied to hp.
	/// </summary>
	void OnClick_hp() {
		
		++XcSingleton<GameInfoMgr>.Instance.gameData.stat_hp;
		XcSingleton<GameInfoMgr>.Instance.Save();
		ResetStat();
	}



	/// <summary>
	/// Copies the stored stat values into the labels. The three add buttons are shown only while
	/// GetHaveStat() is above zero; for example, a value of 0 hides all three.
	/// </summary>
	public void ResetStat() {

		if(null != textStat_attack) {
			textStat_attack.text = XcSingleton<GameInfoMgr>.Instance.gameData.stat_attack.ToString();
		}
		if(null != textStat_defence) {
			textStat_defence.text = XcSingleton<GameInfoMgr>.Instance.gameData.stat_defence.ToString();
		}
		if(null != textStat_hp) {
			textStat_hp.text = XcSingleton<GameInfoMgr>.Instance.gameData.stat_hp.ToString();
		}

		if(null != textStat_have) {
			textStat_have.text = XcSingleton<GameInfoMgr>.Instance.gameData.GetHaveStat().ToString();
		}

		if(XcSingleton<GameInfoMgr>.Instance.gameData.GetHaveStat() <= 0){
			btnStat_attack.gameObject.SetActive(false);
			btnStat_Defence.gameObject.SetActive(false);
			btnStat_hp.gameObject.SetActive(false);
		}else {
			btnStat_attack.gameObject.SetActive(true);
			btnStat_Defence.gameObject.SetActive(true);
			btnStat_hp.gameObject.SetActive(true);
		}
	}

	// Use this for initialization
	void Start () {

		// 우선 장비 리스트를 갱신
		ResetEquipList();
	}

	// Update is called once per frame
	void Update () {
	}
}
