/*
 * Loads stage records from spreadsheet rows or a packed file into a SortedDictionary keyed by
 * index, packs them back as an Int32 count followed by each record in ascending order, and looks
 * stages up by index. The row constructor and ReadDataDelegate both end in SetMaxStage, so the
 * static max_stage is rewritten on every load.
 */
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Holds one record per stage index in ascending order. max_stage is the last stage's index of the
/// table built or read last.
/// </summary>
public class StageTable {
    public static int max_stage;

    SortedDictionary<int, StageRecord> m_recordList = new SortedDictionary<int, StageRecord>();

    public StageTable(string _filename) {
        GarderioUtil.ReadResFile(_filename, new GarderioUtil.ReadDataDelegate(ReadDataDelegate));
    }

    public StageTable(List<Dictionary<string, string>> _data) {
        foreach (var i in _data) {
            StageRecord record = new StageRecord(i);
            // The first row of an index wins.
            if (m_recordList.ContainsKey(record.index)) {
                continue;
            }
            m_recordList.Add(record.index, record);
        }
        SetMaxStage();
    }

    public void WriteTable(string _filename) {
        GarderioUtil.WriteResFile(_filename, new GarderioUtil.WriteDataDelegate(WriteDataDelegate));
    }

    public void ReadDataDelegate(BinaryReader br) {
        int count = br.ReadInt32();
        for (int i = 0; i < count; ++i) {
            StageRecord record = new StageRecord(br);
            // A repeated index in the file is skipped, keeping the first.
            if (m_recordList.ContainsKey(record.index)) {
                continue;
            }
            m_recordList.Add(record.index, record);
        }
        SetMaxStage();
    }

    public void WriteDataDelegate(BinaryWriter bw) {
        bw.Write(m_recordList.Count);

        foreach (KeyValuePair<int, StageRecord> i in m_recordList) {
            i.Value.Write(bw);
        }
    }

    public StageRecord GetRecord(int _index) {
        StageRecord record;
        // An unknown stage index returns null.
        m_recordList.TryGetValue(_index, out record);
        return record;
    }

    /// <summary>
    /// The keys come out ascending, so the last one assigned is the largest. For example, keys 1, 2
    /// and 5 give 5. An empty table leaves 0.
    /// </summary>
    void SetMaxStage() {
        max_stage = 0;
        foreach (int i in m_recordList.Keys) {
            max_stage = i;
        }
    }
}
