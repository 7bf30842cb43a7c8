/*
 * Persists game data through ES2 and models inventory slots. InfoManagement keeps each data set in
 * two encrypted files under the persistent data path. Save writes the same content to both. Load
 * reads the first one that exists and parses, and falls back to Init when neither works.
 * Subclasses supply the serialized content by overriding Write and Read. InvenData holds one
 * slot's item index, count and grade, and resolves prices and ability values through the item
 * table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using Random = UnityEngine.Random;

public class InfoManagement
{
    protected string m_path;
    protected string m_path_1;
    protected string m_filename;

    protected int version = 1;


    protected Dictionary<string, System.Object> m_jsonData = new Dictionary<string, System.Object>();
    public InfoManagement(string _filename)
    {
        m_filename = _filename;
        // The second path is the same name with "_1" appended, so Load has a backup copy to fall
        // back on.
        m_path = string.Format("{0}/{1}.bytes?encrypt=true&password=YOUR_PASSWORD", Application.persistentDataPath, _filename);
        m_path_1 = string.Format("{0}/{1}_1.bytes?encrypt=true&password=YOUR_PASSWORD", Application.persistentDataPath, _filename);
    }

    public string getFileName { get { return m_filename; } }

    public virtual void Init()
    {
    }

    
    public virtual void Save()
    {
        SaveFile(m_path);
        SaveFile(m_path_1);
    }

    private void SaveFile(string _path)
    {
        try
        {
            using (ES2Writer writer = ES2Writer.Create(_path))
            {
                Write(writer);
                writer.Save(false);
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// After a failed primary read, the backup is tried. If both fail, Init runs so subclasses can
    /// set defaults.
    /// </summary>
    public virtual void Load()
    {
        bool isLoad = LoadFile(m_path);
        if (!isLoad)
        {
            isLoad = LoadFile(m_path_1);
        }

        if (!isLoad)
        {
            Init();
        }
    }

    /// <summary>
    /// Returns false when the file is absent or when Read throws. Either case makes Load try the
    /// next source.
    /// </summary>
    private bool LoadFile(string _path)
    {
        if (!ES2.Exists(_path))
            return false;

        try
        {
            using (ES2Reader reader = ES2Reader.Create(_path))
            {
                Read(reader);
            }
        }
        catch
        {
            return false;
        }

        return true;
    }

    protected virtual void Write(ES2Writer writer)
    {
    }

    protected virtual void Read(ES2Reader reader)
    {
    }

    public virtual Dictionary<string, System.Object> GetData()
    {
        return m_jsonData;
    }


    public virtual void SetData(Dictionary<string, System.Object> _data)
    {
    }
};

/// <summary>
/// One inventory slot. Its fields use ObscuredInt, and the constructors convert plain ints into
/// that type.
/// </summary>
[System.Serializable]
public class InvenData
{
    public ObscuredInt slotIdx;
    public ObscuredInt itemIdx = 0;
    public ObscuredInt count = 0;
    public ObscuredInt grade = 0;

    public ObscuredInt enchant_idx = 0;
    
    public InvenData(int _slotIdx)
    {
        slotIdx = _slotIdx;
    }

    public InvenData(int _slotIdx, int _itemIdx, int _count, int _grade)
    {
        slotIdx = _slotIdx;
        itemIdx = _itemIdx;
        count = _count;
        grade = _grade;
    }

    public long GetSellCost()
    {
        // Equipment is priced by grade alone, ignoring count; other items sell at unit price
        // times count.
        if (getItemRecord.type == eITEM_TYPE.equip)
        {
            return Define.GetStgSellCost(getItemRecord, grade);
        }
        else
        {
            return getItemRecord.sell_cost * count;
        }
    }

    public string getDest { get { return getItemRecord.getDest; } }

    public long GetValue(eABILITY_TYPE _type)
    {
        ItemRecord record = getItemRecord;

        if (record == null)
            return 0;

        if (!isExist)
            return 0;

        // Only the first ability entry of the requested type counts. For example, data_add 10,
        // data 5 and grade 3 give 10 + 5×3 = 25.
        for (int i = 0; i < record.m_abilityList.Count; i++)
        {
            if (record.m_abilityList[i].type == _type)
            {
                return record.m_abilityList[i].data_add + record.m_abilityList[i].data * grade;
            }
        }

        return 0;
    }

    /// <summary>
    /// An item with count 0 reads as absent, so Delete empties a slot without clearing its itemIdx.
    /// </summary>
    public bool isExist { get { return count > 0 && itemIdx > 0; } }

    public ItemRecord getItemRecord { get { return TableMgr.Instance.itemTable.GetRecord(itemIdx); } }
    public void Delete()
    {
        count = 0;
    }
};
