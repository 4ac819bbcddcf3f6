/// <summary>
/// Static D accepts any object and ignores it, so calls have no effect.
/// </summary>
public class d
{
    public static void D(object msg)
    {
    }
}
