namespace ZendaRa.StrategyGameKit
{
    public class OpponentDeathMovement : DeathMovement
    {
        /// <summary>
        /// Character.Damage calls this with the hit that killed the opponent (null for a takedown).
        /// </summary>
        public void Dead(DamageInfo info)
        {
            damageInfo = info;
        }
    }
}
