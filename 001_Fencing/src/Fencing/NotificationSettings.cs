/*
 * Serializable notification settings: custom presets, each a notification name with its screen
 * names, plus a default preset whose screen list is exposed as Screens.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fencing
{
    [System.Serializable]
    public class NotificationPreset
    {
        public string NotificationName;
        public List<string> Screens;
    }

    public class NotificationSettings : MonoBehaviour 
    {
        [SerializeField] List<NotificationPreset> _customPresets;
        [SerializeField] NotificationPreset _defaultPreset;

        public List<NotificationPreset> CustomPresets { get { return _customPresets; } set { _customPresets = value; } }
        /// <summary>
        /// Reads and writes the default preset's list directly; no custom preset is consulted.
        /// </summary>
        public List<string> Screens { get { return _defaultPreset.Screens; } set { _defaultPreset.Screens = value; } }
    }
}
