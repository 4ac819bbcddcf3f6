/*
 * One stage row, built from a tab-separated line: its id, an integer ads flag and its starting
 * weapon ids.
 */
using System;
using ZendaRa;

public class StageData : ZendaRaObject
{
    public string Id;
    public int IsAds;
    public string[] InitWeaponIds;
    public StageData()
    {

    }
    public StageData(string line)
    {
        // A line with fewer than three cells throws.
        string[] strArray = line.Split('\t');

        this.Id = strArray[0];
        this.IsAds = int.Parse(strArray[1]);
        this.InitWeaponIds = TableUtil.LoadStringArray(strArray[2]);
    }

}
