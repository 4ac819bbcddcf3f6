namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// The player's two pistols, weapon 2 (SunchaGunManager fires the hands in turn).
    /// </summary>
    public class SunchaAttacks : PistolAttacks
    {
    }
}
