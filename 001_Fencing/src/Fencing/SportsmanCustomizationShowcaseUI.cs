/*
 * Dresses a standalone showcase model from the inspector-assigned renderer, animator and gender,
 * apart from the sportsman constructor. Initialize must run once first: it injects dependencies
 * and maps the helmet, jacket and legs materials to their slots. UpdateView then picks a source by
 * preset id, either the player's own customization for "player" or a preset def otherwise. It
 * stamps the same flag and country textures on every material and applies each part through
 * SetCustomization. The _setup table skips parts whose id and color are already shown.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using UiData;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public class SportsmanCustomizationShowcaseUI : MonoBehaviour
    {
        [Dependency("Player")] [UsedImplicitly] private Player _player = null;
        [Dependency] [UsedImplicitly] private DefinitionsComponent _defs = null;
        [Dependency] [UsedImplicitly] private GameBBMediator _gameBbMediator = null;
        [Dependency] [UsedImplicitly] private SharedLogicCore _sharedLogic;
        [Dependency] [UsedImplicitly] private CustomizationDataStorage _customizationDataStorage;
        
        [SerializeField] [UsedImplicitly] private SkinnedMeshRenderer _bodyRenderer;
        [SerializeField] [UsedImplicitly] private Animator _bodyAnimator;
        /// <summary>
        /// Chosen in the inspector; it picks both the Resources folder and whether presets supply
        /// the man or the woman id.
        /// </summary>
        [SerializeField] [UsedImplicitly] private S.PlayerChar _gender;
        
        private string _customizationPath;
        private Texture2D _flagTexture;
        private Texture2D _countryTexture;
        private Preset _showcasePreset;
        
        public enum Preset
        {
            Left, Right, Custom
        }
        
        private Material _currentCountryText;

        /// <summary>
        /// Filled by Initialize without clearing, so a second Initialize call throws on the first
        /// repeated part.
        /// </summary>
        private Dictionary<S.CustomizationPart, int> _materialMapping = new Dictionary<S.CustomizationPart, int>();
        
        private Dictionary<S.CustomizationPart, CustomizationSetting> _setup = new Dictionary<S.CustomizationPart, CustomizationSetting>();

        public void Initialize()
        {
            ContainerHolder.Container.BuildUp(this);

            // A per-showcase copy of the TextureContainer material, named after the root.
            _currentCountryText = new Material(Resources.Load<Material>("TextureContainer")) {name = "CurrentCountryText" + transform.root.name};

            // Helmet, Jacket or Legs in the material name gives the part; an unmatched name logs
            // an error and stops, leaving later slots unmapped.
            for (int index = 0; index < _bodyRenderer.materials.Length; ++index)
            {
                Material material = _bodyRenderer.materials[index];
                S.CustomizationPart customizationPart;
                if (material.name.Contains("Helmet"))
                {
                    customizationPart = S.CustomizationPart.CustomizationPartHead;
                }
                else if (material.name.Contains("Jacket"))
                {
                    customizationPart = S.CustomizationPart.CustomizationPartBody;
                }
                else if (material.name.Contains("Legs"))
                {
                    customizationPart = S.CustomizationPart.CustomizationPartLegs;
                }
                else
                {
                    Debug.LogError("Can't parse default material name");
                    return;
                }
                _materialMapping.Add(customizationPart, index);
            }
        }


        /// <summary>
        /// Example: "opponent" gives Right and "player" gives Left; any other id, null included,
        /// gives Custom.
        /// </summary>
        public void UpdateView(string presetId)
        {
            if (presetId == "opponent")
            {
                _showcasePreset = Preset.Right;
            }
            else if (presetId == "player")
            {
                _showcasePreset = Preset.Left;
            }
            else
            {
                _showcasePreset = Preset.Custom;
            }

            // NotDefined and Man use the man folder, every other gender the woman folder.
            _customizationPath = (_gender == S.PlayerChar.NotDefined || _gender == S.PlayerChar.Man) ? "Customization/Man/" : "Customization/Woman/";
            // Runs before any part is set, so SetMaterial stamps the freshly loaded textures on
            // new materials.
            SetFieFlags();

            if (_showcasePreset == Preset.Left)
            {
                // Left reads the id and color of each part from the player's customization module.
                string id = _sharedLogic.Context.CustomizationModule.CustomizationByPart(S.CustomizationPart.CustomizationPartHead);
                string colorId = _sharedLogic.Context.CustomizationModule.CustomizationColorByPart(S.CustomizationPart.CustomizationPartHead);
                SetCustomization(S.CustomizationPart.CustomizationPartHead, id, colorId);

                id = _sharedLogic.Context.CustomizationModule.CustomizationByPart(S.CustomizationPart.CustomizationPartBody);
                colorId = _sharedLogic.Context.CustomizationModule.CustomizationColorByPart(S.CustomizationPart.CustomizationPartBody);
                SetCustomization(S.CustomizationPart.CustomizationPartBody, id, colorId);

                id = _sharedLogic.Context.CustomizationModule.CustomizationByPart(S.CustomizationPart.CustomizationPartLegs);
                colorId = _sharedLogic.Context.CustomizationModule.CustomizationColorByPart(S.CustomizationPart.CustomizationPartLegs);
                SetCustomization(S.CustomizationPart.CustomizationPartLegs, id, colorId);
            }
            else
            {
                // Example: Custom with "abc" uses preset "abc"; Right, or Custom with an empty id,
                // uses the current level's opponent preset.
                var testPresetId = _showcasePreset == Preset.Custom && !string.IsNullOrEmpty(presetId) ? presetId : _gameBbMediator.CurrentLevel.Def.OppCustomization;

                var custPreset = _defs.Defs.CustomizationPresetDefs.Where(x => x.Id == testPresetId);
                foreach (CustomizationPresetDef custom in custPreset)
                {
                    // Only Man takes the man id; NotDefined takes the woman id here.
                    string genderCustomization = _gender == S.PlayerChar.Man
                        ? custom.ManCustomizationId
                        : custom.WomanCustomizationId;

                    CustomizationDef def = _defs.Defs.CustomizationDefs.FirstOrDefault(x => x.Id == genderCustomization);

                    if (def == null)
                    {
                        Debug.LogError("Can't find customization with id = " + genderCustomization);
                        // Returning leaves later matching presets unapplied.
                        return;
                    }

                    SetCustomization(def.Part, def.Id, custom.ColorId);
                }
            }
        }

        private void SetFieFlags()
        {
            // The flag is requested at 1024x512 and the country text at 256x128, both RGB565; on a
            // low-memory device TextureCache halves the flag size.
            _flagTexture = TextureCache.LoadTextureFromCache("Flags", "fie", 1024, 512, TextureFormat.RGB565);
            _countryTexture = TextureCache.LoadTextureFromCache("CountryText", "fie", 256, 128, TextureFormat.RGB565);
            
            var materials = _bodyRenderer.materials;
            foreach (Material material in materials)
            {
                material.SetTexture("_FlagTex", _flagTexture);
                material.SetTexture("_CountryTex", _countryTexture);
            }
        }


        public void PlayAnimation(string stateName)
        {
            // Jumps to the state on layer 0 with no blend.
            _bodyAnimator.Play(stateName, 0);
        }


        private void SetCustomization(S.CustomizationPart customizationPart, string id, string colorId)
        {
            if (IsSameSetupNow(customizationPart, id, colorId)) return;

            // Recorded before the lookup, so an id without a def is remembered and a repeat call
            // returns early.
            _setup[customizationPart] = new CustomizationSetting() {Id = id, ColorId = colorId};
            Color color = GetColorById(colorId);
            string materialName = MaterialNameById(id);
            if (materialName != null)
            {
                // Instantiated so the tint goes on a copy, not on the loaded asset.
                Material mat = Instantiate(Resources.Load<Material>(materialName));
                mat.SetColor("_CustomizationColor", color);
                SetMaterial(customizationPart, mat);
            }
        }
        
        private void SetMaterial(S.CustomizationPart part, Material mat)
        {
            mat.SetTexture("_FlagTex", _flagTexture);
            mat.SetTexture("_CountryTex", _countryTexture);
            // The array is edited and assigned back because the renderer returns a copy; a part
            // missing from the map throws at the lookup.
            Material[] materials = _bodyRenderer.materials;
            int materialIndex = _materialMapping[part];
            materials[materialIndex] = mat;
            _bodyRenderer.materials = materials;
        }

        private bool IsSameSetupNow(S.CustomizationPart customizationPart, string id, string colorId)
        {
            if (_setup.ContainsKey(customizationPart))
            {
                var preset = _setup[customizationPart];
                if (preset.Id == id && preset.ColorId == colorId)
                    return true;
            }
            return false;
        }

        [CanBeNull]
        private string MaterialNameById(string id)
        {
            var def = _defs.Defs.CustomizationDefs.FirstOrDefault(x => x.Id == id);
            if (def != null)
            {
                string texture = def.Texture;

                // Uses the folder set by UpdateView, so this gives a full path only after
                // UpdateView has run.
                return _customizationPath + texture;
            }

            return null;
        }

        private Color GetColorById(string colorId)
        {
            var colorDef = _defs.Defs.CustomizationColors.FirstOrDefault(x => x.Id == colorId);
            if (colorDef != null)
            {
                Color colorBind;
                UIColorBinding.HexToColor(colorDef.Color, out colorBind);
                return colorBind;
            }

            // An unknown color id gives opaque white.
            return new Color(1,1,1,1);
        }

        /// <summary>
        /// The last applied id and color pair for one part.
        /// </summary>
        class CustomizationSetting
        {
            public string Id;
            public string ColorId;
        }
    }
}
