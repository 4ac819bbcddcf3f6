using System;

namespace ZendaRa
{
    /// <summary>
    /// The store's answer to a purchase, posted as "iap_event".
    /// </summary>
    public class IapEventArgs : EventArgs
    {
        public bool Success;
        public string iapProductId;
    }
}
