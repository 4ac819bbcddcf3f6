/*
 * Extension methods on Transform: a recursive search for a descendant by name and a test for
 * whether a component is present.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public static class TransformExtensions
    {
        /// <summary>
        /// The first descendant named name: the children first, then their descendants in order.
        /// </summary>
        public static Transform FindDeepChild(this Transform parent, string name)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                if (parent.GetChild(i).name == name)
                {
                    return parent.GetChild(i);
                }
            }
            // It recurses only after every direct child has missed, and then goes child by child,
            // so a match deep under the first child wins over a grandchild under the second.
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform result = parent.GetChild(i).FindDeepChild(name);
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }

        public static bool HasComponent<T>(this Transform transform) where T : Component
        {
            return transform.GetComponent<T>() != null;
        }
    }
}
