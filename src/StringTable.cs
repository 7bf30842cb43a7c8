/*
 * Holds localized strings keyed by an integer index, filled either from a binary resource through
 * the read callback or from spreadsheet rows, and written back through the write callback in the
 * same count-then-records layout. GetText picks the string field that matches the current
 * language, which is taken lazily from the system language unless it is set explicitly.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class StringTable {
    /// <summary>
    /// Sorted by index, so WriteDataDelegate emits records in ascending index order; when two
    /// records share an index, the first one added is kept and later ones are skipped.
    /// </summary>
    SortedDictionary<int, StringRecord> m_recordList = new SortedDictionary<int, StringRecord>();
    SystemLanguage m_curlanguageType = SystemLanguage.Unknown;

    public StringTable( string _filename ) {
        GarderioUtil.ReadResFile( _filename, new GarderioUtil.ReadDataDelegate( ReadDataDelegate ) );
    }

    public StringTable(List<Dictionary<string, string>> _data) {
        m_recordList.Clear();
        foreach (var i in _data) {
            StringRecord record = new StringRecord(i);
            if (m_recordList.ContainsKey(record.index)) {
                continue;
            }
            m_recordList.Add(record.index, record);
        }
    }

    public SystemLanguage GetCurLanguageType()
    {
        // Unknown acts as "not chosen yet": the system language is read once and cached, and
        // setting Unknown later makes the next call read it again.
        if (m_curlanguageType == SystemLanguage.Unknown)
        {
            m_curlanguageType = Application.systemLanguage;
        }
        return m_curlanguageType;
    }

    //언어 변경 
    public void SetCurLanguageType( SystemLanguage _type )
    {
        if (m_curlanguageType == _type)
        {
            return;
        }
        m_curlanguageType = _type;
    }

    public void WriteTable(string _filename) {
        GarderioUtil.WriteResFile(_filename, new GarderioUtil.WriteDataDelegate(WriteDataDelegate));
    }

    public void ReadDataDelegate(BinaryReader br) {
        // Layout is an Int32 record count followed by that many records, the same layout
        // WriteDataDelegate produces.
        int count = br.ReadInt32();
        for (int i = 0; i < count; ++i) {
            StringRecord record = new StringRecord(br);
            if (m_recordList.ContainsKey(record.index)) {
                continue;
            }
            m_recordList.Add(record.index, record);
        }
    }

    public void WriteDataDelegate(BinaryWriter bw) {
        bw.Write(m_recordList.Count);

        foreach (KeyValuePair<int, StringRecord> i in m_recordList) {
            i.Value.Write(bw);
        }
    }

    public string GetText( int _index )
    {
		if( !m_recordList.ContainsKey( _index ) )
		{
			return "con't find  : " + GetType() + "[idx : " + _index;
        }
        // Languages other than the four listed, such as French, fall through to the English text.
        switch (GetCurLanguageType())
        {
            case SystemLanguage.English:
                return m_recordList[_index].strText_eng;
            case SystemLanguage.Japanese:
                return m_recordList[_index].strText_jap;
            case SystemLanguage.Korean:
                return m_recordList[_index].strText_kor;
            case SystemLanguage.Chinese:
                return m_recordList[_index].strText_cha;
        }
        return m_recordList[_index].strText_eng;
    }
}
