/*
 * Home scene entry modes; the lowercase none comes last, with value five.
 */
using UnityEngine;

namespace ZendaRa {
	public enum EnterHomeSceneMode {
		HomeView_character,
		ChooseModeView,
		HomeView_gun,
		HomeView_helmet,
		HomeView_Map,
		none,
	}
}
