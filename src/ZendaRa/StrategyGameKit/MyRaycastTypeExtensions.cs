/*
 * True only when every bit of type is set in container; a zero type always matches.
 */
namespace ZendaRa.StrategyGameKit
{
	/// <summary>
	/// 检测类型的扩展方法
	/// </summary>
	public static class MyRaycastTypeExtensions
	{
		public static bool Contains(this MyRaycastType container, MyRaycastType type)
		{
			if ((container & type) == type)
			{
				return true;
			}
			return false;
		}
	}
}
