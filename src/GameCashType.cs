/// <summary>
/// The currency a drop pays in.
/// </summary>
public enum GameCashType
{
    Gold,
}
