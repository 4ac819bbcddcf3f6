using System;
using UnityEngine;
using ZendaRa.StrategyGameKit;

namespace ZendaRa
{
    /// <summary>
    /// The framework object: made once from its prefab and kept across scenes. It loads the
    /// tables and the profile, readies its data assets and reports the load once through
    /// loadEvent, in its Start, so a caller subscribing right after Create hears it.
    /// </summary>
    public class ZendaRaFramework : MonoBehaviour
    {
        private static ZendaRaFramework instance;

        public Action<LoadEvenetType> loadEvent;

        public ZendaRaData zendaRaData;
        public GunBloodGameData gunBloodGameData;
        public StrategyGameData strategyGameData;

        public static ZendaRaFramework Create(string prefabPath)
        {
            if (instance == null)
            {
                GameObject prefab = Resources.Load(prefabPath, typeof(GameObject)) as GameObject;
                GameObject go = Instantiate(prefab);
                go.name = prefab.name;
                DontDestroyOnLoad(go);
                instance = go.GetComponent<ZendaRaFramework>();
                instance.Load();
            }
            return instance;
        }

        private void Load()
        {
            GetComponent<GameData>().Init();
            zendaRaData.Init();
            gunBloodGameData.Init();
            strategyGameData.Init();
        }

        void Start()
        {
            if (loadEvent != null)
            {
                loadEvent(LoadEvenetType.SUCCESS);
            }
        }
    }
}
