/*
 * Keeps four copies of the "TextureContainer" resource material: two hold the left and right scene
 * flag textures, and two hold their HUD versions. Setting a scene flag destroys the texture it
 * replaces and raises OnChangeFlag so views can reapply it. Setting a HUD flag does the same
 * replacement without any notification.
 */
using System;
using System.Collections.Generic;
using PestelLib.SharedLogic;
using UnityEngine;

namespace Fencing
{
    // хранилище текстуры для флагов, при инициализации присваивается материалу
    public class CustomizationDataStorage : MonoBehaviour
    {
        /// <summary>
        /// Raised after SetFlag with the side that changed; it starts empty so it can be invoked
        /// without subscribers.
        /// </summary>
        public Action<CustomizationFlagType> OnChangeFlag = (type) => { };

        private Dictionary<CustomizationFlagType, Material> _textures = new Dictionary<CustomizationFlagType, Material>();
        private Dictionary<CustomizationFlagType, Material> _texturesFlagForHud = new Dictionary<CustomizationFlagType, Material>();

        /// <summary>
        /// Each side gets its own copy of the resource material, so assigning one flag's texture
        /// never changes another.
        /// </summary>
        private void Awake()
        {
            var mat = Resources.Load<Material>("TextureContainer");
            var leftGo = new Material(mat)
            {
                name = "leftFlagStorage"
            };
            _textures[CustomizationFlagType.Left] = leftGo;

            var rightGo = new Material(mat)
            {
                name = "rightFlagStorage"
            };
            _textures[CustomizationFlagType.Right] = rightGo;


            var leftGoHud = new Material(mat)
            {
                name = "leftFlagStorageHud"
            };
            _texturesFlagForHud[CustomizationFlagType.Left] = leftGoHud;

            var rightGoHud = new Material(mat)
            {
                name = "rightFlagStorageHud"
            };
            _texturesFlagForHud[CustomizationFlagType.Right] = rightGoHud;
        }

        public void SetFlag(CustomizationFlagType flag, Texture2D texture)
        {
            if (_textures.ContainsKey(flag))
            {
                // The storage owns the textures it holds: the previous texture is destroyed before
                // the new one is stored, so callers must not keep using a texture after it has
                // been replaced.
                Destroy(_textures[flag].mainTexture);
            }

            _textures[flag].mainTexture = texture;
            OnChangeFlag(flag);
        }

        public Texture2D GetFlag(CustomizationFlagType flag)
        {
            if (_textures.ContainsKey(flag))
            {
                // Returns null for a side that has no material in the dictionary.
                return (Texture2D)_textures[flag].mainTexture;
            }
            return null;
        }

        public void SetFlagForHud(CustomizationFlagType flag, Texture2D texture)
        {
            if (_texturesFlagForHud.ContainsKey(flag))
            {
                Destroy(_texturesFlagForHud[flag].mainTexture);
            }

            _texturesFlagForHud[flag].mainTexture = texture;
        }

        public Texture2D GetFlagForHud(CustomizationFlagType flag)
        {
            if (_texturesFlagForHud.ContainsKey(flag))
            {
                return (Texture2D)_texturesFlagForHud[flag].mainTexture;
            }
            return null;
        }
    }
}
