/*
 * Three handle types: DoubleHand is zero, followed by LeftHand and RightHand.
 */
namespace ZendaRa.StrategyGameKit {
	public enum GunHandleType {
		DoubleHand,
		LeftHand,
		RightHand,
	}
}
