/*
 * Shows a preview of the weapon whose name arrives through a text binding. Each new value destroys
 * the previous preview and picks the matching prefab from the inspector list. The prefab is
 * instantiated under the slot of the parent ChangeWeaponScreen, gets its own copy of the collider
 * template, and is registered with that screen's object preview. A name with no matching prefab
 * leaves nothing shown.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.UI;
using PestelLib.Utils;
using UiData;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Fencing
{
    public class WeaponPreviewSpawner : UITextBinding
    {
        [SerializeField]
        private List<GameObject> _weapons;
        [SerializeField] 
        private Collider _weaponCollider;

        private GameObject _currentWeapon;
        private Transform _slot;
        private ChangeWeaponScreen _changeWeaponScreen;

        public GameObject CurrentWeapon
        {
            get { return _currentWeapon; }
        }

        protected override void ApplyNewValue(string newValue)
        {
            if (_currentWeapon != null)
            {
                GameObject.Destroy(_currentWeapon);
                _currentWeapon = null;
            }

            // Matching is by exact GameObject name. If two prefabs share a name, the earlier one
            // in the list wins.
            var weapon = _weapons.FirstOrDefault(wpn => wpn.name == newValue);

            if (weapon != null)
            {
                // The parent screen and its slot are looked up on the first match and then cached
                // for later values.
                if (_changeWeaponScreen == null)
                {
                    _changeWeaponScreen = GetComponentInParent<ChangeWeaponScreen>();
                }

                if (_slot == null)
                {
                    _slot = _changeWeaponScreen.Slot;
                }

                _currentWeapon = Instantiate(weapon);
                _currentWeapon.transform.SetParent(_slot, false);
                _currentWeapon.transform.localPosition = Vector3.zero;
                _currentWeapon.transform.localRotation = Quaternion.identity;
                // The preview takes the slot's layer, so it renders wherever the slot renders.
                LayerUtils.ChangeLayersRecursively(_currentWeapon, _slot.gameObject.layer);

                var collider = Instantiate(_weaponCollider);
                collider.transform.parent = _currentWeapon.transform;
                collider.transform.localRotation = Quaternion.Euler(-90, 0, 0);
                collider.transform.localPosition = new Vector3(0f, 0f, 0.33f);

                _changeWeaponScreen.ObjectPreview.AddModel(_currentWeapon.transform);
            }
        }

        /// <summary>
        /// The preview is parented to the slot, not to this object, so it has to be destroyed here
        /// by hand.
        /// </summary>
        void OnDestroy()
        {
            if (_currentWeapon != null)
            {
                GameObject.Destroy(_currentWeapon);
            }
        }
    }
}
