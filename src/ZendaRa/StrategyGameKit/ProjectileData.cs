/*
 * Serializable settings for one projectile type, stored by id in AttackDataConfig. attackValue and
 * attackValue2 are hidden from the inspector and set by other code.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    [System.Serializable]
    public class ProjectileData
    {

        public string id;
        public ProjectileType projectileType;//子弹类型
        public TargetType targetType;//子弹打击对象
        public ProjectileRotateType projectileRotateType;//子弹改变方向的时间
        public PassThroughType passThroughType;//穿透类型
        public Vector3 colliderStartOffset;//默认为0；子弹的偏移量:它是刚体的位置
        public BoxType boxType;
        public Vector2 boxSize;//刚体的尺度
        public float lauchAngle;
        public Vector3 particleStartOffset;//默认为0；子弹的偏移量：它是贴图的位置
        public float delayTime;
        public float distance;//子弹最长的限制距离
        public float speed;//子弹的初始速度
        public float parentShiftTime;//角色自身移动的时间
        public float parentShift;//角色自身移动的距离
        public string resourcePath;
        public string damageBoxs;
        public string toneName;
        public string launchEffectId;
        //外部传入的子弹值
        [HideInInspector]
        public float attackValue;
        [HideInInspector]
        //外部传入的子弹面积系数
        public float attackValue2;
        public int maxPassiveNum;//设置穿透对象的数量，是一个子弹操作的类型
    }
}
