/*
 * Central store for every loaded table. Init fills each list and dictionary pair from its manager
 * and publishes this component as Instance. FightSceneManager reads stage, monster and profile
 * data through Instance, so Init must run before a fight starts.
 */
using System.Collections.Generic;
using UnityEngine;
using ZendaRa;

public class GameData : MonoBehaviour
{
    public static GameData Instance;

    public List<AttackData> attackDataList;
    public Dictionary<string, AttackData> attackDataDictionary;
    public List<GlobalData> globalDataList;
    public Dictionary<string, GlobalData> globalDataDictionary;
    public List<IapProduct> iapProductList;
    public Dictionary<string, IapProduct> iapProductDictionary;
    public List<ItemData> itemDataList;
    public Dictionary<string, ItemData> itemDataDictionary;
    public List<MonsterData> monsterDataList;
    public Dictionary<string, MonsterData> monsterDataDictionary;
    public List<Profile> profileList;
    public Dictionary<string, Profile> profileDictionary;
    public List<ProjectileData> projectileDataList;
    public Dictionary<string, ProjectileData> projectileDataDictionary;
    public List<StageData> stageDataList;
    public Dictionary<string, StageData> stageDataDictionary;

    /// <summary>
    /// Instance is set here rather than in Awake, so GameData.Instance stays null until Init runs.
    /// Loading profiles here also reads or creates each profile's save file on disk.
    /// </summary>
    public void Init()
    {
        Instance = this;

        AttackDataManager.GenerateData(out attackDataList, out attackDataDictionary);
        GlobalDataManager.GenerateData(out globalDataList, out globalDataDictionary);
        IapProductManager.GenerateData(out iapProductList, out iapProductDictionary);
        ItemDataManager.GenerateData(out itemDataList, out itemDataDictionary);
        MonsterDataManager.GenerateData(out monsterDataList, out monsterDataDictionary);
        ProfileManager.GenerateData(out profileList, out profileDictionary);
        ProjectileDataManager.GenerateData(out projectileDataList, out projectileDataDictionary);
        StageDataManager.GenerateData(out stageDataList, out stageDataDictionary);
    }
}
