/*
 * Passes any message straight to Unity's Debug.Log.
 */
using UnityEngine;

namespace ZendaRa
{
    public static class Debugx
    {
        public static void Log(object message)
        {
            Debug.Log(message);
        }
    }
}
