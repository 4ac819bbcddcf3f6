using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// An effect a damage box leaves on a character for BuffData.duration seconds.
    /// </summary>
    public class Buff : MonoBehaviour
    {
        protected BuffData buffData;
        protected Character character;
        protected float timer;

        public virtual void Init(BuffData buffData, Character character)
        {
            this.buffData = buffData;
            this.character = character;
            timer = 0;
        }
    }
}
