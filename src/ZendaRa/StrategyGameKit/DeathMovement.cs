using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Takes control for good once Blood is gone. The hit that killed decides the fall: die0
    /// when the attacker stood in front, die1 from behind; a death without one (a takedown)
    /// keeps the clip that was playing.
    /// </summary>
    public class DeathMovement : Movement
    {
        [HideInInspector]
        public DamageInfo damageInfo;
        private AnimationState deathState;

        public override AnimationState AnimationState
        {
            get { return deathState; }
        }

        public override bool WantsControl()
        {
            return CanTakeControl && character.Blood <= 0;
        }

        public override bool ForceMaintainControl()
        {
            return character.Blood <= 0;
        }

        public override void GainingControl()
        {
            character.SetVelocityX(0);
            if (damageInfo == null || damageInfo.AttackCharacter == null)
            {
                deathState = character.AnimationState;
                return;
            }
            float side = (damageInfo.AttackCharacter.transform.position.x - transform.position.x) * character.LastFacedDirection;
            deathState = side >= 0 ? AnimationState.die0 : AnimationState.die1;
        }
    }
}
