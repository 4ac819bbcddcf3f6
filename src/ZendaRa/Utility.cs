/*
 * Static helpers that hand a URL to Application.OpenURL: the store page for this app, built from
 * its identifier, or a new mail to the given address.
 */
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Share, rate and mail, each opening its URL.
    /// </summary>
    public static class Utility
    {
        public static void Share()
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
        }

        public static void RateUs()
        {
            Application.OpenURL("market://details?id=" + Application.identifier);
        }

        public static void SendEmail(string address)
        {
            Application.OpenURL("mailto:" + address);
        }
    }
}
