using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Heals BuffData.value every interval seconds until the duration ends, then goes away.
    /// </summary>
    public class BuffCure : Buff
    {
        private float intervalTimer;

        void Update()
        {
            timer += Time.deltaTime;
            intervalTimer += Time.deltaTime;
            if (intervalTimer >= buffData.interval)
            {
                intervalTimer = 0;
                character.AddBlood(buffData.value);
            }
            if (timer >= buffData.duration)
            {
                Destroy(this);
            }
        }
    }
}
