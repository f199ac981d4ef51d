/*
 * Returns a GameObject's existing component of type T, adding a new one only when none is found.
 */
using UnityEngine;

namespace Tiled2Unity
{
    public static class GameObjectExtensions
    {
        public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
        {
            T ret = gameObject.GetComponent<T>();
            if (ret != null)
                return ret;

            return (gameObject.AddComponent<T>());
        }
    }
}
