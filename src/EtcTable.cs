/*
 * Index-to-number pairs are filled either from sheet rows or from a packed .bytes resource read
 * through GarderioUtil, and WriteTable writes them back in the same packed layout. GetLong and
 * GetInt then read single values.
 */
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Single numbers by index (sheet columns index, value), kept in ascending index order.
/// </summary>
public class EtcTable {
    SortedDictionary<int, long> m_recordList = new SortedDictionary<int, long>();

    public EtcTable(string _filename) {
        GarderioUtil.ReadResFile(_filename, new GarderioUtil.ReadDataDelegate(ReadDataDelegate));
    }

    public EtcTable(List<Dictionary<string, string>> _data) {
        foreach (var i in _data) {
            // A row with no index cell, or one that does not convert, is stored under index 0.
            int index = Converter.Get<int>(i, "index", 0);
            // The first row of an index wins.
            if (m_recordList.ContainsKey(index)) {
                continue;
            }
            m_recordList.Add(index, Converter.Get<long>(i, "value", 0));
        }
    }

    public void WriteTable(string _filename) {
        GarderioUtil.WriteResFile(_filename, new GarderioUtil.WriteDataDelegate(WriteDataDelegate));
    }

    public void ReadDataDelegate(BinaryReader br) {
        // The layout is an Int32 count, then that many Int32 index and Int64 value pairs, matching
        // WriteDataDelegate. As with sheet rows, the first pair of an index wins.
        int count = br.ReadInt32();
        for (int i = 0; i < count; ++i) {
            int index = br.ReadInt32();
            long value = br.ReadInt64();
            if (m_recordList.ContainsKey(index)) {
                continue;
            }
            m_recordList.Add(index, value);
        }
    }

    public void WriteDataDelegate(BinaryWriter bw) {
        // Because SortedDictionary enumerates its keys in ascending order, the file lists indexes
        // in order.
        bw.Write(m_recordList.Count);

        foreach (KeyValuePair<int, long> i in m_recordList) {
            bw.Write(i.Key);
            bw.Write(i.Value);
        }
    }

    /// <summary>
    /// The value of that index, 0 when it is missing.
    /// </summary>
    public long GetLong(int _index) {
        long value;
        m_recordList.TryGetValue(_index, out value);
        return value;
    }

    public int GetInt(int _index) {
        return (int)GetLong(_index);
    }
}
