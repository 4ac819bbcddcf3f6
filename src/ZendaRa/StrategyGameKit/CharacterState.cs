/*
 * Eight character states; Default, value zero, comes before Ground and Air.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit {
	public enum CharacterState {
		Default,
		Ground,
		Air,
		Jump,
		Damage,
		Dead,
		BeatUp,
		Crunch,
	}
}
