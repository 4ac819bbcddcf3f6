/// <summary>
/// Chapter is 0, the mode of a new game data asset.
/// </summary>
public enum GameMode
{
    Chapter,
}
