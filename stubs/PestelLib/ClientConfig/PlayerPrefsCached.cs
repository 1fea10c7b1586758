// Replacement of the maker's framework (PestelLib.ClientConfig): PlayerPrefs with the reads cached in memory;
// writes go to both.
using System.Collections.Generic;
using UnityEngine;

namespace PestelLib.ClientConfig
{
    public static class PlayerPrefsCached
    {
        private static readonly Dictionary<string, int> Ints = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            int value;
            if (!Ints.TryGetValue(key, out value))
            {
                value = PlayerPrefs.GetInt(key);
                Ints[key] = value;
            }
            return value;
        }

        public static void SetInt(string key, int value)
        {
            Ints[key] = value;
            PlayerPrefs.SetInt(key, value);
        }
    }
}
