/*
 * Creates one preview model per weapon listed in the customization screen's weapon slot and
 * parents each to the screen's preview slot. Each model is the prefab whose GameObject name equals
 * that weapon's ModelId, placed at the slot origin on the slot's layer, with a copy of the weapon
 * collider attached. Models are added to the ObjectPreview in weapon-part order, so a weapon's
 * selection index is also its preview index.
 */
using System.Collections.Generic;
using System.Linq;
using PestelLib.UI;
using UnityDI;
using UnityEngine;
using PestelLib.Utils;


namespace Fencing
{
    public class CustomizationWeaponSpawner : MonoBehaviour
    {
        [SerializeField] private Collider _weaponCollider;
        [SerializeField] private List<GameObject> _weapons;

        [Dependency] private CustomizationScreen _customizationScreen;

        public void Init()
        {
            ContainerHolder.Container.BuildUp(this);

            for (int i = 0; i < _customizationScreen.CustomizationWeaponSlotModel.ViewModel.Parts.Count; ++i)
            {
                var wpnViewModel = _customizationScreen.CustomizationWeaponSlotModel.ViewModel.Parts.GetItem(i);

                var slot = _customizationScreen.Slot;

                // Prefabs are matched by GameObject name against the view model's ModelId, and the
                // first match is used.
                var wpn = _weapons.FirstOrDefault(x => x.name == wpnViewModel.ModelId);

                var spawnedWpn = Instantiate(wpn);

                spawnedWpn.transform.SetParent(slot, false);

                spawnedWpn.transform.localPosition = Vector3.zero;

                spawnedWpn.transform.localRotation = Quaternion.identity;

                spawnedWpn.ChangeLayersRecursively(slot.gameObject.layer);

                // The collider copy is attached as a child, turned -90 degrees about X and moved
                // 0.33 units along the weapon's local Z axis.
                var collider = Instantiate(_weaponCollider);
                collider.transform.parent = spawnedWpn.transform;
                collider.transform.localRotation = Quaternion.Euler(-90, 0, 0);
                collider.transform.localPosition = new Vector3(0, 0, 0.33f);

                _customizationScreen.ObjectPreview.AddModel(spawnedWpn.transform);
            }
        }
    }
}
