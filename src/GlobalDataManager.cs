/*
 * Loads the GlobalData text table from Resources into a list in file order and a dictionary keyed
 * by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ZendaRa;

public class GlobalDataManager
{
    public static void GenerateData(out List<GlobalData> list, out Dictionary<string, GlobalData> dictionary)
    {
        list = new List<GlobalData>();
        dictionary = new Dictionary<string, GlobalData>();
        var tableDataPath = PathUtil.GetTableDataPath();
        var dataName = "GlobalData";
        var filePath = string.Format("{0}{1}", tableDataPath, dataName);
        TextAsset data = Resources.Load(filePath, typeof(TextAsset)) as TextAsset;
        // Splits on line feeds only. Trim then removes any carriage return, and blank lines
        // produce no row.
        var lines = data.text.Split("\n"[0]);
        foreach (var line in lines)
        {
            var lineTrim = line.Trim();
            if (lineTrim.Length > 0)
            {
                GlobalData t = new GlobalData(lineTrim);
                list.Add(t);
            }
        }

        // Two rows with the same Id make ToDictionary throw ArgumentException.
        dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
    }
}
