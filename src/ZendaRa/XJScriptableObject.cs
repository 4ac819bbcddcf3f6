using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// A data asset that the framework readies once at start through Init.
    /// </summary>
    public class XJScriptableObject : ScriptableObject
    {
        public virtual void Init()
        {
        }
    }
}
