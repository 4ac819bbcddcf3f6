using System.Collections.Generic;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 子弹的配置
    /// </summary>
    [System.Serializable]
    public class AttackDataConfig
    {
        public List<ProjectileData> projectileDataList;
        public Dictionary<string, ProjectileData> projectileDataDictionary;

        public List<DamageBoxData> damageBoxDataList;
        public Dictionary<string, DamageBoxData> damageBoxDataDictionary;

        public List<BuffData> buffDataList;
        public Dictionary<string, BuffData> buffDataDictionary;
        public void Init()
        {
        }
    }
}
