/*
 * Gives DamageType values a string form; AsString has only a default case, so every value returns
 * its enum name.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public static class DamageTypeExtension
    {
        public static string AsString(this DamageType type)
        {
            switch (type)
            {
                default:
                    {
                        return type.ToString();
                    }
            }
        }
    }
}
