using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// An opponent draws its gun (replace_attackgun of OpponentAI.gunIndex) the first time its gun
    /// attack has the player; AnimationBridgeForAnimator calls FinishTakeOutGun after the clip and
    /// the monster's AttackInitDelay, and only then does it fire.
    /// </summary>
    public class OpponentTakeOutGunMovement : Movement
    {
        [HideInInspector]
        public bool isTakeOutGun;
        private bool isTakingOut;
        private OpponentAI ai;

        public override Movement Init(Character character)
        {
            base.Init(character);
            ai = GetComponent<OpponentAI>();
            return this;
        }

        public override AnimationState AnimationState
        {
            get { return AnimationState.replace_attackgun0 + ai.gunIndex; }
        }

        public override bool WantsControl()
        {
            AIGunAttacks gun = character.Attacks as AIGunAttacks;
            return CanTakeControl && !isTakeOutGun && (isTakingOut || (gun != null && gun.player != null));
        }

        public override void GainingControl()
        {
            isTakingOut = true;
            character.SetVelocityX(0);
        }

        public void FinishTakeOutGun()
        {
            isTakeOutGun = true;
            isTakingOut = false;
        }
    }
}
