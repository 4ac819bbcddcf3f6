namespace ZendaRa
{
    /// <summary>
    /// What a row stands for; tables give it as its number (IapProduct: NoAds is 2).
    /// </summary>
    public enum ZendaRaObjectType
    {
        None,
        Gold,
        NoAds,
    }
}
