namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Straight is 0 and so is the default path type.
    /// </summary>
    public enum ProjectileType
    {
        /// <summary>
        /// 直线偏移
        /// </summary>
        Straight,

        /// <summary>
        /// 抛物线
        /// </summary>
        Curve,
    }
}
