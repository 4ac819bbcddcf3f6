namespace ZendaRa
{
    /// <summary>
    /// What a row stands for; tables give it as its number (IapProduct: NoAds is 1).
    /// </summary>
    public enum ZendaRaObjectType
    {
        None,
        NoAds,
    }
}
