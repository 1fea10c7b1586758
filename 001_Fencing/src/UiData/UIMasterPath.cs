/*
 * Builds a dotted data path by joining MasterPath values up the hierarchy, recursing through the
 * nearest parent UIMasterPath.
 */
using System;
using UnityEngine;

namespace UiData
{
    [AddComponentMenu("NData/Master Path")]
    [Serializable]
    public class UIMasterPath : MonoBehaviour
    {
        public string MasterPath = string.Empty;

        public string GetFullPath()
        {
            var maspterContextParent = UIUtils.GetComponentInParentsExcluding<UIMasterPath>(gameObject);
            var parentPath = maspterContextParent == null ? string.Empty : maspterContextParent.GetFullPath();
            // Example: a parent full path "Game" and MasterPath "Player" give "Game.Player"; with
            // no parent, or an empty parent path, the result is just "Player".
            var path = string.IsNullOrEmpty(parentPath) ? MasterPath : (parentPath + "." + MasterPath);
            return path;
        }
    }

}
