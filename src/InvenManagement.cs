/*
 * Keeps a fixed 30-entry inventory and 5 equip slots, where each equip slot holds an inventory
 * slot index or -1 for empty. Items are found either by slot index or by the first entry matching
 * an item index or record type, and an entry whose count is 0 or less is treated as an empty slot.
 * Saving goes through GetData, which flattens everything into string values in the inherited
 * dictionary, and Write stores that as one JSON string under "data"; Read parses it back and hands
 * it to SetData. Init seeds three items and equips them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class InvenManagement : InfoManagement
{
    //==== 변수들 ====//
    List<int> m_equipDataList = new List<int>(); // 자신의 인벤 슬롯을 장착 슬롯에 넣어놓는다.
    /// <summary>
    /// SetItem writes each entry at the position given by its slotIdx, so a list position and the
    /// slotIdx stored there are expected to agree.
    /// </summary>
    List<InvenData> m_dataList = new List<InvenData>();
    /// <summary>
    /// Number of unlocked slots; the slot-group UI raises it by one per purchase, and it defaults
    /// to 1 both here and when missing from saved data.
    /// </summary>
    int m_invenSlotCount = 1;
    //==============//


    public InvenManagement()
        : base("invenData1")
    {
        // The slot count is fixed at 30; SetData also rebuilds exactly 30 entries.
        for (int i = 0; i < 30; ++i)
            m_dataList.Add(new InvenData(i));
        
        // Exactly 5 equip slots, all empty (-1) at start; GetData and SetData both assume this
        // count.
        for (int i = 0; i < 5; ++i)
            m_equipDataList.Add(-1);
    }

    /// <summary>
    /// Sums one ability over the equipped items, skipping empty equip slots and books.
    /// </summary>
    public long GetEquipValue(eABILITY_TYPE _type)
    {
        long result = 0;
        for (int i = 0; i < m_equipDataList.Count; ++i)
        {
            if (-1 == m_equipDataList[i])
                continue;
            // GetItem_SlotIdx returns null for an index outside the list, so a stale equip index
            // is skipped instead of throwing.
            InvenData data = GetItem_SlotIdx(m_equipDataList[i]);
            if (null == data)
                continue;
            if ((int)eEQUIP.book == data.getItemRecord.subType)
                continue;

            result += data.GetValue(_type);
        }

        return result;
    }


    public override void Init()
    {
        // Constructor arguments are slot, item index, count and grade, so this puts item 1, 100
        // and 200 into slots 0 to 2 with count 1 each.
        SetItem(new InvenData(0, 1, 1, 1));
        SetItem(new InvenData(1, 100, 1, 1));
        SetItem(new InvenData(2, 200, 1, 1));

        // Equip slots 0 to 2 point at the inventory slots just filled.
        m_equipDataList[0] = 0;
        m_equipDataList[1] = 1;
        m_equipDataList[2] = 2;
    }    

    public override Dictionary<string, object> GetData()
    {
        // Dictionary.Add throws on an existing key, so the keys left from the previous call are
        // cleared first.
        m_jsonData.Clear();
        m_jsonData.Add("version", version);
        m_jsonData.Add("invenSlotCount", m_invenSlotCount.ToString());

        // 인벤토리 항목
        m_jsonData.Add("count", m_dataList.Count.ToString());
        for (int i = 0; i < m_dataList.Count; ++i)
        {
            // Keys carry the list position as a suffix, e.g. position 3 gives "inven_slot_3"; the
            // spelling, including "inven_Grade_", must match the keys SetData reads.
            m_jsonData.Add(string.Format("inven_slot_{0}", i), m_dataList[i].slotIdx.ToString());
            m_jsonData.Add(string.Format("inven_itemIdx_{0}", i), m_dataList[i].itemIdx.ToString());
            m_jsonData.Add(string.Format("inven_count_{0}", i), m_dataList[i].count.ToString());
            m_jsonData.Add(string.Format("inven_Grade_{0}", i), m_dataList[i].grade.ToString());
            m_jsonData.Add(string.Format("inven_enchant_{0}", i), m_dataList[i].enchant_idx.ToString());
        }

        // 장착 정보
        for (int i = 0; i < 5; ++i)
            m_jsonData.Add(string.Format("equip_slot_{0}", i), m_equipDataList[i].ToString());

        return m_jsonData;
    }

    public override void SetData(Dictionary<string, object> _data)
    {
        if (null == _data)
            return;

        // Each read supplies its own fallback: 1 for the slot count, the position i for a slot
        // index, 0 for the item fields and -1 for equip slots.
        m_invenSlotCount = Converter.Get<int>(_data, "invenSlotCount", 1);

        for (int i = 0; i < 30; ++i)
        {
            // The rebuilt entry is stored at its saved slotIdx rather than at position i, and it
            // is dropped by SetItem if that index is 30 or more.
            InvenData data = new InvenData(i);
            data.slotIdx = Converter.Get<int>(_data, string.Format("inven_slot_{0}", i), i);
            data.itemIdx = Converter.Get<int>(_data, string.Format("inven_itemIdx_{0}", i), 0);
            data.count = Converter.Get<int>(_data, string.Format("inven_count_{0}", i), 0);
            data.grade = Converter.Get<int>(_data, string.Format("inven_Grade_{0}", i), 0);
            data.enchant_idx = Converter.Get<int>(_data, string.Format("inven_enchant_{0}", i), 0);
            SetItem(data);
        }

        // SetEquip ignores indices of 5 or more, so only the first five saved equip keys have any
        // effect.
        for (int i = 0; i < 5; ++i)
            SetEquip(i, Converter.Get<int>(_data, string.Format("equip_slot_{0}", i), -1));
    }

    /// <summary>
    /// The base reader runs first, then the "data" string is parsed; the cast expects the JSON to
    /// be an object at the top level.
    /// </summary>
    protected override void Read(ES2Reader reader)
    {
        base.Read(reader);

        string jsonData = reader.Read<string>("data");
        SetData((Dictionary<string, object>)MiniJSON.Json.Deserialize(jsonData));
    }

    /// <summary>
    /// Mirrors Read: base data first, then the whole inventory as one serialized string under the
    /// same "data" key.
    /// </summary>
    protected override void Write(ES2Writer writer)
    {
        base.Write(writer);

        writer.Write(MiniJSON.Json.Serialize(GetData()), "data");
    }

    /// <summary>
    /// Takes an inventory slot index and reports whether any equip slot points at it; passing -1
    /// returns true whenever any equip slot is empty.
    /// </summary>
    public bool IsEquiped_slot(int _slot)
    {
        foreach (int invenSlot in m_equipDataList)
        {
            if (invenSlot == _slot)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Takes an equip slot index, not an inventory slot, and is true when that equip slot is not
    /// -1.
    /// </summary>
    public bool IsEquipSlot(int _slot)
    {
        if (m_equipDataList.Count <= _slot)
            return false;

        return !(-1 == m_equipDataList[_slot]);
    }

    /// <summary>
    /// Maps an equip slot to an inventory slot index; an equip index of 5 or more is ignored, and
    /// the inventory index is stored without any check.
    /// </summary>
    public void SetEquip(int _index, int _inven_slot)
    {
        if (m_equipDataList.Count <= _index)
            return;

        m_equipDataList[_index] = _inven_slot;
    }

    public int GetEquip(int _index)
    {
        if (m_equipDataList.Count <= _index)
            return -1;

        return m_equipDataList[_index];
    }

    /// <summary>
    /// Resolves equip slot to inventory slot to entry, giving null for an out-of-range or empty
    /// equip slot.
    /// </summary>
    public InvenData GetEquip_invenData(int _index)
    {
        if (m_equipDataList.Count <= _index)
            return null;

        if (-1 == m_equipDataList[_index])
            return null;

        return GetItem_SlotIdx(m_equipDataList[_index]);
    }

    public int getInvenSlotCount { get { return m_invenSlotCount; } }

    public void SetInvenSlotCount(int _count) { m_invenSlotCount = _count; }

    public List<InvenData> getDataList { get { return m_dataList; } }

    /// <summary>
    /// Replaces the whole entry at the data's slotIdx; an index of 30 or more is silently ignored.
    /// </summary>
    public void SetItem(InvenData _data)
    {
        if (_data.slotIdx >= m_dataList.Count)
            return;

        m_dataList[_data.slotIdx] = _data;
    }

    /// <summary>
    /// Clears the entry in place through InvenData.Delete; the object stays in the list.
    /// </summary>
    public void DeleteItem(int _slot)
    {
        if (_slot >= m_dataList.Count)
            return;

        m_dataList[_slot].Delete();
    }

    /// <summary>
    /// Uses the first entry with that item index, even one already at count 0 or less; the
    /// subtraction is not clamped, and any result of 0 or less makes the slot count as empty for
    /// GetEmptySlotIdx and IsFull.
    /// </summary>
    public void DeleteItem(int item_idx, int _count)
    {
        InvenData result = m_dataList.Find((_search) => { return _search.itemIdx == item_idx; });
        if (null == result)
            return;

        result.count -= _count;
    }

    /// <summary>
    /// Puts a new stack in the first empty slot; when none is free the item is dropped without
    /// notice.
    /// </summary>
    public void SetItem(int _itemIdx, int _count, int _strengthenGrade)
    {
        int emptySlot = GetEmptySlotIdx();
        if (-1 == emptySlot)
            return;

        m_dataList[emptySlot] = new InvenData(emptySlot, _itemIdx, _count, _strengthenGrade);
    }

    /// <summary>
    /// Returns only the count of the first matching entry; other stacks of the same item are not
    /// summed.
    /// </summary>
    public int GetItemCount(int _itemIdx)
    {
        InvenData result = m_dataList.Find((_search) => { return _search.itemIdx == _itemIdx; });
        if (null == result)
            return 0;

        return result.count;
    }

    /// <summary>
    /// Stacks onto the first entry with that item index even if its count is 0, e.g. slot 4 left as
    /// item 100 with count 0 becomes count 3 after AddItem(100, 3), rather than a new slot being
    /// used.
    /// </summary>
    public void AddItem(int _itemIdx, int _count)
    {
        InvenData result = m_dataList.Find((_search) => { return _search.itemIdx == _itemIdx; });
        if (null == result)
            SetItem(_itemIdx, _count, 0);
        else
            result.count += _count;
    }

    /// <summary>
    /// Both bounds are checked, so any index outside 0 to 29 gives null.
    /// </summary>
    public InvenData GetItem_SlotIdx(int _slot)
    {
        if (_slot >= m_dataList.Count)
            return null;

        if (_slot < 0)
            return null;

        return m_dataList[_slot];
    }

    /// <summary>
    /// Returns the first non-empty entry whose item record matches both type and subtype, or null.
    /// </summary>
    public InvenData GetItem_Type(eITEM_TYPE _type, int _subItem)
    {
        for (int i = 0; i < m_dataList.Count; ++i)
        {
            if (null == m_dataList[i])
                continue;

            if (0 >= m_dataList[i].count)
                continue;

            if (_type != m_dataList[i].getItemRecord.type)
                continue;

            if (_subItem != m_dataList[i].getItemRecord.subType)
                continue;

            return m_dataList[i];
        }

        return null;
    }

    /// <summary>
    /// Full only when all 30 entries are non-null with a positive count; m_invenSlotCount plays no
    /// part.
    /// </summary>
    public bool IsFull()
    {
        for (int i = 0; i < m_dataList.Count; ++i)
        {
            InvenData data = m_dataList[i];
            if (null == data)
                return false;

            if (0 >= data.count)
                return false;
        }

        return true;
    }

    /// <summary>
    /// First slot that is null or has a count of 0 or less, or -1 when every slot holds items.
    /// </summary>
    public int GetEmptySlotIdx()
    {
        for (int i = 0; i < m_dataList.Count; ++i)
        {
            if (null == m_dataList[i])
                return i;

            if (0 >= m_dataList[i].count)
                return i;
        }

        return -1;
    }

    /// <summary>
    /// Adds up the counts of every non-empty stack whose record is use type with subtype 0.
    /// </summary>
    public int GetRevivalItemCount()
    {
        int result = 0;
        for (int i = 0; i < m_dataList.Count; ++i)
        {
            if (null == m_dataList[i])
                continue;

            if (0 >= m_dataList[i].count)
                continue;

            if (eITEM_TYPE.use != m_dataList[i].getItemRecord.type)
                continue;

            if (0 != m_dataList[i].getItemRecord.subType)
                continue;

            result += m_dataList[i].count;
        }

        return result;
    }

    /// <summary>
    /// Subtracts from the first matching stack only, then stops; e.g. with stacks of 2 and 5,
    /// subtracting 3 leaves -1 and 5.
    /// </summary>
    public void SetMinRevivalItemCount(int _count)
    {
        for (int i = 0; i < m_dataList.Count; ++i)
        {
            if (null == m_dataList[i])
                continue;

            if (0 >= m_dataList[i].count)
                continue;

            if (eITEM_TYPE.use != m_dataList[i].getItemRecord.type)
                continue;

            if (0 != m_dataList[i].getItemRecord.subType)
                continue;

            m_dataList[i].count -= _count;
            break;
        }
    }

    /// <summary>
    /// Adds _count, which may be negative, to the first non-empty stack with that type and subtype;
    /// nothing happens if there is none, and no new stack is created.
    /// </summary>
    public void SetItemCount_type(eITEM_TYPE _type, int _subType, int _count)
    {
        for (int i = 0; i < m_dataList.Count; ++i)
        {
            if (null == m_dataList[i])
                continue;

            if (0 >= m_dataList[i].count)
                continue;

            if (_type != m_dataList[i].getItemRecord.type)
                continue;

            if (_subType != m_dataList[i].getItemRecord.subType)
                continue;

            m_dataList[i].count += _count;
            break;
        }
    }
}
