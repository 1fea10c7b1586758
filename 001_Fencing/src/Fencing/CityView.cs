/*
 * Switches a city scene between its base and alternate look for a campaign tier. UpdateView asks
 * the campaign module whether the tier has an alternate view. It then toggles the effects object,
 * has every configured AlternateViewInfo swap one material's texture and float values, and sets
 * the background sky texture. Initialize must be called before UpdateView, because it injects the
 * shared logic that check relies on.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public class CityView : MonoBehaviour
    {
        [SerializeField]
        [UsedImplicitly]
        Texture _baseSkyTexture;
        [SerializeField]
        [UsedImplicitly]
        Texture _alternateSkyTexture;
        [SerializeField]
        [UsedImplicitly]
        GameObject _effects;
        [SerializeField]
        [UsedImplicitly]
        List<AlternateViewInfo> _cityViewInfos;
        [Dependency]
        [UsedImplicitly]
        SharedLogicCore _sharedLogic;

        public void Initialize()
        {
            ContainerHolder.Container.BuildUp(this);
        }

        /// <summary>
        /// All edits go to sharedMaterials, so every renderer sharing those materials shows the
        /// change.
        /// </summary>
        public void UpdateView(CampaignTierDef tierDef, Renderer background)
        {
            bool hasAlternateView = _sharedLogic.Context.CampaignModule.HasAlternateView(tierDef);
            _effects.SetActive(hasAlternateView);
            _cityViewInfos.ForEach(view => view.UpdateView(hasAlternateView));
            // Only the background's material slot 0 changes, through its "_Tex2" texture property.
            background.sharedMaterials[0].SetTexture("_Tex2", hasAlternateView ? _alternateSkyTexture : _baseSkyTexture);
        }

        [Serializable]
        class AlternateViewInfo
        {
            [SerializeField]
            [UsedImplicitly]
            MeshRenderer _meshRenderer;
            [SerializeField]
            [UsedImplicitly]
            int _targetMaterialIndex;
            [SerializeField]
            [UsedImplicitly]
            string _textureProperty;
            [SerializeField]
            [UsedImplicitly]
            Texture _basicTexture;
            [SerializeField]
            [UsedImplicitly]
            Texture _replacementTexture;
            [SerializeField]
            [UsedImplicitly]
            List<MaterialFloatPropertyInfo> _floatProperties = new List<MaterialFloatPropertyInfo>();

            public void UpdateView(bool isAlternate)
            {
                // _targetMaterialIndex must be a valid index into the renderer's shared materials.
                _meshRenderer.sharedMaterials[_targetMaterialIndex].SetTexture(_textureProperty, isAlternate ? _replacementTexture : _basicTexture);
                _floatProperties.ForEach(property => _meshRenderer.sharedMaterials[_targetMaterialIndex].SetFloat(property.PropertyName, isAlternate ? property.ReplacementPropertyValue : property.BasePropertyValue));
            }

            [Serializable]
            class MaterialFloatPropertyInfo
            {
                [SerializeField]
                [UsedImplicitly]
                public string PropertyName;
                [SerializeField]
                [UsedImplicitly]
                public float BasePropertyValue;
                [SerializeField]
                [UsedImplicitly]
                public float ReplacementPropertyValue;
            }
        }
    }
}
