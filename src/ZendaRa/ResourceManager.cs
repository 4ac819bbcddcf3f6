using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Object pools keyed by name. A pooled object is free while it is inactive, so an object
    /// given back (or switched off by its user) is handed out again before a new one is made.
    /// </summary>
    public class ResourceManager : MonoBehaviour
    {
        public static ResourceManager Instance;

        private Dictionary<string, List<GameObject>> pools = new Dictionary<string, List<GameObject>>();

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Gives a free object of the pool poolName, or a new one: the prefab at the Resources
        /// path poolName, or, when newObject is set, an empty object carrying a component of type.
        /// </summary>
        public GameObject GetObjectFromPool(string poolName, bool autoActive, int initialPoolSize, Type type, bool newObject = false)
        {
            List<GameObject> pool;
            if (!pools.TryGetValue(poolName, out pool))
            {
                pool = new List<GameObject>(initialPoolSize);
                pools.Add(poolName, pool);
            }
            // Objects of a scene that was left are gone.
            pool.RemoveAll(o => o == null);
            GameObject obj = pool.Find(o => !o.activeSelf);
            if (obj == null)
            {
                if (newObject)
                {
                    obj = new GameObject(poolName);
                    obj.AddComponent(type);
                }
                else
                {
                    GameObject prefab = Resources.Load(poolName, typeof(GameObject)) as GameObject;
                    obj = Instantiate(prefab);
                    obj.name = prefab.name;
                }
                pool.Add(obj);
            }
            obj.SetActive(autoActive);
            return obj;
        }

        /// <summary>
        /// Switches the object off so its pool can hand it out again; destroy drops it instead.
        /// </summary>
        public void ReturnObjectToPool(GameObject obj, bool destroy)
        {
            if (destroy)
            {
                Destroy(obj);
                return;
            }
            obj.SetActive(false);
        }

        /// <summary>
        /// Destroys every pooled object and forgets the pools.
        /// </summary>
        public void ClearPool()
        {
            foreach (List<GameObject> pool in pools.Values)
            {
                foreach (GameObject obj in pool)
                {
                    if (obj != null)
                    {
                        Destroy(obj);
                    }
                }
            }
            pools.Clear();
        }
    }
}
