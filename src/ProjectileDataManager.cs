/*
 * Loads the ProjectileData table from Resources and returns its rows in file order together with a
 * dictionary keyed by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ZendaRa;

public class ProjectileDataManager
{
    public static void GenerateData(out List<ProjectileData> list, out Dictionary<string, ProjectileData> dictionary)
    {
        list = new List<ProjectileData>();
        dictionary = new Dictionary<string, ProjectileData>();
        var tableDataPath = PathUtil.GetTableDataPath();
        var dataName = "ProjectileData";
        var filePath = string.Format("{0}{1}", tableDataPath, dataName);
        // If the table asset is missing, data is null and the split below throws.
        TextAsset data = Resources.Load(filePath, typeof(TextAsset)) as TextAsset;
        var lines = data.text.Split("\n"[0]);
        foreach (var line in lines)
        {
            // Trimming removes carriage returns and surrounding spaces, and lines left empty are
            // skipped.
            var lineTrim = line.Trim();
            if (lineTrim.Length > 0)
            {
                ProjectileData t = new ProjectileData(lineTrim);
                list.Add(t);
            }
        }

        // ToDictionary throws ArgumentException on a duplicate Id.
        dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
    }
}
