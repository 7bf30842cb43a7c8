/*
 * Builds a shop row from a spreadsheet row keyed by column name or from packed binary, and writes
 * it back in the field order that the binary constructor reads.
 */
using System.Collections.Generic;
using System.IO;

/// <summary>
/// One shop row: the item it sells.
/// </summary>
public class ItemShopRecord {
    public int index;
    public int itemIdx;

    public ItemShopRecord(Dictionary<string, string> _data) {
        index = Converter.Get<int>(_data, "index", 0);
        itemIdx = Converter.Get<int>(_data, "itemIdx", 0);
    }

    public ItemShopRecord(BinaryReader br) {
        index = br.ReadInt32();
        itemIdx = br.ReadInt32();
    }

    /// <summary>
    /// The order here is the file format: index and then itemIdx, each as an Int32, matching the
    /// BinaryReader constructor.
    /// </summary>
    public void Write(BinaryWriter bw) {
        bw.Write(index);
        bw.Write(itemIdx);
    }

    public ItemRecord getItem { get { return XcSingleton<TableMgr>.Instance.itemTable.GetRecord(itemIdx); } }
}
