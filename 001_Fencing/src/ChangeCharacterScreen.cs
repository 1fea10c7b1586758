/*
 * Drives the character-selection screen. Awake injects dependencies, fills the view model with two
 * fixed entries (one per S.PlayerChar value, with localized captions and a model name) and binds
 * the view model to the UI root. The entry whose Id matches the player's gender is marked active
 * and selected, and this is refreshed whenever the player raises OnChangeCharacter. The bound
 * actions only move the selection or switch back to the main menu.
 */
using Fencing;
using PestelLib.Localization;
using PestelLib.UI;
using UnityDI;
using UnityEngine;

public class ChangeCharacterScreen : MonoBehaviour
{
    [Dependency]
    Gui _Gui;
    [Dependency("Player")]
    Player _player;
    [Dependency]
    LocalizationData _localization;

    ChangeCharacterContext _viewModel;

    void Awake()
    {
        // Injection must run first, because _localization and _player are used just below.
        ContainerHolder.Container.BuildUp(this);
        
        _viewModel = new ChangeCharacterContext(this);

        _viewModel.Objects.Add(new ObjectContext{ 
            Name = _localization.Get("reg_male"),
            Description = _localization.Get("reg_male"),
            Model = "sportsman_01_body",
            Activated = true,
            Id = S.PlayerChar.Man
        });
        _viewModel.Objects.Add(new ObjectContext{
            Name = _localization.Get("reg_female"),
            Description = _localization.Get("reg_female"),
            Model = "sportsmans_girlfriend",
            Activated = false,
            Id = S.PlayerChar.Woman
        });
        
        // Runs before binding so the initial Activated flags come from the player's current gender
        // and not from the hard-coded values above.
        UpdateSelectedCharacter();

        GetComponent<UiData.UIRootContext>().SetContext(_viewModel);
        _player.OnChangeCharacter += UpdateSelectedCharacter;
    }

    private void OnDestroy()
    {
        // Matches the subscription made in Awake, so the player stops calling into this screen
        // once it is destroyed.
        _player.OnChangeCharacter -= UpdateSelectedCharacter;
    }

    private void UpdateSelectedCharacter()
    {
        for (int i = 0; i < _viewModel.Objects.Count; i++)
        {
            var model = _viewModel.Objects.GetItem(i);
            // Every entry is recomputed. If no Id matches the gender, no SelectItem call is made
            // and the previous selection stays.
            model.Activated = _player.GetGender() == model.Id;
            if (model.Activated)
            {
                _viewModel.Objects.SelectItem(i);
            }
        }
    }

    [BindableMethod]
    public void GoBack()
    {
        _Gui.Show<MainMenuScreen>();
    }

    [BindableMethod]
    public void NextPage()
    {
        // The index is clamped to the last item. With 2 items and index 1 selected, Min(2, 1)
        // keeps 1, so the same entry is reselected.
        var selectedIndex = Mathf.Min(_viewModel.Objects.SelectedIndex + 1, _viewModel.Objects.Count - 1);
        _viewModel.Objects.SelectItem(selectedIndex);
    }

    [BindableMethod]
    public void PrevPage()
    {
        // The index is clamped at 0, so going back from the first entry reselects it.
        var selectedIndex = Mathf.Max(_viewModel.Objects.SelectedIndex - 1, 0);
        _viewModel.Objects.SelectItem(selectedIndex);
    }
}
