// Replacement of the maker's framework (PestelLib.Utils): FindInChildren, the first descendant with a name (depth
// first), or null.
using UnityEngine;

namespace PestelLib.Utils
{
    public static class TransformExtensions
    {
        public static Transform FindInChildren(this Transform transform, string name)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                var child = transform.GetChild(i);
                if (child.name == name)
                {
                    return child;
                }
                var found = child.FindInChildren(name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public static GameObject FindInChildren(this GameObject gameObject, string name)
        {
            var found = gameObject.transform.FindInChildren(name);
            return found != null ? found.gameObject : null;
        }
    }
}
