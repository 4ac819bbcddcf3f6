/*
 * Builds one profile from each non-blank line of the Profile table and indexes them by Id.
 * Constructing each profile also reads or creates its save file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ZendaRa;

public class ProfileManager
{
    public static void GenerateData(out List<Profile> list, out Dictionary<string, Profile> dictionary)
    {
        list = new List<Profile>();
        dictionary = new Dictionary<string, Profile>();
        var tableDataPath = PathUtil.GetTableDataPath();
        var dataName = "Profile";
        var filePath = string.Format("{0}{1}", tableDataPath, dataName);
        TextAsset data = Resources.Load(filePath, typeof(TextAsset)) as TextAsset;
        var lines = data.text.Split("\n"[0]);
        foreach (var line in lines)
        {
            var lineTrim = line.Trim();
            if (lineTrim.Length > 0)
            {
                Profile t = new Profile(lineTrim);
                list.Add(t);
            }
        }

        // A duplicate Id throws ArgumentException here, after both profiles' save files have
        // already been touched.
        dictionary = list.ToDictionary(dd => dd.Id, dd => dd);
    }
}
