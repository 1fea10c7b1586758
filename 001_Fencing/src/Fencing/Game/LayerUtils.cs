using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// Puts an object and everything under it on one layer (given by index or by name), so that
    /// the camera drawing that layer draws all of it.
    /// </summary>
    public static class LayerUtils
    {
        public static void ChangeLayersRecursively(this Transform root, int layer)
        {
            root.gameObject.layer = layer;
            for (var i = 0; i < root.childCount; i++)
            {
                ChangeLayersRecursively(root.GetChild(i), layer);
            }
        }

        public static void ChangeLayersRecursively(this Transform root, string layerName)
        {
            ChangeLayersRecursively(root, LayerMask.NameToLayer(layerName));
        }

        public static void ChangeLayersRecursively(this GameObject root, int layer)
        {
            ChangeLayersRecursively(root.transform, layer);
        }

        public static void ChangeLayersRecursively(this GameObject root, string layerName)
        {
            ChangeLayersRecursively(root.transform, LayerMask.NameToLayer(layerName));
        }
    }
}
