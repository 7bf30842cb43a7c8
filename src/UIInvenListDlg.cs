/*
 * Builds a scrolling list of inventory slots from the game's inventory data, either showing every
 * entry or only existing equipment of one sub-type. Open clears the list, filters the entries,
 * then passes them to one of two Create overloads, which instantiate a prefab per row and place it
 * by the row count so far. In group mode entries are packed three to a row, and rows then get
 * their lock state from the inventory slot count.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class UIInvenListDlg : UIList
{
    UIListItem.UIListItemEvent m_clickEvent = null;
    public bool isGroup = true;

    public UIInvenListDlg()
    {

    }

    /// <summary>
    /// _isAll bypasses every filter below, so even entries whose isExist is false are listed. A
    /// _selfSlotIdx of -1 turns off the self-exclusion, and _isUsedShow false drops slots that are
    /// currently equipped.
    /// </summary>
    public void Open(eEQUIP _equip, UIListItem.UIListItemEvent _clickEvent, bool _isAll = false, int _selfSlotIdx = -1, bool _isUsedShow = true)
    {
        gameObject.SetActive(true);

        m_clickEvent = _clickEvent;
        Clear();
        
        List<InvenData> tempRecords = new List<InvenData>();

        foreach(var item in XcSingleton<GameInfoMgr>.Instance.invenData.getDataList)
        {
            if(false == _isAll)
            {
                if(false == item.isExist)
                {
                    continue;
                }

                var record = item.getItemRecord;

                if (eITEM_TYPE.equip != record.type ||
                     (int)_equip != record.subType)
                    continue;

                if((-1 != _selfSlotIdx) && (_selfSlotIdx == item.slotIdx) )
                    continue;

                if (false == _isUsedShow)
                {
                    if (XcSingleton<GameInfoMgr>.Instance.invenData.IsEquiped_slot(item.slotIdx))
                        continue;
                }
            }

            // Rows are filled three at a time: the first two entries are buffered and the third
            // flushes the buffer into one row. With seven entries this gives rows of 3 and 3
            // inside the loop.
            if(true == isGroup)
            {
                if(2 > tempRecords.Count)
                {
                    tempRecords.Add(item);
                }
                else
                {
                    tempRecords.Add(item);
                    Create(tempRecords);
                    tempRecords.Clear();
                }
            }
            else
            {
                Create(item);
            }
        }

        // The leftover, one entry in the seven-entry example, becomes a final short row.
        if (0 < tempRecords.Count)
            Create(tempRecords);

        Reset();
        if (isGroup) ResetListItemData_Lock();
    }

    public virtual void Create(InvenData _data)
    {
        GameObject go = ResUtil.CreateGameObject(createSlotName, attachRectTras.transform);

        if (null == go)
            return;

        UIInvenSlot listItemContainer = go.GetComponent<UIInvenSlot>();

        if (null == listItemContainer)
            return;

        listItemContainer.Open(m_clickEvent, _data);

        // Offset is width times the number of rows already added, so a row must be added to
        // m_itemList only after it is placed. Vertical lists grow downward with the same width as
        // step.
        if (RectTransform.Axis.Horizontal == rectAxis)
            listItemContainer.transform.localPosition = new Vector2(width * m_itemList.Count, 0);
        else
            listItemContainer.transform.localPosition = new Vector2(0, -width * m_itemList.Count);

        m_itemList.Add(listItemContainer);
    }

    public virtual void Create(List<InvenData> _recordList)
    {
        GameObject go = ResUtil.CreateGameObject(createSlotName, attachRectTras.transform);

        if (null == go)
            return;

        UIInvenSlotGroup listItemContainer = go.GetComponent<UIInvenSlotGroup>();

        if (null == listItemContainer)
            return;

        listItemContainer.Open(m_clickEvent, _recordList);

        if (RectTransform.Axis.Horizontal == rectAxis)
            listItemContainer.transform.localPosition = new Vector2(width * m_itemList.Count, 0);
        else
            listItemContainer.transform.localPosition = new Vector2(0, -width * m_itemList.Count);

        m_itemList.Add(listItemContainer);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    void Awake()
    {

    }

    public virtual void SetSelectWeapon() { }

    public void ResetListItemData_Lock()
    {
        for(int i = 0; i < m_itemList.Count; i++)
        {
            if (null != m_itemList[i])
            {
                UIInvenSlotGroup invenUI = m_itemList[i] as UIInvenSlotGroup;

                // Rows whose index is below twice the inventory slot count get SetLock(true). For
                // example, a slot count of 3 gives true to rows 0 to 5.
                invenUI.SetLock((XcSingleton<GameInfoMgr>.Instance.invenData.getInvenSlotCount * 2 > i));
            }
        }
    }
}
