/// <summary>
/// Normal is 0, the difficulty of a new game data asset.
/// </summary>
public enum StageDifficulty
{
    Normal,
}
