using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// A hit that leaves the character alive (its Blood fell) holds it still for damageTime,
    /// showing what it showed.
    /// </summary>
    public class DamageMovement : Movement
    {
        public float damageTime = 0.2f;
        protected float damageTimer;
        private float lastBlood;

        public override Movement Init(Character character)
        {
            base.Init(character);
            lastBlood = character.Blood;
            return this;
        }

        public override AnimationState AnimationState
        {
            get { return character.AnimationState; }
        }

        public override bool WantsControl()
        {
            if (character.Blood < lastBlood && character.Blood > 0)
            {
                damageTimer = damageTime;
            }
            lastBlood = character.Blood;
            return CanTakeControl && damageTimer > 0;
        }

        public override void DoMove()
        {
            character.SetVelocityX(0);
            damageTimer -= TimeManager.FrameTime;
        }
    }
}
