/*
 * Runs a shop screen with two lists: a shop list of items to buy, and an inventory list opened on
 * eEQUIP.armor for selling or making. Picking either kind of entry fills the stat panel and a
 * price. Buying and selling each ask for confirmation in an OK/CANCEL message box. The box's
 * callback changes GameInfoMgr currency and inventory, saves, and refreshes the inventory list.
 * Button listeners are hooked in Awake, while Open binds the list selection handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShopDlg : MonoBehaviour {
	public UIItemShopList		invenList;
	public Button 				btnBuy;
	
	public UIShowStat			showStat;

	public Image			imgCostType;
	public Text 			textCost;
	
	public UIInvenListDlg		invelListDlg;
	/// <summary>
	/// Highlighted inventory slot; the make and sell actions work on it.
	/// </summary>
	public UIInvenSlot			m_selectSlot;

	public Image			imgSelltype;
	public Text 			textSellCost;

	public Button 				btnMake;
	public Button 				btnSell;
	
	/// <summary>
	/// Binds both lists to their selection handlers, zeroes the cost text, clears the stat panel,
	/// and hides make and sell until an inventory slot is picked.
	/// </summary>
	public void Open()
	{
		this.gameObject.SetActive(true);
		
		invenList.Open(UIShowEvent);
		
		if(null != textCost) textCost.text = "0";
		
		showStat.Reset();

		invelListDlg.Open(eEQUIP.armor, UIListItemEvent);
		
		if(null != btnMake) btnMake.gameObject.SetActive(false);
		if(null != btnSell) btnSell.gameObject.SetActive(false);
	}
	public void Reset()
	{
		invelListDlg.ResetListItem();
	}
	
	/// <summary>
	/// Highlighted shop entry; OnClick_Buy and OnEvent_ok read its record.
	/// </summary>
	public UIItemShopSlot		m_select;
	/// <summary>
	/// The old highlight is cleared before the cast, so an entry that is not a UIItemShopSlot
	/// leaves m_select null and OnClick_Buy then returns early.
	/// </summary>
	private void UIShowEvent(UIListItem _listItem)
	{
		if(null != m_select)
			m_select.SetSelectActive(false);
		
		m_select = _listItem as UIItemShopSlot;
		if(null == m_select) return;
		
		m_select.SetSelectActive(true);
		
		showStat.Open(m_select.itemshotRecord.getItem);
		
		if(null != textCost) textCost.text = MathUtil.GetlongGoldString(m_select.itemshotRecord.getItem.buy_cost);
		
		// Cash items show the gem sprite, and any other buy_type shows the coin sprite.
		if(null != imgCostType)
		{
			if(m_select.itemshotRecord.getItem.buy_type == eCOST_TYPE.cash)
				imgCostType.sprite = ResUtil.LoadSprite("UI/UIP_Item_Gem01");
			else
				imgCostType.sprite = ResUtil.LoadSprite("UI/icon_get_coin");
		}
	}
	public void Close()
	{
		this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Checks run in order: enough of the item's currency, then a free inventory slot, then
	/// confirmation with text 9. For example, with gold 500 and a gold-priced buy_cost of 800, it
	/// opens UIInappDlg in GOLD state and stops.
	/// </summary>
	private void OnClick_Buy()
	{
		if(null == m_select) return;
		
		if(btnSell != null) btnSell.gameObject.SetActive(false);
		
		if(m_select.itemshotRecord.getItem.buy_type == eCOST_TYPE.cash){
			if(XcSingleton<GameInfoMgr>.Instance.gameData.getCash < m_select.itemshotRecord.getItem.buy_cost)
			{
				UIInappDlg.OpenDlg(UIInappDlg.eSTATE.CASH);
				return;
			}
		}else{
			if(XcSingleton<GameInfoMgr>.Instance.gameData.getGold < m_select.itemshotRecord.getItem.buy_cost)
			{
				UIInappDlg.OpenDlg(UIInappDlg.eSTATE.GOLD);
				return;
			}
		}
		
		if( XcSingleton<GameInfoMgr>.Instance.invenData.IsFull())
		{
			XcSingleton<UIMsgBoxMgr>.Instance.OpenMsgBox(XcSingleton<TableMgr>.Instance.stringTable.GetText(8));
			return;
		}

		XcSingleton<UIMsgBoxMgr>.Instance.OpenMsgBox(UIMsgBox.eBTN_TYPE.OK_CANCEL_BTN, string.Empty,
			XcSingleton<TableMgr>.Instance.stringTable.GetText(9), OnEvent_ok);
	}
	
	/// <summary>
	/// Adds one of the item, deducts buy_cost by passing the negative amount, saves, then reopens
	/// the armor list so the new item appears.
	/// </summary>
	void OnEvent_ok()
	{
		XcSingleton<GameInfoMgr>.Instance.invenData.SetItem(m_select.itemshotRecord.itemIdx, 1, 1);
		
		if(m_select.itemshotRecord.getItem.buy_type == eCOST_TYPE.cash)
			XcSingleton<GameInfoMgr>.Instance.gameData.AddCash(-m_select.itemshotRecord.getItem.buy_cost);
		else
			XcSingleton<GameInfoMgr>.Instance.gameData.AddGold(-m_select.itemshotRecord.getItem.buy_cost);
		
		XcSingleton<GameInfoMgr>.Instance.Save();
		
		invelListDlg.Open(eEQUIP.armor, UIListItemEvent);
		
		XcSingleton<UIMsgBoxMgr>.Instance.OpenMsgBox(XcSingleton<TableMgr>.Instance.stringTable.GetText(10));
	}
	
	/// <summary>
	/// Entries that are not slots, and empty slots, return before anything changes, so the previous
	/// selection and its buttons stay.
	/// </summary>
	private void UIListItemEvent(UIListItem _listItem)
	{	
		UIInvenSlot invenSlot = _listItem as UIInvenSlot;
		if(null == invenSlot) return;
		if(!invenSlot.invenData.isExist) return;
		
		if(null != m_selectSlot)
			m_selectSlot.SetSelectActive(false);
		
		showStat.Open(invenSlot.invenData);
		
		m_selectSlot = invenSlot;
		
		invenSlot.SetSelectActive(true);
		
		if(null != imgSelltype)
		{
			if(m_selectSlot.invenData.getItemRecord.sell_type == eCOST_TYPE.cash)
				imgSelltype.sprite = ResUtil.LoadSprite("UI/UIP_Item_Gem01");
			else
				imgSelltype.sprite = ResUtil.LoadSprite("UI/icon_get_coin");
		}
		
		if(null != textSellCost) textSellCost.text = MathUtil.GetlongGoldString(m_selectSlot.invenData.GetSellCost());
		
		if(m_selectSlot.invenData.getItemRecord.type == eITEM_TYPE.equip)
		{
			eEQUIP subtype = (eEQUIP)m_selectSlot.invenData.getItemRecord.subType;
			switch(subtype)
			{
			case eEQUIP.armor:
				{
				}
				break;

			case eEQUIP.book:
				{

				}
				break;			
			case eEQUIP.weapon:
				{					
				}
				break;
			}
			// Equip items can be made, and the sell button stays hidden while this slot is
			// equipped.
			if(null != btnMake) btnMake.gameObject.SetActive(true);
			
			if(null != btnSell) btnSell.gameObject.SetActive(
				!XcSingleton<GameInfoMgr>.Instance.invenData.IsEquiped_slot(m_selectSlot.invenData.slotIdx));
			
		}else{
			// Non-equip items can be sold but not made.
			if(null != btnMake) btnMake.gameObject.SetActive(false);
			if(null != btnSell) btnSell.gameObject.SetActive(true);
		}
	}
	private void OnClicl_Make()
	{
		if(null == m_selectSlot) return;
		MonoSingletonBase<UIMainDlg>.Instance.makePopup.Open(m_selectSlot);
	}
	private void OnClick_Sell()
	{
		XcSingleton<UIMsgBoxMgr>.Instance.OpenMsgBox(UIMsgBox.eBTN_TYPE.OK_CANCEL_BTN, string.Empty,
			XcSingleton<TableMgr>.Instance.stringTable.GetText(20), OnSell_event);		
	}
	/// <summary>
	/// Credits GetSellCost in the item's sell currency before deleting the slot, since the cost is
	/// read from that slot's data.
	/// </summary>
	public void OnSell_event()
	{
		if(null == m_selectSlot) return;
		
		if(m_selectSlot.invenData.getItemRecord.sell_type == eCOST_TYPE.cash)
			XcSingleton<GameInfoMgr>.Instance.gameData.AddCash(m_selectSlot.invenData.GetSellCost());
		else
			XcSingleton<GameInfoMgr>.Instance.gameData.AddGold(m_selectSlot.invenData.GetSellCost());
		
		XcSingleton<GameInfoMgr>.Instance.invenData.DeleteItem(m_selectSlot.invenData.slotIdx);
		XcSingleton<GameInfoMgr>.Instance.Save();
		
		invelListDlg.ResetListItem();
		
		if(null != btnSell) btnSell.gameObject.SetActive(false);
		if(null != btnMake) btnMake.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Listeners are added once here, so repeated Open calls do not stack them.
	/// </summary>
	void Awake()
	{
		if(null != btnBuy	) btnBuy.onClick.AddListener(OnClick_Buy);
		
		if(null != btnMake	) btnMake.onClick.AddListener(OnClicl_Make);
		
		if(null != btnSell	) btnSell.onClick.AddListener(OnClick_Sell);
	}
	void Start () {	
	}
	
	void Update () {	
	}
}
