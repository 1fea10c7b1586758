/*
 * Writes a bound value as text into a Text label, optionally localizing and formatting it and
 * optionally revealing it step by step. Bind subscribes OnChange to every property
 * FillTextProperties finds at Path and to locale changes. OnChange builds the string, raises
 * OnValueChange and applies it. Update copies edits from an optional InputField back through
 * SetValue. With _typewriterEffect on, a coroutine splits the text with PrepareText and appends
 * one piece every _delay; Skip ends a run early.
 */
using PestelLib.Localization;
using PestelLib.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace UiData
{
    [AddComponentMenu("NData/Text Binding")]
    [Serializable]
    public class UITextBinding : UIBinding
    {
        public delegate void OnValueChangeDelegate(string newValue);

        public bool Localize;

        public string Format = "{0}";

        /// <summary>
        /// Holds the properties found for Path, keyed by type. Bind fills it and Unbind empties it,
        /// so a rebind starts fresh.
        /// </summary>
        private readonly Dictionary<Type, Property> _properties = new Dictionary<Type, Property>();

        /// <summary>
        /// The last InputField text that was copied, so Update writes back only when the field has
        /// actually changed.
        /// </summary>
        private string _prevFrameInputText = string.Empty;

        private Text _UiLabelReceiver = null;

        /// <summary>
        /// Set while Update pushes input text into the properties, so any OnChange raised during
        /// that write is ignored instead of rewriting the label.
        /// </summary>
        private bool _ignoreChanges = false;

        [SerializeField]
        private InputField _UiInputReceiver = null;

        [SerializeField]
        private bool _typewriterEffect = false;

        [Dependency]
        private LocalizationData _localization;

        private bool _isApplying = false;

        private Coroutine _typewriterRoutine = null;

        /// <summary>
        /// Once set, every later typewriter run shows its text whole; only OnEnable and
        /// RefreshAnimatedText clear it.
        /// </summary>
        private bool _isSkipped = false;

        [SerializeField]
        private float _delay = 0.05f;

        /// <summary>
        /// Typewriter steps: a word character with optional trailing punctuation and space, a whole
        /// color-tagged span, punctuation with optional space, or any other single character.
        /// </summary>
        private string _regex = @"\w\p{P}?\s?|<color=#\w{6,8}>(.*?)<\/color>|\p{P}\s?|\s|.";
        /// <summary>
        /// Group 1 of _wordsRegex captures the inner text of a color span; group 1 of _colorsRegex
        /// captures the value of each opening color tag.
        /// </summary>
        private string _wordsRegex = @"<color=#\w{6,8}>(.*?)<\/color>";
        private string _colorsRegex = @"<color=(.*?)>";

        public bool IsAnimated
        {
            get
            {
                // True only while a typewriter run is in progress.
                return _typewriterEffect && _isApplying; 
            }
        }

        protected virtual string LocalizedFormat
        {
            get
            {
                return UIUtils.LocalizeFormat(Format, _localization);
            }
        }

        [HideInInspector]
        public event OnValueChangeDelegate OnValueChange;

        public override void Awake()
        {
            base.Awake();
            ContainerHolder.Container.BuildUp(this);
            _UiLabelReceiver = gameObject.GetComponent<Text>();
        }

        private void OnEnable()
        {
            _isSkipped = false;
        }

        public void RefreshAnimatedText()
        {
            _isSkipped = false;
        }

        protected override void Unbind()
        {
            base.Unbind();
            if (_localization != null)
            {
                _localization.OnChangeLocale -= OnChange;
            }
            // Unsubscribing before Clear stops the properties from calling into this binding after
            // it is unbound.
            foreach (var kv in _properties)
            {
                kv.Value.OnChange -= OnChange;
            }
            _properties.Clear();
        }

        protected override void Bind()
        {
            base.Bind();
            if (_localization != null)
            {
                _localization.OnChangeLocale += OnChange;
            }
            FillTextProperties(_properties, Path);
            foreach (var kv in _properties)
            {
                kv.Value.OnChange += OnChange;
            }
        }

        public void SetValue(string newValue)
        {
            SetTextValue(_properties, newValue);
        }

        private void Update()
        {
            if (_UiInputReceiver != null)
            {
                string newTextValue = _UiInputReceiver.text;

                if (newTextValue != _prevFrameInputText)
                {
                    _prevFrameInputText = newTextValue;
                    _ignoreChanges = true;
                    SetValue(newTextValue);
                    _ignoreChanges = false;
                }
            }
        }

        protected virtual object GetRawValue()
        {
            return GetTextValue(_properties);
        }

        /// <summary>
        /// When localizing and rawValue has non-empty text, that text is used as a localization key
        /// and its translation fills the format; otherwise rawValue is formatted as it is. Example:
        /// Format "{0} pts", raw 5 and Localize off give "5 pts".
        /// </summary>
        private string GetValueLocalized(string format, object rawValue, bool localize)
        {
            if (localize && rawValue != null && !string.IsNullOrEmpty(rawValue.ToString()))
            {
                return string.Format(format, _localization.Get(rawValue.ToString()));
            }
            return string.Format(format, rawValue);
        }

        protected virtual string GetValue()
        {
            return GetValueLocalized(LocalizedFormat, GetRawValue(), Localize);
        }

        protected override void OnChange()
        {
            base.OnChange();

            if (_ignoreChanges)
                return;

            string value = GetValue();

            // Listeners get the final string before it is applied, even when the typewriter will
            // reveal it gradually.
            if (OnValueChange != null)
                OnValueChange(value);

            ApplyNewValue(value);
        }

        protected virtual void ApplyNewValue(string newValue)
        {
            // Only one typewriter run at a time; a value arriving during a run replaces that
            // run.
            if (_typewriterEffect)
            {
                if (_typewriterRoutine != null)
                    StopCoroutine(_typewriterRoutine);
                _isApplying = true;
                _typewriterRoutine = StartCoroutine(ApplyTypewriterEffect(newValue));
            }
            else
            {
                DoApplayNewValue(newValue);
            }
        }

        IEnumerator ApplyTypewriterEffect(string value)
        {
            // PrepareText breaks the value into reveal steps following _regex.
            string[] preparedText = PrepareText(value);

            string currentText = string.Empty;
            // Each step waits _delay through CoroutineUtil.WaitForRealSeconds, appends the next
            // piece and writes the whole prefix to the label, so the text grows one piece at a
            // time.
            for (int i = 0; i < preparedText.Length; i++)
            {
                // Checked before each wait: a skip writes the full value at once and ends the run.
                if (_isSkipped)
                {
                    DoApplayNewValue(value);
                    _isApplying = false;
                    break;
                }
                yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(_delay));
                currentText += preparedText[i];

                _UiLabelReceiver.text = currentText;
            }
            _isApplying = false;
        }

        string[] PrepareText(string input)
        {
            List<string> matches = new List<string>();

            foreach (Match match in Regex.Matches(input, _regex))
            {
                matches.Add(match.Value);

                // A color span is replaced by one entry per character, each wrapped in its own
                // tag, so every partial prefix stays valid rich text. For example,
                // <color=#RRGGBB>ab</color> becomes <color=#RRGGBB>a</color> and then
                // <color=#RRGGBB>b</color>.
                if (Regex.IsMatch(match.Value, _wordsRegex))
                {
                    matches.RemoveAt(matches.Count - 1);

                    Dictionary<string, string> toAdd = new Dictionary<string, string>();
                    var wordsMatches = Regex.Matches(match.Value, _wordsRegex);
                    var colorsMatches = Regex.Matches(match.Value, _colorsRegex);

                    for (int i = 0; i < wordsMatches.Count; i++)
                    {
                        // Pairs each span's text with the color of its opening tag by position.
                        toAdd[wordsMatches[i].Groups[1].Value] = colorsMatches[i].Groups[1].Value;
                    }

                    foreach (var pass in toAdd)
                    {
                        foreach (char c in pass.Key)
                        {
                            matches.Add("<color=" + pass.Value + ">" + c.ToString() + "</color>");
                        }
                    }

                }
            }

            return matches.ToArray();
        }

        void DoApplayNewValue(string value)
        {
            if (_UiLabelReceiver != null)
            {
                _UiLabelReceiver.text = value;
            }
        }

        /// <summary>
        /// Sets the skip flag and runs OnChange again. With the typewriter on, ApplyNewValue stops
        /// the current run and starts a new one; that run sees the flag on its first step and
        /// writes the full text.
        /// </summary>
        public void Skip()
        {
            StopCoroutine(ApplyTypewriterEffect(GetValue()));
            _isSkipped = true;
            _isApplying = false;

            OnChange();
        }
    }
}
