/*
 * Runs the language picker. On Start it injects its dependencies, binds a new
 * LanguagePickerContext to the root UI, adds one entry per defined locale and selects each entry
 * whose locale equals the current one. Apply reads the selected entry, makes its locale current,
 * stores it in PlayerPrefs under "CurrentLocale" and closes the screen through the Gui.
 */
using UiData;
using PestelLib.Localization;
using PestelLib.SharedLogic.Defs;
using PestelLib.UI;
using UnityDI;
using UnityEngine;


namespace Fencing
{
    public class LanguagePickerScreen : MonoBehaviour
    {
        [Dependency] private Definitions _definitions;
        [Dependency] private Gui _gui;
        [Dependency] private LocalizationData _localizationData;

        private LanguagePickerContext _viewModel;
        private LanguageContext _currentLanguage;

        private void Start()
        {
            // The loops below read the [Dependency] fields, so the container has to build this
            // object up first.
            ContainerHolder.Container.BuildUp(this);

            _viewModel = new LanguagePickerContext(this);
            GetComponent<UIRootContext>().SetContext(_viewModel);

            foreach (var locale in _definitions.Locales)
            {
                var languageContext = new LanguageContext
                {
                    Id = locale.Id,
                    Locale = locale.Locale,
                    Name = locale.Name
                };

                _viewModel.Languages.Add(languageContext);
            }

            for (var i = 0; i < _viewModel.Languages.Count; ++i)
            {
                var item = _viewModel.Languages.GetItem(i);

                // If no locale matches, nothing is selected here, and Apply then reads
                // SelectedItem with no selection made by this loop.
                if (item.Locale == _localizationData.CurrentLocale)
                {
                    _viewModel.Languages.SelectItem(i);
                }
            }
        }

        [BindableMethod]
        public void Apply()
        {
            _currentLanguage = _viewModel.Languages.SelectedItem;
            _localizationData.CurrentLocale = _currentLanguage.Locale;
            PlayerPrefs.SetString("CurrentLocale", _currentLanguage.Locale);

            Close();
        }

        [BindableMethod]
        public void Close()
        {
            _gui.Close(gameObject);
        }
    }
}
