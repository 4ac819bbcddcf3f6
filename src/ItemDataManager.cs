/*
 * Reads the ItemData table from Resources and builds one row per non-blank line, returned both as
 * a list and as a dictionary keyed by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ZendaRa;

public class ItemDataManager
{
    public static void GenerateData(out List<ItemData> list, out Dictionary<string, ItemData> dictionary)
    {
        list = new List<ItemData>();
        dictionary = new Dictionary<string, ItemData>();
        var tableDataPath = PathUtil.GetTableDataPath();
        var dataName = "ItemData";
        var filePath = string.Format("{0}{1}", tableDataPath, dataName);
        TextAsset data = Resources.Load(filePath, typeof(TextAsset)) as TextAsset;
        // Trim below strips carriage returns, so files with either line ending load the same rows.
        var lines = data.text.Split("\n"[0]);
        foreach (var line in lines)
        {
            var lineTrim = line.Trim();
            if (lineTrim.Length > 0)
            {
                ItemData t = new ItemData(lineTrim);
                list.Add(t);
            }
        }

        // A repeated Id makes ToDictionary throw ArgumentException.
        dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
    }
}
