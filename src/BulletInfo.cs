/// <summary>
/// Holds a current bullet count for each of seven slots, all starting at zero.
/// </summary>
public class BulletInfo
{
    public int[] currentBulletNums = new int[7];
}
