/// <summary>
/// Holds no state or behaviour, and its only member is an empty constructor.
/// </summary>
public class GameDataUtil
{
    public GameDataUtil()
    {
    }
}
