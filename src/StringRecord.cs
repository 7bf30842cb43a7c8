/*
 * Builds a four-language string row from a spreadsheet row or from packed binary, and writes it
 * back in the order that the binary constructor reads: an Int32 index, then the four texts using
 * BinaryWriter's length-prefixed string form.
 */
using System.Collections.Generic;
using System.IO;

/// <summary>
/// One string in four languages. The column names of the sheet are the field names.
/// </summary>
public class StringRecord {
    public int index;
    public string strText_kor;
    public string strText_eng;
    public string strText_jap;
    public string strText_cha;

    public StringRecord(Dictionary<string, string> _data) {
        index = Converter.Get<int>(_data, "index", 0);
        strText_kor = Converter.Get<string>(_data, "strText_kor", string.Empty);
        strText_eng = Converter.Get<string>(_data, "strText_eng", string.Empty);
        strText_jap = Converter.Get<string>(_data, "strText_jap", string.Empty);
        strText_cha = Converter.Get<string>(_data, "strText_cha", string.Empty);
    }

    public StringRecord(BinaryReader br) {
        index = br.ReadInt32();
        strText_kor = br.ReadString();
        strText_eng = br.ReadString();
        strText_jap = br.ReadString();
        strText_cha = br.ReadString();
    }

    /// <summary>
    /// BinaryWriter.Write(string) throws ArgumentNullException on null, so every text must be set
    /// before packing.
    /// </summary>
    public void Write(BinaryWriter bw) {
        bw.Write(index);
        bw.Write(strText_kor);
        bw.Write(strText_eng);
        bw.Write(strText_jap);
        bw.Write(strText_cha);
    }
}
