using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Shows effect prefabs (Resources/Prefab/Effect/&lt;id&gt;), each gone after lifeTime seconds.
    /// </summary>
    public class ParticleManager : Singleton<ParticleManager>
    {
        private const string EFFECT_PATH = "Prefab/Effect/";

        public float lifeTime = 1f;

        /// <summary>
        /// Places the effect at position under parent (null: at the root). With faceDirection it
        /// faces direction (1 right, -1 left) in the world. An id without a prefab shows
        /// nothing and gives null.
        /// </summary>
        public GameObject PlayEffect(string id, Vector3 position, Transform parent, int direction, bool faceDirection = true)
        {
            GameObject prefab = Resources.Load(EFFECT_PATH + id, typeof(GameObject)) as GameObject;
            if (prefab == null)
            {
                return null;
            }
            GameObject effect = Object.Instantiate(prefab);
            effect.name = prefab.name;
            effect.transform.position = position;
            if (faceDirection)
            {
                Vector3 scale = effect.transform.localScale;
                scale.x = Mathf.Abs(scale.x) * (direction < 0 ? -1 : 1);
                effect.transform.localScale = scale;
            }
            // Parented keeping its world place and facing.
            effect.transform.SetParent(parent, true);
            Object.Destroy(effect, lifeTime);
            return effect;
        }
    }
}
