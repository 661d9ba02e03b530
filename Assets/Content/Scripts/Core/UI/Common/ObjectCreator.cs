/*
 * Makes a copy of a prefab under a parent and gives back the copy's component of the prefab's
 * type.
 */
using UnityEngine;

namespace Assets.Content.Scripts.Core.UI.Common
{
    public static class ObjectCreator<T> where T : Component
    {
        public static T CreateObjectWithComponent(T prefab, Transform parent)
        {
            T copy = Object.Instantiate(prefab);
            copy.transform.parent = parent;
            return copy;
        }
    }
}
