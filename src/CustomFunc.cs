/*
 * Sorts a list of numeric strings in place, largest value first, parsing each pair with int.Parse,
 * which throws on any entry that is not an integer.
 */
using System.Collections.Generic;
using UnityEngine;

public class CustomFunc
{
    /// <summary>
    /// 大到小
    /// </summary>
    /// <param name="list"></param>
    public static void Sort(List<string> list) {
        for (int i = 0; i < list.Count; i++) {
            for(int j = i + 1; j < list.Count;j++)
            {
                int jl = int.Parse(list[i]) ;
                int jr = int.Parse(list[j]);
         
                // A swap whenever the earlier value is smaller leaves the maximum at position i,
                // e.g. ["3","10","7"] becomes ["10","3","7"] after i=0, then ["10","7","3"].
                if (jl < jr) {
                    string temp = list[j];
                    list[j] = list[i];
                    list[i] = temp;
                }
            }
          
        }
    }
}
