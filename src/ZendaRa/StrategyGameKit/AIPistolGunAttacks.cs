namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// An opponent's gun of AttackId 10001, the pistol; it fires through the first GunManager on "gebo".
    /// </summary>
    public class AIPistolGunAttacks : AIGunAttacks
    {
    }
}
