namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// The player's death; PlayerHurtBox hands it the killing hit.
    /// </summary>
    public class PlayerDeathMovement : DeathMovement
    {
    }
}
