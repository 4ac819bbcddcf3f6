/*
 * Caches the name of each AnimationState value once, so AsString returns it with a dictionary
 * lookup instead of calling Enum.GetName each time.
 */
using System;
using System.Collections.Generic;

namespace ZendaRa.StrategyGameKit
{
    public static class AnimationStateExtensions
    {
        private static Dictionary<int, string> animationStatesAsStrings;

        static AnimationStateExtensions()
        {
            animationStatesAsStrings = new Dictionary<int, string>();
            foreach (AnimationState state in Enum.GetValues(typeof(AnimationState)))
            {
                animationStatesAsStrings.Add((int) state, Enum.GetName(typeof(AnimationState), state));
            }
        }
        
        public static string AsString(this AnimationState state)
        {
            // A value cast from an integer that no enum member has throws KeyNotFoundException.
            return animationStatesAsStrings[(int) state];
        }
    }
}
