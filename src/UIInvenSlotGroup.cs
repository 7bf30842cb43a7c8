/*
 * One row of inventory cells with a lock button for buying another slot. Open hands entries to the
 * cells in order and closes any cell past the end of the list. Buying costs 10 cash: without
 * enough cash the purchase dialog opens, otherwise a confirm box runs OnBuySlot on OK, which takes
 * the cash, adds one to the inventory slot count, saves, and has the parent list dialog redraw
 * every row's lock. SetLock only shows or hides the button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;



public class UIInvenSlotGroup : UIListItem
{
    //==== 변수들 ====//
    public UIInvenSlot[] invenSlotList;
    public Button btnLock;
    public Text textNeedCost;
    //==============//


    private const int needLockCost = 10;

    //======================//
    public virtual void Open(UIListItemEvent _event, List<InvenData> _recordList)
    {
        for (int i = 0; i < invenSlotList.Length; ++i)
        {
            // e.g. with 4 cells and 2 entries, cells 0 and 1 open and cells 2 and 3 close.
            if (_recordList.Count <= i)
                invenSlotList[i].Close();
            else
                invenSlotList[i].Open(_event, _recordList[i]);
        }
    }
    //======================//

    //======================//
    public void SetLock(bool _isOpen)
    {
        // An open row hides the button; a locked row shows it.
        if (null != btnLock)
            btnLock.gameObject.SetActive(!_isOpen);
    }
    //======================//

    //======================//
    public override void Reset()
    {
        base.Reset();

        foreach (UIInvenSlot slot in invenSlotList)
            slot.Reset();
    }
    //======================//

    //======================//
    private void OnClickLock()
    {
        // Cash is checked before confirming, so the box only appears when the purchase can be paid
        // for.
        if (XcSingleton<GameInfoMgr>.Instance.gameData.getCash < needLockCost)
        {
            UIInappDlg.OpenDlg(UIInappDlg.eSTATE.CASH);
            return;
        }

        // The message is text entry 1033 formatted with the cost; OnBuySlot runs only when OK is
        // chosen.
        XcSingleton<UIMsgBoxMgr>.Instance.OpenMsgBox(UIMsgBox.eBTN_TYPE.OK_CANCEL_BTN, string.Empty, string.Format(XcSingleton<TableMgr>.Instance.stringTable.GetText(1033), needLockCost), OnBuySlot, null);
    }
    //======================//
    private void OnBuySlot()
    {
        // Cash and slot count change before the save, so both are written together.
        XcSingleton<GameInfoMgr>.Instance.gameData.AddCash(-needLockCost);
        XcSingleton<GameInfoMgr>.Instance.invenData.SetInvenSlotCount(XcSingleton<GameInfoMgr>.Instance.invenData.getInvenSlotCount + 1);
        XcSingleton<GameInfoMgr>.Instance.Save();

        // The row sits under the list, which refreshes every row's lock.
        GetComponentInParent<UIInvenListDlg>().ResetListItemData_Lock();
    }
    //======================//

    //======================//
    void Awake()
    {
        if (null != btnLock)
        {
            // Listeners are added once in Awake, so each click both tries the purchase and plays
            // the button sound.
            btnLock.onClick.AddListener(OnClickLock);
            btnLock.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
        }
        
        // The label shows the fixed cost of 10.
        if (null != textNeedCost)
            textNeedCost.text = needLockCost.ToString();
    }
    //======================//

    //======================//
    void Start()
    {
		
	}
    //======================//

    //======================//
    void Update()
    {
		
	}
    //======================//
}
