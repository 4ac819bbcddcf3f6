/// <summary>
/// Called when the bullets a gun carries in all change.
/// </summary>
public delegate void ChangeMaxBulletNum();
