using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// The fade between two scenes: an object kept across the load that lives for duration
    /// seconds; Instance is set while it runs.
    /// </summary>
    public class SMFadeTransition : MonoBehaviour
    {
        public static SMFadeTransition Instance;

        public float duration = 0.5f;

        public static void Play()
        {
            GameObject go = new GameObject("SMFadeTransition");
            DontDestroyOnLoad(go);
            Destroy(go, go.AddComponent<SMFadeTransition>().duration);
        }

        void Awake()
        {
            Instance = this;
        }

        void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }
    }
}
