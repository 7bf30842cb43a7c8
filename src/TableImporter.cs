using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using ExcelDataReader;
using UnityEngine;

/// <summary>
/// What the editor's table menu runs: reads every spreadsheet TableMgr names and packs the tables.
/// </summary>
public class TableImporter
{
    /// <summary>
    /// Hands every sheet's rows to its TableXlsData.load (first row = column names, fully empty rows
    /// skipped), then calls its save.
    /// </summary>
    public static void Import()
    {
        // .xls files use code pages that .NET does not carry by default.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

        foreach (TableXlsData xlsData in XcSingleton<TableMgr>.Instance.GetTableXlsData())
        {
            using (FileStream stream = File.Open(Application.dataPath + xlsData.xlsPath, FileMode.Open, FileAccess.Read))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    List<string> columns = null;
                    List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
                    while (reader.Read())
                    {
                        List<string> cells = new List<string>();
                        bool isEmpty = true;
                        for (int i = 0; i < reader.FieldCount; ++i)
                        {
                            string text = System.Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture).Trim();
                            isEmpty &= 0 == text.Length;
                            cells.Add(text);
                        }

                        if (null == columns)
                        {
                            columns = cells;
                            continue;
                        }
                        if (isEmpty)
                        {
                            continue;
                        }

                        Dictionary<string, string> row = new Dictionary<string, string>();
                        for (int i = 0; i < columns.Count && i < cells.Count; ++i)
                        {
                            if (0 != columns[i].Length)
                            {
                                row[columns[i]] = cells[i];
                            }
                        }
                        rows.Add(row);
                    }
                    xlsData.load(reader.Name, rows);
                }
                while (reader.NextResult());
            }
            xlsData.save();
        }
    }
}
