/*
 * Ten language codes, with EN as value zero and therefore the default.
 */
using UnityEngine;

namespace ZendaRa {
	public enum LanguageType {
		EN,
		CN,
		FR,
		GE,
		IT,
		RU,
		SP,
		PT,
		TA,
		TK,
	}
}
