namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Projectile is 0, the default prop kind.
    /// </summary>
    public enum PropType
    {
        /// <summary>
        /// 投射物
        /// </summary>
        Projectile,

        /// <summary>
        /// 伤害体
        /// </summary>
        DamageBox,

        /// <summary>
        /// 枪械
        /// </summary>
        Gun
    }
}
