using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Makes each view once from its prefab (again when it was destroyed) under the scene's root
    /// object "Canvas", named as its prefab.
    /// </summary>
    public class UIManager : Singleton<UIManager>
    {
        private Dictionary<string, BaseView> views = new Dictionary<string, BaseView>();
        private Transform canvas;

        /// <summary>
        /// Starts the scene's UI afresh: no views, an empty view stack.
        /// </summary>
        public void Init()
        {
            foreach (BaseView view in views.Values)
            {
                if (view != null)
                {
                    Object.Destroy(view.gameObject);
                }
            }
            views.Clear();
            Singleton<ContextManager>.Instance.Clear();
            canvas = null;
        }

        internal BaseView GetSingleUI(UIType uiType)
        {
            BaseView view;
            if (!views.TryGetValue(uiType.Path, out view) || view == null)
            {
                GameObject go = Object.Instantiate(Resources.Load(uiType.Path, typeof(GameObject)) as GameObject);
                go.name = uiType.Name;
                go.transform.SetParent(GetCanvas(), false);
                view = go.GetComponent<BaseView>();
                views[uiType.Path] = view;
            }
            return view;
        }

        private Transform GetCanvas()
        {
            if (canvas == null)
            {
                GameObject go = GameObject.Find("Canvas");
                if (go == null)
                {
                    go = new GameObject("Canvas");
                }
                canvas = go.transform;
            }
            return canvas;
        }
    }
}
