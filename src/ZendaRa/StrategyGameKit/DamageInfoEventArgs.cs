/*
 * Event arguments wrapping a DamageInfo. UpdateDamageInfoEventArgs swaps the wrapped info so one
 * args object can be reused, and the parameterless constructor leaves it null.
 */
using UnityEngine;
using System;

namespace ZendaRa.StrategyGameKit
{
    public class DamageInfoEventArgs : EventArgs
    {
        public DamageInfoEventArgs()
        {
        }
        public DamageInfoEventArgs(DamageInfo damageInfo)
        {
            this.DamageInfo = damageInfo;
        }
        /// <summary>
        /// Gets the DamageInfo.
        /// </summary>
        public DamageInfo DamageInfo
        {
            get;
            protected set;
        }

        public virtual void UpdateDamageInfoEventArgs(DamageInfo damageInfo)
        {
            this.DamageInfo = damageInfo;
        }
    }
}
