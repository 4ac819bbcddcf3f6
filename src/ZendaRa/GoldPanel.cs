/*
 * Writes the first profile's gold into goldText at Start and each time ChangeDisplay runs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ZendaRa
{
    /// <summary>
    /// Shows the profile's gold in goldText.
    /// </summary>
    public class GoldPanel : MonoBehaviour
    {
        public Text goldText;

        void Start()
        {
            ChangeDisplay(null, null);
        }

        /// <summary>
        /// The signature matches EventHandler, so this method can be added as an event listener.
        /// </summary>
        public void ChangeDisplay(object sender, EventArgs args)
        {
            goldText.text = GameData.Instance.profileList[0].Gold + string.Empty;
        }
    }
}
