/*
 * Load outcomes: SUCCESS is zero and the default, and two error kinds follow.
 */
using UnityEngine;

namespace ZendaRa {
	public enum LoadEvenetType {
		SUCCESS,
		NETWORK_TIMEOUT,
		SERVER_ERROR,
	}
}
