/*
 * Boots the home scene: Init sets up the UIManager, clears the resource pool, pushes the main view
 * context and posts RESOURCES_LOAD_OVER.
 */
using System;
using UnityEngine;
using ZendaRa;

namespace ZendaRa
{
    public class HomeSceneManager : MonoBehaviour
    {
        public static HomeSceneManager Instance;

        public static EnterHomeSceneMode enterHomeSceneMode;

        void Awake()
        {
            // Assigning with = replaces any handlers already on loadEvent instead of adding to
            // them.
            ZendaRaFramework.Create("Prefab/Framework").loadEvent = LoadEventSuccess;
            Instance = this;
        }

        private void LoadEventSuccess(LoadEvenetType obj)
        {
            if (obj == LoadEvenetType.SUCCESS)
            {
                Init();
            }
        }

        private void OnDestroy()
        {
            // Clears the static handle so it does not keep pointing at a destroyed manager.
            Instance = null;
        }

        private void Start()
        {
            // Init runs from Start and again from LoadEventSuccess when loading reports SUCCESS.
            Init();
        }

        public void Init()
        {
            Singleton<UIManager>.Instance.Init();
            ResourceManager.Instance.ClearPool();
            // The push comes after the pool is cleared and before the notification, so listeners
            // find the main view already pushed.
            Singleton<ContextManager>.Instance.Push(new HomeSceneMainViewContext());
            Singleton<XJEventManager>.Instance.PostNotification("RESOURCES_LOAD_OVER", this, EventArgs.Empty);
        }

        void OnEnable()
        {

        }

        void OnDisable()
        {

        }
    }
}
