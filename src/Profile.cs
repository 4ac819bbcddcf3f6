/*
 * Holds one save profile. The constructor takes a tab-separated table row as defaults and then
 * either writes them to a protobuf file under the persistent data path or, if that file exists,
 * replaces them with the saved values. Every property setter stores its value and rewrites the
 * whole file at once, so the file always follows the last assignment. Changing an element inside
 * an array property does not save; only assigning a new array does.
 */
using System;
using System.Linq;
using Google.Protobuf;
using ZendaRa;

public class Profile : ZendaRaObject
{
    /// <summary>
    /// Fixed in the constructor from the table Id. Later changes to Id, or an Id read from the
    /// file, still write to this same file.
    /// </summary>
    private string filePath;
    private string _Id;
    public string Id
    {
        get { return _Id; }
        set
        {
            _Id = value;
            WriteToProtobuf();
        }
    }
    private string[] _HadWeaponId;
    public string[] HadWeaponId
    {
        get { return _HadWeaponId; }
        set
        {
            _HadWeaponId = value;
            WriteToProtobuf();
        }
    }
    private string[] _HadEquipId;
    public string[] HadEquipId
    {
        get { return _HadEquipId; }
        set
        {
            _HadEquipId = value;
            WriteToProtobuf();
        }
    }
    private string[] _WeaponId;
    public string[] WeaponId
    {
        get { return _WeaponId; }
        set
        {
            _WeaponId = value;
            WriteToProtobuf();
        }
    }
    private string[] _EquipId;
    public string[] EquipId
    {
        get { return _EquipId; }
        set
        {
            _EquipId = value;
            WriteToProtobuf();
        }
    }
    private string[] _ReceivedId;
    public string[] ReceivedId
    {
        get { return _ReceivedId; }
        set
        {
            _ReceivedId = value;
            WriteToProtobuf();
        }
    }
    private string _MainMissionProgress;
    public string MainMissionProgress
    {
        get { return _MainMissionProgress; }
        set
        {
            _MainMissionProgress = value;
            WriteToProtobuf();
        }
    }
    private string _BranchMissionProgress;
    public string BranchMissionProgress
    {
        get { return _BranchMissionProgress; }
        set
        {
            _BranchMissionProgress = value;
            WriteToProtobuf();
        }
    }
    private string[] _PropertyId;
    public string[] PropertyId
    {
        get { return _PropertyId; }
        set
        {
            _PropertyId = value;
            WriteToProtobuf();
        }
    }
    private int _Gold;
    public int Gold
    {
        get { return _Gold; }
        set
        {
            _Gold = value;
            WriteToProtobuf();
        }
    }
    private int _AdsCount;
    public int AdsCount
    {
        get { return _AdsCount; }
        set
        {
            _AdsCount = value;
            WriteToProtobuf();
        }
    }
    private string _MaxSceneId;
    public string MaxSceneId
    {
        get { return _MaxSceneId; }
        set
        {
            _MaxSceneId = value;
            WriteToProtobuf();
        }
    }

    private int _EndlessMaxKillNum;
    public int EndlessMaxKillNum
    {
        get { return _EndlessMaxKillNum; }
        set
        {
            _EndlessMaxKillNum = value;
            WriteToProtobuf();
        }
    }

    /// <summary>
    /// Leaves filePath unset. The setters write the file, so they need a profile built from a table
    /// row.
    /// </summary>
    public Profile()
    {

    }
    /// <summary>
    /// Needs 13 columns. Columns 1 to 5 and 8 are lists converted by TableUtil.LoadStringArray.
    /// </summary>
    public Profile(string line)
    {
        string[] strArray = line.Split('\t');

        // Backing fields are assigned directly because the setters would try to save before
        // filePath is set below.
        this._Id = strArray[0];
        this._HadWeaponId = TableUtil.LoadStringArray(strArray[1]);
        this._HadEquipId = TableUtil.LoadStringArray(strArray[2]);
        this._WeaponId = TableUtil.LoadStringArray(strArray[3]);
        this._EquipId = TableUtil.LoadStringArray(strArray[4]);
        this._ReceivedId = TableUtil.LoadStringArray(strArray[5]);
        this._MainMissionProgress = strArray[6];
        this._BranchMissionProgress = strArray[7];
        this._PropertyId = TableUtil.LoadStringArray(strArray[8]);
        this._Gold = int.Parse(strArray[9]);
        this._AdsCount = int.Parse(strArray[10]);
        this._MaxSceneId = strArray[11];
        this._EndlessMaxKillNum = int.Parse(strArray[12]);

        // Example: Id "0" gives the file Profile_0 in the persistent data folder.
        filePath = UnityEngine.Application.persistentDataPath + "/Profile_" + this.Id;

        // A first run saves the table defaults, and later runs load the saved file over them.
        if (!System.IO.File.Exists(filePath))
        {
            WriteToProtobuf();
        }
        else
        {
            ReadFromProtobuf();
        }
    }

    /// <summary>
    /// Throws if the file is missing or its bytes are not a valid ProfileLocalPB message. Fields
    /// are set directly, so loading does not trigger a save.
    /// </summary>
    public void ReadFromProtobuf()
    {
        LocalProto.ProfileLocalPB dto = LocalProto.ProfileLocalPB.Parser.ParseFrom(System.IO.File.ReadAllBytes(filePath));
        this._Id = dto.Id;
        this._HadWeaponId = TableUtil.LoadStringArray(dto.HadWeaponId);
        this._HadEquipId = TableUtil.LoadStringArray(dto.HadEquipId);
        this._WeaponId = TableUtil.LoadStringArray(dto.WeaponId);
        this._EquipId = TableUtil.LoadStringArray(dto.EquipId);
        this._ReceivedId = TableUtil.LoadStringArray(dto.ReceivedId);
        this._MainMissionProgress = dto.MainMissionProgress;
        this._BranchMissionProgress = dto.BranchMissionProgress;
        this._PropertyId = TableUtil.LoadStringArray(dto.PropertyId);
        this._Gold = dto.Gold;
        this._AdsCount = dto.AdsCount;
        this._MaxSceneId = dto.MaxSceneId;
        this._EndlessMaxKillNum = dto.EndlessMaxKillNum;
    }

    /// <summary>
    /// Called once per property assignment, so setting three properties writes the file three
    /// times.
    /// </summary>
    public void WriteToProtobuf()
    {
        LocalProto.ProfileLocalPB dto = new LocalProto.ProfileLocalPB();
        dto.Id = this._Id;
        // Arrays are stored as single strings through TableUtil.ToString and read back with
        // TableUtil.LoadStringArray.
        dto.HadWeaponId = TableUtil.ToString(this._HadWeaponId);
        dto.HadEquipId = TableUtil.ToString(this._HadEquipId);
        dto.WeaponId = TableUtil.ToString(this._WeaponId);
        dto.EquipId = TableUtil.ToString(this._EquipId);
        dto.ReceivedId = TableUtil.ToString(this._ReceivedId);
        dto.MainMissionProgress = this._MainMissionProgress;
        dto.BranchMissionProgress = this._BranchMissionProgress;
        dto.PropertyId = TableUtil.ToString(this._PropertyId);
        dto.Gold = this._Gold;
        dto.AdsCount = this._AdsCount;
        dto.MaxSceneId = this._MaxSceneId;
        dto.EndlessMaxKillNum = this._EndlessMaxKillNum;

        byte[] data;
        // The message is serialised into memory first, then WriteAllBytes replaces the whole file
        // in one call.
        using (var memoryStream = new System.IO.MemoryStream())
        {
            dto.WriteTo(memoryStream);
            data = memoryStream.ToArray();
        }
        System.IO.File.WriteAllBytes(filePath, data);
    }

}
