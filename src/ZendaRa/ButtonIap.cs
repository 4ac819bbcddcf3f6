using UnityEngine;
using UnityEngine.UI;

namespace ZendaRa
{
    /// <summary>
    /// Sits on a Button: a click buys its product from the store and posts the answer as
    /// "iap_event" with IapEventArgs.
    /// </summary>
    public class ButtonIap : MonoBehaviour
    {
        private IapProduct product;

        public void Init(IapProduct iapProduct)
        {
            product = iapProduct;
            GetComponent<Button>().onClick.AddListener(Buy);
        }

        private void Buy()
        {
            PluginManager.Instance.Purchase(product.IapKey, success =>
            {
                IapEventArgs args = new IapEventArgs();
                args.Success = success;
                args.iapProductId = product.Id;
                Singleton<XJEventManager>.Instance.PostNotification("iap_event", this, args);
            });
        }
    }
}
