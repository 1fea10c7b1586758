/*
 * Country picker screen. Awake fills the view model with the defined countries, sorted by
 * localized name, with two ids excluded. OnEnable selects the player's current country each time
 * the screen is enabled. Apply sends a registration command with the chosen country, then stores
 * two banner textures in the customization storage (a cached one for the left flag and one loaded
 * from Resources for the HUD), and closes the screen.
 */
using System.Linq;
using UnityDI;
using UnityEngine;
using PestelLib.Localization;
using PestelLib.SharedLogicClient;
using PestelLib.UI;
using System;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using JetBrains.Annotations;

namespace Fencing
{

    public class ChangeCountryScreen : MonoBehaviour
    {
        private ChangeCountryContext _viewModel;

        [Dependency]
        readonly SharedLogicCore _sharedLogicCore = null;
        [Dependency]
        readonly DefinitionsComponent _defs = null;
        [Dependency]
        readonly Gui _gui;
        [Dependency]
        readonly LocalizationData _localization;
        [Dependency]
        readonly CommandProcessor _commandProcessor;
        [Dependency]
        readonly SharedLogicCore _sharedLogic;
        [Dependency]
        readonly CustomizationDataStorage _customizationDataStorage;

        [UsedImplicitly]
        void Awake()
        {
            ContainerHolder.Container.BuildUp(this);

            _viewModel = new ChangeCountryContext(this);
            GetComponent<UiData.UIRootContext>().SetContext(_viewModel);

            // Sorting by localized text makes the order follow the current language, while each
            // entry keeps the unlocalized Name key.
            var countries = _defs.Defs.Countries
                    .OrderBy(x => _localization.Get(x.Name))
                    .ToList();
            
            // Entries with id "bra" or "wuxi" are never offered.
            countries.RemoveAll(country => country.Id == "bra" || country.Id == "wuxi");
            
            for (var i = 0; i < countries.Count; i++)
                _viewModel.Countries.Add(new CountryContext {
                    Id = countries[i].Id,
                    Name = countries[i].Name
                });
        }

        private void OnEnable()
        {
            // Linear search for the player's country; i ends equal to the count when nothing
            // matches.
            var i = 0;
            for (; i < _viewModel.Countries.Items.Count(); i++)
                if (_viewModel.Countries.GetItem(i).Id == _sharedLogic.Context.PlayerIdentity.PlayerCountry)
                    break;

            // When the player's country is not in the list, for example one of the excluded ids,
            // an error is logged and the first entry is selected.
            if (i >= _viewModel.Countries.Items.Count())
            {
                Debug.LogError("Unable to find country");
                i = 0;
            }

            _viewModel.Countries.SelectItem(i);
        }

        [BindableMethod]
        public void Apply()
        {
            // The flag textures below are loaded after this command, from the shared-logic Banner
            // query.
            _commandProcessor.ExecuteCommand(new S.CommandRegistration
            {
                Country = _viewModel.Countries.SelectedItem.Id,
                Name = null
            });
            
            // Loads the cached 1024x512 banner texture from the Flags cache for the left flag.
            _customizationDataStorage.SetFlag(CustomizationFlagType.Left, TextureCache.LoadTextureFromCache("Flags", _sharedLogic.Context.Queries.Banner, 1024, 512));
            
            var texture = new Texture2D(1024, 512);
            
            // The resource path is "Flags/Flags/" plus the Banner value plus ".gif", and the
            // asset's bytes are decoded into the new texture.
            texture.LoadImage(UnityEngine.Resources.Load<TextAsset>("Flags/Flags/" + _sharedLogic.Context.Queries.Banner + ".gif").bytes);
            
            _customizationDataStorage.SetFlagForHud(CustomizationFlagType.Left, texture);

            Close();
        }

        [BindableMethod]
        public void Close()
        {
            _gui.Close(gameObject);
        }
    }
}
