using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// The victim's side of a takedown: from isStartAss it plays the clip the player chose until
    /// AnimationBridgeForAnimator kills it.
    /// </summary>
    public class OpponentAssassinateMovement : AssassinateMovement
    {
        [HideInInspector]
        public bool isStartAss;

        public override bool WantsControl()
        {
            return CanTakeControl && isStartAss && character.Blood > 0;
        }

        public override void GainingControl()
        {
            character.SetVelocityX(0);
        }
    }
}
