namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// An opponent's gun of AttackId 10005, the shotgun; it fires through the first GunManager on "gebo".
    /// </summary>
    public class AIShotGunAttacks : AIGunAttacks
    {
    }
}
