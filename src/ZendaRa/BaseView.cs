using System;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// A view that ContextManager drives: InitOnce the first time the object is used, then
    /// OnEnter, OnPause (another view on top), OnResume and OnExit.
    /// </summary>
    public class BaseView : MonoBehaviour
    {
        internal bool isInitOnce;

        public virtual void InitOnce(BaseContext context)
        {
        }

        public virtual void OnEnter(BaseContext context)
        {
        }

        public virtual void OnExit(BaseContext context)
        {
        }

        public virtual void OnPause(BaseContext context)
        {
        }

        public virtual void OnResume(BaseContext context)
        {
        }

        public void PushXJView(BaseContext context)
        {
            Singleton<ContextManager>.Instance.Push(context);
        }

        public void AddXJListener(string eventName, EventHandler handler)
        {
            Singleton<XJEventManager>.Instance.AddListener(eventName, handler);
        }

        public void RemoveXJListener(string eventName, EventHandler handler)
        {
            Singleton<XJEventManager>.Instance.RemoveListener(eventName, handler);
        }
    }
}
