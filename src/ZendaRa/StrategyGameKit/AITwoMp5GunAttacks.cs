namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// An opponent's gun of AttackId 10004, the two MP5s; it fires through the first GunManager on "gebo".
    /// </summary>
    public class AITwoMp5GunAttacks : AIGunAttacks
    {
    }
}
