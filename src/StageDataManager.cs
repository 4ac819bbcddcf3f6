/*
 * Loads the StageData table from the Resources table folder and builds one StageData per non-blank
 * line. It returns the rows both in file order and keyed by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ZendaRa;

public class StageDataManager
{
    public static void GenerateData(out List<StageData> list, out Dictionary<string, StageData> dictionary)
    {
        list = new List<StageData>();
        dictionary = new Dictionary<string, StageData>();
        var tableDataPath = PathUtil.GetTableDataPath();
        var dataName = "StageData";
        var filePath = string.Format("{0}{1}", tableDataPath, dataName);
        TextAsset data = Resources.Load(filePath, typeof(TextAsset)) as TextAsset;
        var lines = data.text.Split("\n"[0]);
        foreach (var line in lines)
        {
            // Trim also drops a trailing carriage return, so a blank CRLF line is skipped.
            var lineTrim = line.Trim();
            if (lineTrim.Length > 0)
            {
                StageData t = new StageData(lineTrim);
                list.Add(t);
            }
        }

        // A repeated Id throws here, because ToDictionary refuses duplicate keys.
        dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
    }
}
