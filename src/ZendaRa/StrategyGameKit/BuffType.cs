/*
 * Buff kinds: None is zero, followed by Cure, Frozen and Dizzy.
 */
namespace ZendaRa.StrategyGameKit {
	public enum BuffType {
        None,
        Cure,
        Frozen,
        Dizzy,
	}
}
