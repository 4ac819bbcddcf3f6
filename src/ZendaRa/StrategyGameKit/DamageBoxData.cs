/*
 * Serializable settings for one damage box, stored by id in AttackDataConfig. CharacterHurtBox
 * reads the target shift values and targetEffectId from it.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    [System.Serializable]
    public class DamageBoxData
    {
        public string id;
        public float damageRate;
        //攻击的对象
        public TargetType targetType;
        //矩形盒子的类型：矩形
        public BoxType boxType;
        //攻击偏移的起点
        public Vector3 offset;
        //范围的大小：（防止没有伤害的虚空）
        public Vector2 boxSize;
        //击中时候的特效
        public string effectId;
        /// <summary>
        /// 击中时延时的时间
        /// </summary>
        public float effectDelayTime;
        //盒子的延时时间、持续时间
        public float delayTime;
        /// <summary>
        /// 持续时间
        /// </summary>
        public float duration;
        //攻击者进行动作的，而且是带动作的时间
        public float parentShiftTime;
        //攻击的位移距离
        public float parentShift;
        public bool canBlastUp;
        public float blastUpHeigh;
        //受击对象受到攻击会有的移动
        public float targetShiftTime;
        /// <summary>
        /// CharacterHurtBox pushes the target only when this is above zero, and passes
        /// targetShiftTime along with it.
        /// </summary>
        public float targetShift;
        public float targetHoldDuration;
        /// <summary>
        /// Played by CharacterHurtBox at the damage box's position and parented to the hit
        /// character.
        /// </summary>
        public string targetEffectId;
        //增益buff
        public string buffId;
        public string toneName;
        public int restoreEnergy;
    }
}
