/*
 * Holds the shared dressing logic for a sportsman model: it swaps the helmet, jacket and legs
 * materials of the body's skinned mesh for tinted copies chosen by customization id and color id.
 * SafeStart injects dependencies, makes a per-instance country-text material and subscribes to
 * model and flag changes. Each model change rescans the renderer and maps every part to its
 * material slot. SetCustomization and SetCustomizationAsync resolve the def and color, load the
 * material from Resources under a gender folder, stamp the flag and country textures onto it and
 * drop it into the mapped slot. The setup table remembers the last id and color per part so
 * repeated requests do nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PestelLib.SharedLogic.Defs;
using UiData;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public class SportsmanCustomizationBase : InitableMonoBehaviour
    {
        [Dependency] protected SportsmanConstructor _sportsmanConstructor;
        [Dependency] protected DefinitionsComponent _defs;
        [Dependency] private CustomizationDataStorage _customizationDataStorage;
        [Dependency] protected GameBBMediator GameBbMediator;
        [Dependency] private Sportsman _sportsman;
        
        private SkinnedMeshRenderer _skinnedMeshRenderer;
        private Material _currentCountryText;

        /// <summary>
        /// Maps each part to its slot index in the renderer's material array and is rebuilt on each
        /// model change; SetMaterial cannot place a part missing from it.
        /// </summary>
        private Dictionary<S.CustomizationPart, int> _materialMapping;

        public Action OnUpdateCustomization = () => { };

        /// <summary>
        /// Last id and color applied per part; cleared together with the mapping so a new model
        /// gets every part reapplied.
        /// </summary>
        private Dictionary<S.CustomizationPart, CustomizationSetting> setup = new Dictionary<S.CustomizationPart, CustomizationSetting>();
        
        private Texture FlagTexture
        {
            get
            {
                // The main player shows the Self flag, any other sportsman the Opponent flag.
                return _customizationDataStorage.GetFlag(_sportsman.IsMainPlayer ? CustomizationFlagType.Self : CustomizationFlagType.Opponent);
            }
        }

        public Texture CountryTextTexture
        {
            get { return _currentCountryText.mainTexture; }
        }

        #region Unity handlers
        
        protected string CustomizationPath
        {
            get
            {
                // NotDefined falls back to Man; the enum's name forms the folder, so Man gives
                // "Customization/Man/".
                var gender = _sportsmanConstructor.Gender == S.PlayerChar.NotDefined
                    ? S.PlayerChar.Man
                    : _sportsmanConstructor.Gender;
                return "Customization/" + gender + "/";
            }
        }


        public virtual void UpdateView()
        {
        }

        public void SetAnim(string anim)
        {
            // Switches straight to the state on layer 0 with a zero-length cross-fade.
            _sportsmanConstructor.Animator.CrossFade(anim, 0, 0);
        }

        protected override void SafeStart()
        {
            ContainerHolder.Container.BuildUp(typeof(SportsmanCustomizationBase), this);

            Material material = Resources.Load<Material>("TextureContainer");
            // A copy per sportsman, so setting its texture does not touch the shared
            // TextureContainer asset or other sportsmen; the root name tells the copies apart.
            _currentCountryText = new Material(material);
            _currentCountryText.name = "CurrentCountryText" + transform.root.name;

            _materialMapping = new Dictionary<S.CustomizationPart, int>();
            _sportsmanConstructor.SubscribeOnModelChanged(OnModelChanged);
            _customizationDataStorage.OnChangeFlag += UpdateFlag;
        }
      
        private void UpdateFlag(CustomizationFlagType obj)
        {
            // Every current material on this body gets the flag, whichever flag type changed.
            Material[] materials = _skinnedMeshRenderer.materials;
            foreach (Material material in materials)
            {
                material.SetTexture("_FlagTex", FlagTexture);
            }
        }
        #endregion

        protected virtual void OnModelChanged()
        {
            // The renderer lives on the child named sportsman_model under the constructor's Body.
            _skinnedMeshRenderer =
                _sportsmanConstructor.Body.transform.Find("sportsman_model").GetComponent<SkinnedMeshRenderer>();
            _materialMapping.Clear();
            setup.Clear();
            // Example: materials named Helmet_M, Jacket_M and Legs_M map Head to 0, Body to 1 and
            // Legs to 2. Helmet is tested first, each part may match only one slot since Add
            // throws on a repeated key, and an unmatched name logs an error and ends the scan.
            for (int index = 0; index < _skinnedMeshRenderer.materials.Length; ++index)
            {
                Material material = _skinnedMeshRenderer.materials[index];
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
        /// The new material gets the current flag and country texture so it matches the other
        /// slots; the array is fetched, edited and assigned back because the renderer hands out a
        /// copy.
        /// </summary>
        protected void SetMaterial(S.CustomizationPart part, Material mat)
        {
            mat.SetTexture("_FlagTex", FlagTexture);
            mat.SetTexture("_CountryTex", _currentCountryText.mainTexture);
            Material[] materials = _skinnedMeshRenderer.materials;
            int materialIndex = _materialMapping[part];
            materials[materialIndex] = mat;
            _skinnedMeshRenderer.materials = materials;
        }

        public void SetCountryText(Texture countryTextTexture)
        {
           
            // The old texture is destroyed here, so this component owns every texture passed in.
            if (_currentCountryText.mainTexture != null)
            {
                Destroy(_currentCountryText.mainTexture);
            }

            _currentCountryText.mainTexture = countryTextTexture;
            
            var materials = _skinnedMeshRenderer.materials;
            foreach (Material material in materials)
            {
                material.SetTexture("_CountryTex", _currentCountryText.mainTexture);
            }
            
        }

        public void SetCustomization(S.CustomizationPart customizationPart, string id, string colorId)
        {
            if (IsSameSetupNow(customizationPart, id, colorId)) return;

            // Recorded before the def lookup, so an id with no def is still remembered and the
            // same request later returns early.
            setup[customizationPart] = new CustomizationSetting() { Id = id, ColorId = colorId  };
            Color color = GetColorById(colorId);
            string materialName = MaterialNameById(customizationPart, id);
            if (materialName != null)
            {
                // Instantiated so the tint lands on a copy, not on the loaded asset.
                Material mat = UnityEngine.Object.Instantiate(Resources.Load<Material>(materialName));
                mat.SetColor("_CustomizationColor", color);
                SetMaterial(customizationPart, mat);
            }
        }

        private bool IsSameSetupNow(S.CustomizationPart customizationPart, string id, string colorId)
        {
            if (setup.ContainsKey(customizationPart))
            {
                var preset = setup[customizationPart];
                if (preset.Id == id && preset.ColorId == colorId)
                    return true;
            }
            return false;
        }

        private string MaterialNameById(S.CustomizationPart customizationPart, string id)
        {
            CustomizationDef def = _defs.Defs.CustomizationDefs.FirstOrDefault(x => x.Id == id);
            if (def != null)
            {
                string texture = def.Texture;

                // The def's Texture is joined to the gender folder; for example, Texture "X" on a
                // man gives "Customization/Man/X".
                return CustomizationPath + texture;
            }
            return null;
        }

        private Color GetColorById(string colorId)
        {
            Color colorBind;
            CustomizationColorDef colorDef = _defs.Defs.CustomizationColors.FirstOrDefault(x => x.Id == colorId);
            if (colorDef != null)
            {
                UIColorBinding.HexToColor(colorDef.Color, out colorBind);
            }
            else
            {
                // An unknown color id gives opaque white.
                colorBind = new Color(1,1,1,1);
            }
            return colorBind;
        }

        public void SetCustomizationAsync(S.CustomizationPart customizationPart, string id, string colorId, Action onComplete)
        {
            if (IsSameSetupNow(customizationPart, id, colorId))
            {
                // An unchanged part completes at once, in the caller's frame.
                onComplete();
                return;
            }

            setup[customizationPart] = new CustomizationSetting() { Id = id, ColorId = colorId };
            Color color = GetColorById(colorId);
            string materialName = MaterialNameById(customizationPart, id);
            if (materialName != null)
            {
                 // The material loads over later frames, and onComplete runs after the swap.
                 StartCoroutine(SetMaterial(customizationPart, materialName, color, onComplete));
            }
        }

        private IEnumerator SetMaterial(S.CustomizationPart customizationPart, string materialName, Color color, Action onComplete)
        {
            var request = Resources.LoadAsync<Material>(materialName);
            yield return request;
            Material mat = UnityEngine.Object.Instantiate<Material>((Material)request.asset);
            mat.SetColor("_CustomizationColor", color);
            SetMaterial(customizationPart, mat);

            onComplete();
        }
        
        private void OnDestroy()
        {
            if (_sportsmanConstructor != null)
            {
                _sportsmanConstructor.UnsubscribeOnModelChanged(OnModelChanged);
            }
            if (_customizationDataStorage != null)
            {
                _customizationDataStorage.OnChangeFlag -= UpdateFlag;
            }
        }

        class CustomizationSetting
        {
            public string Id;
            public string ColorId;
        }
    }
}
