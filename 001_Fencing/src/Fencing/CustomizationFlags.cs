/*
 * Applies the scene flag textures from CustomizationDataStorage to the left and right flag
 * objects, and reapplies a side whenever the storage raises OnChangeFlag. Start also pulls both
 * sides once, so textures set before this component existed still appear. SetLeftFlagFade
 * separately tweens a "_Fade" value on the left flags' shared materials.
 */
using DG.Tweening;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public class CustomizationFlags : MonoBehaviour
    {
        public GameObject[] LeftFlags;

        public GameObject[] RightFlags;

        [Dependency] private CustomizationDataStorage _customizationDataStorage;

        private Tweener _tweener;

        private void Start()
        {
            ContainerHolder.Container.BuildUp(this);
            
            _customizationDataStorage.OnChangeFlag += OnChangeFlag;
            // This initial pull is needed because OnChangeFlag only reports changes made after
            // subscribing.
            OnChangeFlag(CustomizationFlagType.Left);
            OnChangeFlag(CustomizationFlagType.Right);
        }

        private void OnDestroy()
        {
            _customizationDataStorage.OnChangeFlag -= OnChangeFlag;

            KillTweener();
        }

        private void OnChangeFlag(CustomizationFlagType flag)
        {
            // Sides other than Left and Right are ignored.
            switch (flag)
            {
                case CustomizationFlagType.Left:
                    SetLeftFlag(_customizationDataStorage.GetFlag(flag));
                    break;
                case CustomizationFlagType.Right:
                    SetRightFlag(_customizationDataStorage.GetFlag(flag));
                    break;
            }
        }

        private void KillTweener()
        {
            if (_tweener != null)
            {
                _tweener.Kill();
                _tweener = null;
            }
        }

        /// <summary>
        /// Kills any running fade, then tweens over two seconds starting from the "_Fade" value of
        /// the first left flag's shared material, so LeftFlags must not be empty. Each step writes
        /// the value to every left flag's shared material.
        /// </summary>
        public void SetLeftFlagFade(float fade)
        {
            KillTweener();
            
            _tweener = DOTween.To(
                () => LeftFlags[0].GetComponent<Renderer>().sharedMaterial.GetFloat("_Fade"),
                x =>
                {
                    for (var i = 0; i < LeftFlags.Length; i++)
                    {
                        Material mat = LeftFlags[i].GetComponent<Renderer>().sharedMaterial;
                        mat.SetFloat("_Fade", x);
                    }
                }, fade, 2);
        }

        public void SetLeftFlag(Texture2D bannerTexture)
        {
            for (var i = 0; i < LeftFlags.Length; i++)
            {
                SetFlagTexture(LeftFlags[i], bannerTexture);
            }
        }

        public void SetRightFlag(Texture2D bannerTexture)
        {
            for (var i = 0; i < RightFlags.Length; i++)
            {
                SetFlagTexture(RightFlags[i], bannerTexture);
            }
        }

        private void SetFlagTexture(GameObject go, Texture2D bannerTexture)
        {           
            // Renderer.material gives each renderer its own material instance, so the texture is
            // set per flag object.
            go.GetComponent<Renderer>().material.mainTexture = bannerTexture;            
        }

    }
}
