/*
 * A touch axis exposes one read-only float value.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public interface ITouchAxis
    {
        float Value { get; }
    }
}
