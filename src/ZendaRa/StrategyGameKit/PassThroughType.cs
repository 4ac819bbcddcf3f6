namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 穿透类型，当穿透体第一次碰撞到的是可穿透的物体时，类型起效
    /// </summary>
    public enum PassThroughType
    {
        /// <summary>
        /// 非穿透
        /// </summary>
        NotPass,

        /// <summary>
        /// 穿透后，有伤害
        /// </summary>
        DamagePass,

        /// <summary>
        /// 穿透后，无伤害
        /// </summary>
        NoDamagePass,
    }
}
