/*
 * Asset holding the game's data blocks. Init publishes it as the static Instance and then
 * initializes the profile, character config and attack config in that order.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 策略游戏必备数据
    /// </summary>
    public class StrategyGameData : ScriptableObject
    {
        public static StrategyGameData Instance;
        public StrategyGameProfile profile;
        public CharacterDataConfig characterDataConfig;
        public AttackDataConfig attackDataConfig;
        public List<CharacterComposeData> characterComposeDataList;
        
        public void Init()
        {
            Instance = this;
            profile.Init();
            characterDataConfig.Init();
            attackDataConfig.Init();
        }
    }
}
