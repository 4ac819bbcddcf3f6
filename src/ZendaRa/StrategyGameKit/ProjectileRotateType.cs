namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// None is 0, so a projectile with no rotate type set gets None.
    /// </summary>
    public enum ProjectileRotateType
    {
        /// <summary>
        /// 投射体无动画
        /// </summary>
        None,
        /// <summary>
        /// 投射体轨迹为正面，背面的支持
        /// </summary>
        Default,
    }
}
