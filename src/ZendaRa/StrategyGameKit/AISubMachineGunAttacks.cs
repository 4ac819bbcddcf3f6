namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// An opponent's gun of AttackId 10006, the submachine gun; it fires through the first GunManager on "gebo".
    /// </summary>
    public class AISubMachineGunAttacks : AIGunAttacks
    {
    }
}
