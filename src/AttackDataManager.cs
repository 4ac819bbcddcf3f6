/*
 * Loads the AttackData text table from Resources and returns two views of it: a list of rows in
 * file order and a lookup keyed by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ZendaRa;

public class AttackDataManager
{
    public static void GenerateData(out List<AttackData> list, out Dictionary<string, AttackData> dictionary)
    {
        list = new List<AttackData>();
        dictionary = new Dictionary<string, AttackData>();
        var tableDataPath = PathUtil.GetTableDataPath();
        var dataName = "AttackData";
        var filePath = string.Format("{0}{1}", tableDataPath, dataName);
        // If no TextAsset exists at this path, data is null and the next line throws.
        TextAsset data = Resources.Load(filePath, typeof(TextAsset)) as TextAsset;
        var lines = data.text.Split("\n"[0]);
        foreach (var line in lines)
        {
            // Trim also strips the carriage return left by Windows line endings, and blank lines
            // are skipped.
            var lineTrim = line.Trim();
            if (lineTrim.Length > 0)
            {
                AttackData t = new AttackData(lineTrim);
                list.Add(t);
            }
        }

        // ToDictionary throws ArgumentException if two rows share an Id.
        dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
    }
}
