using UnityEngine;

namespace ZendaRa.StrategyGameKit {
	/// <summary>
	/// Mp5攻击.
	/// </summary>	
	public class Mp5Attacks : PistolAttacks {
		/// <summary>
		/// 构造函数.
		/// </summary>		
		public Mp5Attacks() {
		} // end of Mp5Attacks()
	} // end of class Mp5Attacks
} // end of namespace ZendaRa.StrategyGameKit
