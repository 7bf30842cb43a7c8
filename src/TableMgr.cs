/*
 * Owns the five game data tables and loads them either from binary resources under Table/ or from
 * spreadsheet sheets handed in by name. Spreadsheet import goes through the single TableXlsData
 * entry from GetTableXlsData, whose load callback is Load_xls and whose save callback writes every
 * table back to its binary resource.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

public class TableXlsData
{
    /// <summary>
    /// Called once per sheet, with the sheet name and its rows as string dictionaries.
    /// </summary>
    public delegate void LoadType(string _sheetName, List< Dictionary< string, string > > _data);

    public string xlsPath;
    public LoadType load;
    public UnityAction save;

    public TableXlsData(string _path, LoadType _load, UnityAction _save )
    {
        xlsPath = _path;
        load = _load;
        save = _save;
    }
}
                                                                  
public class TableMgr : XcSingleton<TableMgr> {
    public bool isLoad;
    public StringTable          stringTable;
    public ItemTable            itemTable;
    public StageTable           stageTable;
    public EtcTable             etcTable;
    public ItemShopTable        itemShopTable;

    /// <summary>
    /// Guarded by isLoad so repeated calls load only once; Load also sets the flag itself.
    /// </summary>
    public void CheckLoad() {
        if (isLoad) {
            return;
        }
        Load();
        isLoad = true;
    }

    public void Load() {
        stringTable = new StringTable("Table/StringTable");
        itemTable = new ItemTable("Table/ItemTable");
        stageTable = new StageTable("Table/StageTable");
        etcTable = new EtcTable("Table/EtcTable");
        itemShopTable = new ItemShopTable("Table/ItemShopTable");
        isLoad = true;
    }

    public void Save_xls()
    {
        // Every table must already exist, from Load or Load_xls, since each one is written without
        // a null check.
        stringTable.WriteTable("Table/StringTable");
        itemTable.WriteTable("Table/ItemTable");
        stageTable.WriteTable("Table/StageTable");
        etcTable.WriteTable("Table/EtcTable");
        itemShopTable.WriteTable("Table/ItemShopTable");
    }

    public void Load_xls(string _sheetName, List<Dictionary<string, string>> _data)
    {
        // Names are compared case-insensitively, so "stringtable" also matches; a sheet with any
        // other name is ignored and leaves the tables unchanged.
        if( 0 == string.Compare( _sheetName, "StringTable", true ) )
        {
            stringTable = new StringTable(_data);
        }
        else if( 0 == string.Compare( _sheetName, "ItemTable", true ) )
        {
            itemTable = new ItemTable(_data);
        }
        else if (0 == string.Compare(_sheetName, "EtcTable", true))
        {
            etcTable = new EtcTable(_data);
        }
        else if (0 == string.Compare(_sheetName, "StageTable", true))
        {
            stageTable = new StageTable(_data);
        }
        else if (0 == string.Compare(_sheetName, "ItemShopTable", true))
        {
            itemShopTable = new ItemShopTable(_data);
        }
    }

    public List<TableXlsData> GetTableXlsData()
    {
        List<TableXlsData> dataList = new List<TableXlsData>();
        dataList.Add(new TableXlsData("/../data.xls", Load_xls, Save_xls ));
        return dataList;
    }
}
