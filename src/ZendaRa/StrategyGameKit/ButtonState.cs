/*
 * Button states as bits: DOWN is 1, HELD 2 and UP 4, and ANY, 7, covers all three.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit {
	public enum ButtonState {
		NONE = 0,
		DOWN = 1,
		HELD = 2,
		UP = 4,
		ANY = 7,
	}
}
