/*
 * Lets the player type a new name, checks it and registers it. Apply first normalizes the spaces
 * in the name. It then rejects an empty name, disallowed characters or a filtered word with a
 * message box, and offers a shortened name when the name is too long. Only after all of these
 * checks does it send CommandRegistration and close the dialog, which Escape can also close.
 */
using UnityDI;
using UnityEngine;
using PestelLib.UI;
using PestelLib.Localization;
using S;
using PestelLib.SharedLogicClient;
using System;
using System.Text.RegularExpressions;

namespace Fencing
{
	public class NameChangeScreen : MonoBehaviour
	{
		private const int MAX_NAME_LENGTH = 12;

		[Dependency]
		private CommandProcessor _commandProcessor;

	    [Dependency]
	    private Gui _gui;

		[Dependency]
		private LocalizationData _localization;

        private NameChangeContext _viewModel;

		private void Start()
		{
			ContainerHolder.Container.BuildUp(this);
			_viewModel = new NameChangeContext(this);
			GetComponent<UiData.UIRootContext>().SetContext(_viewModel);
		}

		private void Update()
		{
			// Escape acts only while this dialog is the top one.
			if(Input.GetKeyDown(KeyCode.Escape) && _gui.TopDialog.GetType() == typeof(NameChangeScreen))
			{
				Close();
			}
		}


        [BindableMethod]
        public void Apply()
        {
            if(!string.IsNullOrEmpty(_viewModel.Name))
            {
                // Trims both ends and turns each run of whitespace into one space, so "  Ann   Lee
                // " becomes "Ann Lee". A name made only of spaces becomes empty and is caught by
                // the next check.
                _viewModel.Name = _viewModel.Name.Trim();
                _viewModel.Name = Regex.Replace(_viewModel.Name, @"\s+", " ");
            }          

	        if (string.IsNullOrEmpty (_viewModel.Name)) 
            {
                MessageBoxScreen.Show("choose_name_caption", "choose_name_description", "common_yes", null, () => { }, null,null, "MessageBoxScreen");
                return;
	        }
            
            var explicitSymbols = string.Empty;
            for (int i = 0; i < _viewModel.Name.Length; i++)
            {
                char symbol = _viewModel.Name[i];

                // Collects each character that is not a letter, digit, underscore or whitespace.
                // Non-Latin letters count as letters, so for "Bob!" only "!" is collected and
                // listed in the warning.
                if (!char.IsLetterOrDigit(symbol) && symbol != '_' && !char.IsWhiteSpace(symbol))
                {
                    // Collected characters that are also not punctuation or symbols, such as
                    // control characters, are shown as '?' in the warning.
                    if (!char.IsDigit(symbol) && !char.IsPunctuation(symbol) && !char.IsSymbol(symbol) && !char.IsWhiteSpace(symbol))
                    {
                        symbol = '?';
                    }
                    explicitSymbols += symbol;
                }
            }

            if (explicitSymbols != string.Empty)
            {
                MessageBoxScreen.Show("common_warning", string.Format(_localization.Get("choose_name_explicit_symbol"), explicitSymbols), "common_yes", null, () => { }, null, null, "MessageBoxScreen");
                return;
            }

            if (BadWordsFilter.IsBadWord(_viewModel.Name))
		    {
		        MessageBoxScreen.Show("common_warning", "choose_name_explicit_lyrics", "common_yes", null, () => { }, null, null, "MessageBoxScreen");
		        return;
		    }

            // Runs after the word filter, so the filter sees the whole name. Confirming keeps the
            // first 12 characters and calls Apply again, so the shortened name goes through every
            // check. Cancelling leaves the name as typed.
            if (_viewModel.Name.Length > MAX_NAME_LENGTH)
            {
                var cut = _viewModel.Name.Substring(0, MAX_NAME_LENGTH);
                MessageBoxScreen.Show("common_warning",
                string.Format(_localization.Get("choose_name_max_length"), MAX_NAME_LENGTH, cut),
                "common_yes", "common_cancel",
                () =>
                {
                    _viewModel.Name = cut;
                    Apply();
                },
                 () => { }, null, "CoachQuestionScreen");
                return;
            }
            // Country is sent as null.
            _commandProcessor.ExecuteCommand(new CommandRegistration { Name = _viewModel.Name, Country = null }, null);
            Close();
        }

        [BindableMethod]
        public void Close()
        {
            _gui.Close(gameObject);
        }
	}
}
