/*
 * Drives the gender selection scene. It spawns a male and a female model into their slots, gives
 * every material the same flag and country textures, and snapshots those materials. It then
 * highlights one model by restoring its snapshot while dimming the other. SelectMale and
 * SelectFemale index the snapshot arrays, so Awake must finish its setup before either runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Fencing {
    public class ChooseGenderScene : MonoBehaviour {
        [SerializeField] private GameObject _femalePrefab;
        [SerializeField] private GameObject _malePrefab;
        [SerializeField] private Transform _maleSlot;
        [SerializeField] private Transform _femaleSlot;

        private GameObject _male;
        private GameObject _female;

        private SkinnedMeshRenderer _maleRenderer;
        private SkinnedMeshRenderer _femaleRenderer;

        Material[] _defaultMaleMaterial;
        Material[] _defaultFemaleMaterial;

        private void Awake() {
            _male = Instantiate(_malePrefab);
            _male.transform.SetParent(_maleSlot, false);
            _maleRenderer = _male.GetComponentInChildren<SkinnedMeshRenderer>();


            _female = Instantiate(_femalePrefab);
            _female.transform.SetParent(_femaleSlot, false);
            _femaleRenderer = _female.GetComponentInChildren<SkinnedMeshRenderer>();

            // Flags are applied before the snapshot, so the saved defaults already hold the flag
            // textures and restoring a snapshot keeps them.
            SetFieFlags();

            _defaultMaleMaterial = CopyMaterials(_maleRenderer);
            _defaultFemaleMaterial = CopyMaterials(_femaleRenderer);

            SelectMale();
        }

        private IEnumerator Start() {
            // Yields one frame, so the two animator triggers are set on the frame after Start
            // begins.
            yield return null;
            _male.GetComponent<Animator>().SetTrigger("Left");
            _female.GetComponent<Animator>().SetTrigger("Right");
        }

        public void SelectMale() {
            SelectCharacter(_maleRenderer, _defaultMaleMaterial);
            DeselectCharacter(_femaleRenderer, _defaultFemaleMaterial);
        }

        public void SelectFemale() {
            SelectCharacter(_femaleRenderer, _defaultFemaleMaterial);
            DeselectCharacter(_maleRenderer, _defaultMaleMaterial);
        }

        private void SelectCharacter(SkinnedMeshRenderer rend, Material[] defaultMaterials) {
            // The snapshot and renderer arrays have equal length because both come from the same
            // renderer in Awake.
            for (int i = 0; i < rend.materials.Length; i++) {
                rend.materials[i].CopyPropertiesFromMaterial(defaultMaterials[i]);
            }
        }

        private void DeselectCharacter(SkinnedMeshRenderer rend, Material[] defaultMaterials) {
            for (int i = 0; i < rend.materials.Length; i++) {
                var mat = rend.materials[i];
                // Restores the default first so dimming never compounds: deselecting twice still
                // gives half, not a quarter.
                mat.CopyPropertiesFromMaterial(defaultMaterials[i]);
                var color = mat.GetColor("_Color");
                var flagOpacity = mat.GetFloat("_FlagOpacity");
                // Multiplying a Color by 0.5 scales all four channels, alpha too, so (1, 0.8, 0.6,
                // 1) becomes (0.5, 0.4, 0.3, 0.5).
                mat.SetColor("_Color", color * 0.5f);
                mat.SetFloat("_Gloss", 0);
                mat.SetFloat("_FlagOpacity", flagOpacity * 0.5f);
            }
        }

        private void SetFieFlags() {
            var texFlags = TextureCache.LoadTextureFromCache("Flags", "fie", 1024, 512);
            var texCountry = TextureCache.LoadTextureFromCache("CountryText", "fie", 256, 128);
            for (int i = 0; i < _maleRenderer.materials.Length; i++) {
                _maleRenderer.materials[i].SetTexture("_FlagTex", texFlags);
                _maleRenderer.materials[i].SetTexture("_CountryTex", texCountry);
            }

            for (int i = 0; i < _femaleRenderer.materials.Length; i++) {
                _femaleRenderer.materials[i].SetTexture("_FlagTex", texFlags);
                _femaleRenderer.materials[i].SetTexture("_CountryTex", texCountry);
            }
        }

        private Material[] CopyMaterials(SkinnedMeshRenderer rend) {
            var ret = new Material[rend.materials.Length];
            for (int i = 0; i < ret.Length; i++) {
                // new Material copies the material, so later edits on the renderer leave the
                // snapshot unchanged.
                ret[i] = new Material(rend.materials[i]);
            }

            return ret;
        }
    }
}
