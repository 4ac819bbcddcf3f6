namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 枪械类型
    /// </summary>
    public enum GunHandStyle
    {
        /// <summary>
        /// 单枪
        /// </summary>
        SimpleOneGun =0,

        /// <summary>
        /// 双枪
        /// </summary>
        SimpleTwoGun=1,

        /// <summary>
        /// 双手单枪
        /// </summary>
        DoubleHandOneGun=2,
    }
}
