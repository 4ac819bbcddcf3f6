/*
 * Holds one item row, read from six tab-separated columns by position.
 */
using System;
using System.Globalization;
using ZendaRa;

public class ItemData : ZendaRaObject
{
    public string Id;
    public string Name;
    public ItemType ItemObjectType;
    public int GunIndex;
    public int BulletNum;
    public float Health;
    public ItemData()
    {

    }
    public ItemData(string line)
    {
        string[] strArray = line.Split('\t');

        this.Id = strArray[0];
        this.Name = strArray[1];
        // The type column goes through float and int before the enum cast, so "2.0" gives enum
        // value 2.
        this.ItemObjectType = (ItemType)(int)float.Parse(strArray[2], CultureInfo.InvariantCulture);
        this.GunIndex = int.Parse(strArray[3]);
        this.BulletNum = int.Parse(strArray[4]);
        this.Health = float.Parse(strArray[5], CultureInfo.InvariantCulture);
    }

}
