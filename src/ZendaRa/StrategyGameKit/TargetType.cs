/*
 * Target kinds: Myself is zero and the default, and NearestOpponent is last, at four.
 */
namespace ZendaRa.StrategyGameKit 
{
	public enum TargetType 
	{
        Myself,
        Teammate,
        Opponent,
        All,
        NearestOpponent,
	}
}
