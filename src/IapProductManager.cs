/*
 * Loads the IapProduct table from Resources as tab-separated lines and returns the rows in file
 * order plus a lookup by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ZendaRa;

public class IapProductManager
{
    public static void GenerateData(out List<IapProduct> list, out Dictionary<string, IapProduct> dictionary)
    {
        list = new List<IapProduct>();
        dictionary = new Dictionary<string, IapProduct>();
        var tableDataPath = PathUtil.GetTableDataPath();
        var dataName = "IapProduct";
        var filePath = string.Format("{0}{1}", tableDataPath, dataName);
        // When no TextAsset is found at the path, data is null and reading its text throws.
        TextAsset data = Resources.Load(filePath, typeof(TextAsset)) as TextAsset;
        var lines = data.text.Split("\n"[0]);
        foreach (var line in lines)
        {
            var lineTrim = line.Trim();
            if (lineTrim.Length > 0)
            {
                IapProduct t = new IapProduct(lineTrim);
                list.Add(t);
            }
        }

        // ToDictionary throws ArgumentException if an Id repeats.
        dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
    }
}
