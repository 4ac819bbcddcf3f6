using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Base of the components whose objects ResourceManager hands out and takes back.
    /// </summary>
    public class PoolObject : MonoBehaviour
    {
    }
}
