using PestelLib.Localization;
using UnityEngine;

namespace UiData
{
    public static class UIUtils
    {
        /// <summary>
        /// The first T on the object itself or on its nearest parent that has one.
        /// </summary>
        public static T GetComponentInParents<T>(GameObject gameObject) where T : Component
        {
            for (var t = gameObject.transform; t != null; t = t.parent)
            {
                var component = t.GetComponent<T>();
                if (component != null)
                {
                    return component;
                }
            }
            return null;
        }

        /// <summary>
        /// Like GetComponentInParents, but the object itself is skipped.
        /// </summary>
        public static T GetComponentInParentsExcluding<T>(GameObject gameObject) where T : Component
        {
            var parent = gameObject.transform.parent;
            return parent == null ? null : GetComponentInParents<T>(parent.gameObject);
        }

        /// <summary>
        /// A format holding a placeholder is used as written; any other format is a localization
        /// key whose text is the format, e.g. "locked_by_level" gives "Level {0} needed".
        /// </summary>
        public static string LocalizeFormat(string format, LocalizationData localization)
        {
            if (localization == null || string.IsNullOrEmpty(format) || format.Contains("{"))
            {
                return format;
            }
            return localization.Get(format);
        }

        public static void SetVisible(GameObject gameObject, bool visible)
        {
            if (gameObject.activeSelf != visible)
            {
                gameObject.SetActive(visible);
            }
        }
    }
}
