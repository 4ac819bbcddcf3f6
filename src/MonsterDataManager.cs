/*
 * Loads the MonsterData table from Resources into rows in file order and a dictionary keyed by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ZendaRa;

public class MonsterDataManager
{
    public static void GenerateData(out List<MonsterData> list, out Dictionary<string, MonsterData> dictionary)
    {
        list = new List<MonsterData>();
        dictionary = new Dictionary<string, MonsterData>();
        var tableDataPath = PathUtil.GetTableDataPath();
        var dataName = "MonsterData";
        var filePath = string.Format("{0}{1}", tableDataPath, dataName);
        TextAsset data = Resources.Load(filePath, typeof(TextAsset)) as TextAsset;
        // Lines are split on line feeds, then trimmed so carriage returns and empty lines are
        // dropped.
        var lines = data.text.Split("\n"[0]);
        foreach (var line in lines)
        {
            var lineTrim = line.Trim();
            if (lineTrim.Length > 0)
            {
                MonsterData t = new MonsterData(lineTrim);
                list.Add(t);
            }
        }

        // CreateOpponent looks up monster ids in this dictionary. A duplicate Id throws
        // ArgumentException here.
        dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
    }
}
