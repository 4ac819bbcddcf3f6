namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// An opponent's gun of AttackId 10003, the MP5; it fires through the first GunManager on "gebo".
    /// </summary>
    public class AIMp5GunAttacks : AIGunAttacks
    {
    }
}
