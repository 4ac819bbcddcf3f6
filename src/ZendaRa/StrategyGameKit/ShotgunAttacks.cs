namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// The player's shotgun, weapon 5 (ShotGunManager fires the spread).
    /// </summary>
    public class ShotgunAttacks : PistolAttacks
    {
    }
}
