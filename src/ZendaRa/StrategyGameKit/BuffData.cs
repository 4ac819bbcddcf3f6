/*
 * Serializable settings for one buff, looked up by id in AttackDataConfig's buff dictionary.
 */
using System;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    [Serializable]
    public class BuffData
    {
        public string id;
        public BuffType buffType;
        public float value;
        public float duration;
        public float interval;
        public string effectId;
        public int skillLevel;
    }
}
