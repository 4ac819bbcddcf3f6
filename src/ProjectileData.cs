/*
 * Holds one projectile row: an Id and a Name from the first two tab-separated columns.
 */
using System;
using ZendaRa;

public class ProjectileData : ZendaRaObject
{
    public string Id;
    public string Name;
    public ProjectileData()
    {

    }
    public ProjectileData(string line)
    {
        string[] strArray = line.Split('\t');

        this.Id = strArray[0];
        this.Name = strArray[1];
    }

}
