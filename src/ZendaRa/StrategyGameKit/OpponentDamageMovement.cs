using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class OpponentDamageMovement : DamageMovement
    {
        /// <summary>
        /// True while a hit holds the opponent.
        /// </summary>
        [HideInInspector]
        public bool isStart;

        public override bool WantsControl()
        {
            isStart = base.WantsControl();
            return isStart;
        }
    }
}
