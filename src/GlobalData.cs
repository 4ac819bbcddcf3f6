/*
 * Holds one global setting row: an Id and an integer TimeDelay, read from two tab-separated
 * columns.
 */
using System;
using ZendaRa;

public class GlobalData : ZendaRaObject
{
    public string Id;
    public int TimeDelay;
    public GlobalData()
    {

    }
    public GlobalData(string line)
    {
        string[] strArray = line.Split('\t');

        this.Id = strArray[0];
        this.TimeDelay = int.Parse(strArray[1]);
    }

}
