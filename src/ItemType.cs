/// <summary>
/// ItemData's column gives it as a number: Gun 0, BulletNum 1, Health 2.
/// </summary>
public enum ItemType
{
    Gun,
    BulletNum,
    Health,
}
