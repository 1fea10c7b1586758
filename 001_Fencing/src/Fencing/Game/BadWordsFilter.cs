using System;
using System.Linq;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// Tells whether a player name holds a word of the shipped list of words not allowed in names
    /// (the text resource "BadWords", one word a line), whatever its case. Without the list no
    /// word is refused.
    /// </summary>
    public static class BadWordsFilter
    {
        private static string[] _words;

        public static bool IsBadWord(string name)
        {
            if (_words == null)
            {
                var list = Resources.Load<TextAsset>("BadWords");
                _words = list == null
                    ? new string[0]
                    : list.text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim().ToLowerInvariant()).ToArray();
            }
            var nameWords = name.ToLowerInvariant().Split(new[] { ' ', '_' }, StringSplitOptions.RemoveEmptyEntries);
            return nameWords.Any(x => _words.Contains(x));
        }
    }
}
