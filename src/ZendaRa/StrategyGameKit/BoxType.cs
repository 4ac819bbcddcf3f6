/*
 * Two box shapes: Circle, which is zero and the default, and Square.
 */
namespace ZendaRa.StrategyGameKit {
	public enum BoxType {
		Circle,
		Square,
	}
}
