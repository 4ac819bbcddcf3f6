/*
 * Turns the serialized lists of projectile, damage box and buff settings into dictionaries keyed
 * by id, so entries can be looked up by id once Init has run.
 */
using System.Collections.Generic;
using System.Linq;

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
            // ToDictionary throws on a duplicate or null id, and on a null list.
            projectileDataDictionary = projectileDataList.ToDictionary(pd => pd.id, pd => pd);
            damageBoxDataDictionary = damageBoxDataList.ToDictionary(dd => dd.id, dd => dd);
            buffDataDictionary = buffDataList.ToDictionary(bd => bd.id, bd => bd);
        }
    }
}
