// Replacement of the maker's framework (PestelLib.Localization): the texts of the client by locale, read from
// the localization file that ships with the client (Resources/localization.json: locale -> key -> text).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace PestelLib.Localization
{
    public class LocalizationData
    {
        private readonly Dictionary<string, Dictionary<string, string>> _texts;
        private string _currentLocale;

        public LocalizationData()
        {
            _texts = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(
                Resources.Load<TextAsset>("localization").text);
            // The locale the player picked last (LanguagePickerScreen stores it), else the file's first one.
            _currentLocale = PlayerPrefs.GetString("CurrentLocale", _texts.Keys.First());
        }

        public event Action OnChangeLocale;

        public string CurrentLocale
        {
            get { return _currentLocale; }
            set
            {
                _currentLocale = value;
                if (OnChangeLocale != null)
                {
                    OnChangeLocale();
                }
            }
        }

        /// <summary>The text of the key in the current locale; a key the file lacks comes back as itself.</summary>
        public string Get(string key)
        {
            Dictionary<string, string> texts;
            string text;
            if (key != null && _texts.TryGetValue(_currentLocale, out texts) && texts.TryGetValue(key, out text))
            {
                return text;
            }
            return key;
        }
    }
}
