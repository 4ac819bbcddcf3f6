/*
 * Four AI states, with thinging as value zero and the default.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit {
	public enum AIState {
		thinging,
		moving,
		attacking,
		stop,
	}
}
