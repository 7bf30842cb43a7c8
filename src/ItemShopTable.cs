/*
 * Loads shop rows from spreadsheet rows, or from a packed file through GarderioUtil, into a
 * SortedDictionary keyed by index, and can pack them back out. The packed form is an Int32 count
 * followed by each record in ascending index order, which is exactly what ReadDataDelegate
 * consumes.
 */
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Holds one shop row per index; getRecordList lists them in ascending index order.
/// </summary>
public class ItemShopTable {
    SortedDictionary<int, ItemShopRecord> m_recordList = new SortedDictionary<int, ItemShopRecord>();

    public ItemShopTable(string _filename) {
        GarderioUtil.ReadResFile(_filename, new GarderioUtil.ReadDataDelegate(ReadDataDelegate));
    }

    public ItemShopTable(List<Dictionary<string, string>> _data) {
        foreach (var i in _data) {
            ItemShopRecord record = new ItemShopRecord(i);
            // The first row of an index wins.
            if (m_recordList.ContainsKey(record.index)) {
                continue;
            }
            m_recordList.Add(record.index, record);
        }
    }

    /// <summary>
    /// This returns the live dictionary, so changes made through it alter what WriteDataDelegate
    /// packs.
    /// </summary>
    public SortedDictionary<int, ItemShopRecord> getRecordList { get { return m_recordList; } }

    public void WriteTable(string _filename) {
        GarderioUtil.WriteResFile(_filename, new GarderioUtil.WriteDataDelegate(WriteDataDelegate));
    }

    public void ReadDataDelegate(BinaryReader br) {
        int count = br.ReadInt32();
        for (int i = 0; i < count; ++i) {
            ItemShopRecord record = new ItemShopRecord(br);
            // As in the spreadsheet path, a repeated index in the file is dropped, so fewer
            // records than count may be kept.
            if (m_recordList.ContainsKey(record.index)) {
                continue;
            }
            m_recordList.Add(record.index, record);
        }
    }

    public void WriteDataDelegate(BinaryWriter bw) {
        // The kept count is written, so dropped duplicates are gone from a repacked file.
        bw.Write(m_recordList.Count);

        foreach (KeyValuePair<int, ItemShopRecord> i in m_recordList) {
            i.Value.Write(bw);
        }
    }
}
