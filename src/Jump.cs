/// <summary>
/// Called when the jump control is touched.
/// </summary>
public delegate void Jump();
