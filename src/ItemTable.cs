/*
 * Loads item records from spreadsheet rows or a packed file into a SortedDictionary keyed by
 * index, and packs them back as an Int32 count followed by each record in ascending index order.
 * The row constructor and ReadDataDelegate both finish by calling SetMaxCount, so the static
 * maxima are recomputed from this table each time it loads.
 */
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Holds one record per item index in ascending order. max_weapon_count and max_armor_count are
/// the indices of the last weapon and armour of the table built or read last.
/// </summary>
public class ItemTable {
    public static int max_weapon_count;
    public static int max_armor_count;

    SortedDictionary<int, ItemRecord> m_recordList = new SortedDictionary<int, ItemRecord>();

    public ItemTable(string _filename) {
        GarderioUtil.ReadResFile(_filename, new GarderioUtil.ReadDataDelegate(ReadDataDelegate));
    }

    public ItemTable(List<Dictionary<string, string>> _data) {
        foreach (var i in _data) {
            ItemRecord record = new ItemRecord(i);
            // The first row of an index wins.
            if (m_recordList.ContainsKey(record.index)) {
                continue;
            }
            m_recordList.Add(record.index, record);
        }
        SetMaxCount();
    }

    public void WriteTable(string _filename) {
        GarderioUtil.WriteResFile(_filename, new GarderioUtil.WriteDataDelegate(WriteDataDelegate));
    }

    public void ReadDataDelegate(BinaryReader br) {
        int count = br.ReadInt32();
        for (int i = 0; i < count; ++i) {
            ItemRecord record = new ItemRecord(br);
            // A repeated index later in the file is skipped, keeping the first, as in the row
            // constructor.
            if (m_recordList.ContainsKey(record.index)) {
                continue;
            }
            m_recordList.Add(record.index, record);
        }
        SetMaxCount();
    }

    public void WriteDataDelegate(BinaryWriter bw) {
        bw.Write(m_recordList.Count);

        foreach (KeyValuePair<int, ItemRecord> i in m_recordList) {
            i.Value.Write(bw);
        }
    }

    public ItemRecord GetRecord(int _index) {
        ItemRecord record;
        // On a miss, TryGetValue leaves record null, so an unknown index returns null instead of
        // throwing.
        m_recordList.TryGetValue(_index, out record);
        return record;
    }

    /// <summary>
    /// The keys are walked in ascending order and each match overwrites the value, so each maximum
    /// ends as the highest equip index of that subtype. For example, weapons at 101 and 105 give
    /// 105. Any record that is not an equip is ignored, and with no match a maximum stays 0.
    /// </summary>
    void SetMaxCount() {
        max_weapon_count = 0;
        max_armor_count = 0;
        foreach (KeyValuePair<int, ItemRecord> i in m_recordList) {
            if (eITEM_TYPE.equip != i.Value.type) {
                continue;
            }
            if ((int)eEQUIP.weapon == i.Value.subType) {
                max_weapon_count = i.Key;
            }
            else if ((int)eEQUIP.armor == i.Value.subType) {
                max_armor_count = i.Key;
            }
        }
    }
}
