namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// None is 0, so a character with no assigned camp belongs to neither Player nor Opponent.
    /// </summary>
    public enum CharacterType
    {
        /// <summary>
        /// 无阵营
        /// </summary>
        None,
        /// <summary>
        /// 玩家阵营
        /// </summary>
        Player,
        /// <summary>
        /// 敌军阵营
        /// </summary>
        Opponent,
    }
}
