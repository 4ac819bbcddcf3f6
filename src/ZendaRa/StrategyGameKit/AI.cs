using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// The brain of a computer-driven character. Character.Update calls Decide when the think
    /// timer elapses (every frame with thinkTime 0) and, between, when Sense reports a hit. A
    /// killed unit decides no more. Damaged and Killed take null for a takedown.
    /// </summary>
    public class AI : MonoBehaviour
    {
        public float thinkTime;
        protected Character character;
        private float thinkTimer;
        private bool isHit;
        private bool isKilled;

        public virtual void Init(Character character)
        {
            this.character = character;
        }

        public virtual bool UpdateTimer()
        {
            thinkTimer += Time.deltaTime;
            if (isKilled || thinkTimer < thinkTime)
            {
                return false;
            }
            thinkTimer = 0;
            return true;
        }

        public virtual bool Sense()
        {
            bool hit = isHit && !isKilled;
            isHit = false;
            return hit;
        }

        public virtual CharacterState Decide()
        {
            return character.State;
        }

        public virtual void Damaged(DamageInfo info)
        {
            isHit = true;
        }

        public virtual void Killed(DamageInfo info)
        {
            isKilled = true;
        }
    }
}
