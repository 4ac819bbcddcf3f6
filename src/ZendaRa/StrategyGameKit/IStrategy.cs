/*
 * Read-write stats for a strategy character: id, blood and max blood, side, defence, attack,
 * character data and sorting order. Every property has a setter, so any caller can change any of
 * them through the interface.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public interface IStrategy
    {
        //角色ID
        string CharacterId
        {
            get;
            set;
        }
        //最大生命值
        float MaxBlood
        {
            get;
            set;
        }
        //生命值
        float Blood
        {
            get;
            set;
        }
        /// <summary>
        /// Resolves to ZendaRa.StrategyGameKit.CharacterType, whose None, Player and Opponent
        /// values mark the side.
        /// </summary>
        CharacterType CharacterType
        {
            get;
            set;
        }
        /// <summary>
        /// 防御值
        /// </summary>
        float DefenceValue
        {
            get;
            set;
        }
        float AttackValue
        {
            get;
            set;
        }
        /// <summary>
        /// 角色数据
        /// </summary>
        CharacterData CharacterData
        {
            get;
            set;
        }
        /// <summary>
        /// 3D图层排序
        /// </summary>
        int SortingOrder
        {
            get;
            set;
        }
    }
}
