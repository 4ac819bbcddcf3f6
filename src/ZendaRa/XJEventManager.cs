/*
 * Keeps one multicast EventHandler per event name and calls it synchronously, running the handlers
 * in the order they were added.
 */
using System;
using System.Collections.Generic;

namespace ZendaRa
{
    /// <summary>
    /// Named notifications: PostNotification calls every handler added under that name.
    /// </summary>
    public class XJEventManager : Singleton<XJEventManager>
    {
        private Dictionary<string, EventHandler> listeners = new Dictionary<string, EventHandler>();

        public void AddListener(string eventName, EventHandler handler)
        {
            EventHandler handlers;
            // For a new name, handlers stays null, and null + handler is just handler.
            listeners.TryGetValue(eventName, out handlers);
            listeners[eventName] = handlers + handler;
        }

        public void RemoveListener(string eventName, EventHandler handler)
        {
            EventHandler handlers;
            if (listeners.TryGetValue(eventName, out handlers))
            {
                // Removing the last handler stores null, which PostNotification skips; a handler
                // added twice runs twice and must be removed twice.
                listeners[eventName] = handlers - handler;
            }
        }

        public void PostNotification(string eventName, object sender, EventArgs args)
        {
            EventHandler handlers;
            if (listeners.TryGetValue(eventName, out handlers) && handlers != null)
            {
                handlers(sender, args);
            }
        }
    }
}
