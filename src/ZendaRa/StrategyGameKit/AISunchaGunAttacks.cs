namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// An opponent's gun of AttackId 10002, the two pistols; it fires through the first GunManager on "gebo".
    /// </summary>
    public class AISunchaGunAttacks : AIGunAttacks
    {
    }
}
