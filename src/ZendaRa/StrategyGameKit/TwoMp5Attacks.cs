namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// The player's two MP5s, weapon 4 (TwoMp5GunManager fires the hands in turn).
    /// </summary>
    public class TwoMp5Attacks : PistolAttacks
    {
    }
}
