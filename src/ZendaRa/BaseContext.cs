namespace ZendaRa
{
    /// <summary>
    /// One entry of the view stack: which view it shows.
    /// </summary>
    public class BaseContext
    {
        public UIType ViewType { get; private set; }

        public BaseContext(UIType viewType)
        {
            ViewType = viewType;
        }
    }
}
