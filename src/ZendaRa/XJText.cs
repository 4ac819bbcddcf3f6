using UnityEngine;
using UnityEngine.UI;

namespace ZendaRa
{
    /// <summary>
    /// Sets the Text on its object, localized by id or as given.
    /// </summary>
    public class XJText : MonoBehaviour
    {
        public void ChangeLocalizationText(string id)
        {
            GetComponent<Text>().ChangeLocalizationText(id);
        }

        public void ChangeText(string content)
        {
            GetComponent<Text>().text = content;
        }
    }
}
