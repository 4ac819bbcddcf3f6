/*
 * Parameterless void callback, so subscribers get no data with the call.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit {
	public delegate void NoBullet();
}
