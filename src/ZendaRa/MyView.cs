namespace ZendaRa
{
    /// <summary>
    /// Base of the game's dialogs; each shows, hides or destroys itself in its own overrides.
    /// </summary>
    public class MyView : BaseView
    {
    }
}
