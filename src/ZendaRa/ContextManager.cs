using System.Collections.Generic;

namespace ZendaRa
{
    /// <summary>
    /// The stack of views: Push pauses the top view and enters the new one, drawn on top; Pop exits
    /// the top one and resumes the one below.
    /// </summary>
    public class ContextManager : Singleton<ContextManager>
    {
        private Stack<BaseContext> contextStack = new Stack<BaseContext>();

        public void Push(BaseContext nextContext)
        {
            if (contextStack.Count != 0)
            {
                BaseContext curContext = contextStack.Peek();
                Singleton<UIManager>.Instance.GetSingleUI(curContext.ViewType).OnPause(curContext);
            }
            contextStack.Push(nextContext);
            BaseView nextView = Singleton<UIManager>.Instance.GetSingleUI(nextContext.ViewType);
            nextView.transform.SetAsLastSibling();
            if (!nextView.isInitOnce)
            {
                nextView.isInitOnce = true;
                nextView.InitOnce(nextContext);
            }
            nextView.OnEnter(nextContext);
        }

        public void Pop()
        {
            if (contextStack.Count != 0)
            {
                BaseContext curContext = contextStack.Pop();
                Singleton<UIManager>.Instance.GetSingleUI(curContext.ViewType).OnExit(curContext);
            }
            if (contextStack.Count != 0)
            {
                BaseContext lastContext = contextStack.Peek();
                Singleton<UIManager>.Instance.GetSingleUI(lastContext.ViewType).OnResume(lastContext);
            }
        }

        public BaseContext PeekOrNull()
        {
            if (contextStack.Count != 0)
            {
                return contextStack.Peek();
            }
            return null;
        }

        /// <summary>
        /// Forgets every context (a new scene's UI starts empty).
        /// </summary>
        internal void Clear()
        {
            contextStack.Clear();
        }
    }
}
