/// <summary>
/// Called when the bullets in a gun change.
/// </summary>
public delegate void ChangeBulletNum();
