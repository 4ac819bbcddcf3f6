/*
 * Holds one row of the attack table. The constructor fills the fields from a single tab-separated
 * line by fixed column position, in the order the fields are declared.
 */
using System;
using System.Globalization;
using ZendaRa;

public class AttackData : ZendaRaObject
{
    public string Id;
    public string Name;
    public float AttackPower;
    public float Cd;
    public int BulletNum;
    public int BulletNumPerTime;
    public float BulletAngle;
    public float Coin;
    public string BulletName;
    public float BulletPower;
    public float KillPower;
    public int MaxBulletNum;
    public int ProduceBulletNum;
    public string AttackAudio;
    public string ChangeBulletAudio;
    public AttackData()
    {

    }
    /// <summary>
    /// Expects at least 15 tab-separated columns. Fewer columns throw IndexOutOfRangeException, and
    /// a non-numeric value in a number column throws FormatException.
    /// </summary>
    public AttackData(string line)
    {
        string[] strArray = line.Split('\t');

        this.Id = strArray[0];
        this.Name = strArray[1];
        // Float columns use the invariant culture, so "0.5" reads as one half whatever the device
        // locale. Int columns are parsed with int.Parse and its default culture.
        this.AttackPower = float.Parse(strArray[2], CultureInfo.InvariantCulture);
        this.Cd = float.Parse(strArray[3], CultureInfo.InvariantCulture);
        this.BulletNum = int.Parse(strArray[4]);
        this.BulletNumPerTime = int.Parse(strArray[5]);
        this.BulletAngle = float.Parse(strArray[6], CultureInfo.InvariantCulture);
        this.Coin = float.Parse(strArray[7], CultureInfo.InvariantCulture);
        this.BulletName = strArray[8];
        this.BulletPower = float.Parse(strArray[9], CultureInfo.InvariantCulture);
        this.KillPower = float.Parse(strArray[10], CultureInfo.InvariantCulture);
        this.MaxBulletNum = int.Parse(strArray[11]);
        this.ProduceBulletNum = int.Parse(strArray[12]);
        this.AttackAudio = strArray[13];
        this.ChangeBulletAudio = strArray[14];

    }

}
