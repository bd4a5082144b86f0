using UnityEngine;
using UnityObject = UnityEngine.Object;

namespace CraftingDead
{
    /// <summary>
    /// These checks use plain reference equality, skipping Unity's overloaded null test.
    /// </summary>
    public static class ExtensionForUnityObject
    {
        public static bool IsNotNull(this UnityObject exists)
        {
            // A destroyed Unity object whose reference is still held counts as not null here.
            return !ReferenceEquals(exists, null);
        }

        public static bool IsNull(this UnityObject exists)
        {
            return ReferenceEquals(exists, null);
        }
    }
}
