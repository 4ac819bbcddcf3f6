/*
 * Raycast directions as bits: FOOT is 4, HEAD 8, SIDES 3, and ALL and ANY 15.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit {
	public enum MyRaycastType
    {
        NONE = 0,
        SIDE_LEFT,
        SIDE_RIGHT,
        FOOT=2<<1,
        HEAD = 2 << 2,
        SIDES = SIDE_LEFT | SIDE_RIGHT,
        ALL = SIDES | FOOT | HEAD,
        ANY = ALL
	}
}
