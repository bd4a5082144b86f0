/*
 * Null checks that use ReferenceEquals instead of Unity's overloaded ==. A destroyed Unity object
 * that is still referenced therefore counts as not null.
 */
using UnityEngine;
using UnityObject = UnityEngine.Object;

namespace CraftingDead
{
    public static class ExtensionForUnityObject
    {
        public static bool IsNotNull(this UnityObject unityObject)
        {
            return !ReferenceEquals(unityObject, null);
        }

        public static bool IsNull(this UnityObject unityObject)
        {
            return ReferenceEquals(unityObject, null);
        }
    }
}
