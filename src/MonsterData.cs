/*
 * Holds one monster row, filled from eleven tab-separated columns by position. FightSceneManager
 * looks rows up by Id to spawn opponents.
 */
using System;
using System.Globalization;
using ZendaRa;
using UnityEngine;

public class MonsterData : ZendaRaObject
{
    public string Id;
    public string Name;
    public string AttackId;
    public float Health;
    public float Coin;
    public float AttackInitDelay;
    public float AttackLastTime;
    public float DelayTimePerWave;
    /// <summary>
    /// Kept as the raw column text, not parsed as a number.
    /// </summary>
    public string MoveSpeed;
    public string[] DropItem;
    public string ModelId;
    public MonsterData()
    {

    }
    public MonsterData(string line)
    {
        string[] strArray = line.Split('\t');

        this.Id = strArray[0];
        this.Name = strArray[1];
        this.AttackId = strArray[2];
        this.Health = float.Parse(strArray[3], CultureInfo.InvariantCulture);
        this.Coin = float.Parse(strArray[4], CultureInfo.InvariantCulture);
        this.AttackInitDelay = float.Parse(strArray[5], CultureInfo.InvariantCulture);
        this.AttackLastTime = float.Parse(strArray[6], CultureInfo.InvariantCulture);
        this.DelayTimePerWave = float.Parse(strArray[7], CultureInfo.InvariantCulture);
        this.MoveSpeed = strArray[8];
        // The list is produced by TableUtil.LoadStringArray from a single column.
        this.DropItem = TableUtil.LoadStringArray(strArray[9]);
        // CreateOpponent loads the prefab "opponent" + ModelId, so this must match a prefab name.
        this.ModelId = strArray[10];
    }

}
