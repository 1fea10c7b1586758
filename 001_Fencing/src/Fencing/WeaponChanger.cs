#if !(UNITY_WP8 || UNITY_WP8_1)
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogic.Modules;
using PestelLib.Utils;
using UnityDI;
using UnityEngine;
using System.Linq;

namespace Fencing
{
    public class WeaponChanger : InitableMonoBehaviour
    {
        [Dependency, UsedImplicitly] private SharedLogicCore _sharedLogicCore;
        [Dependency, UsedImplicitly] private GameBBMediator _gameBbMediator;
        [Dependency, UsedImplicitly] private DefinitionsComponent _defs;

        public event Action OnWeaponChanged = ()=>{  };

        private WeaponModule _weaponModule;
        private Sportsman _sportsman;
        private GameObject _weapon;
        
        private string[] _bones = new string[]
        {
            "gun",
            "gun1",
            "gun2",
            "gun3",
            "gun4",
            "gun5",
            "gun6",
            "gun7"
        };
        
        private List<Transform> _bindedBones = new List<Transform>();

        protected override void SafeStart()
        {
            _weaponModule = _sharedLogicCore.Context.WeaponModule;
            _sportsman = GetComponentInParent<Sportsman>();
            if (_sportsman == null || _sportsman.IsMainPlayer == true)
            {
                _weaponModule.OnChangeActiveWeapon += OnChangeActiveWeapon;
                OnChangeActiveWeapon();
            }
            else /*enemy player*/
            {
                if (string.IsNullOrEmpty(_gameBbMediator.CurrentLevelId))
                {
                    return;
                }

                var levelDef = _gameBbMediator.CurrentLevel.Def;
                var preset = _defs.Defs.CustomizationPresetDefs.FirstOrDefault(x => x.Id == levelDef.OppCustomization);
                if (preset != null)
                {
                    SetWeapon(preset.WeaponId);
                }
            }
        }

        private void OnChangeActiveWeapon()
        {
            SetWeapon(_weaponModule.ActiveWeapon);
        }

        void OnDestroy()
        {
            if (_weaponModule != null)
            {
                _weaponModule.OnChangeActiveWeapon -= OnChangeActiveWeapon;
            }
            DestroyWeapon();
        }

        public void SetWeapon(string weaponId)
        {
            DestroyWeapon();
            var prefab = Resources.Load<GameObject>("WeaponsIngame/" + weaponId);
            if (prefab == null)
            {
                Debug.LogError("Can't instantiate weapon " + weaponId);
                return;
            }
            _weapon = Instantiate(prefab);
            if (_weapon == null)
            {
                Debug.LogError("Can't instantiate weapon " + prefab.name);
                return;
            }
            LayerUtils.ChangeLayersRecursively(_weapon.transform, gameObject.layer);
            _weapon.transform.SetParent(transform, false);
            _weapon.transform.localPosition = Vector3.zero;
            _weapon.transform.localRotation = Quaternion.identity;

            var mainBone = transform.FindInChildren(GetBoneName(0));
            var weaponMainBone = _weapon.transform.FindInChildren(GetBoneName(0));
            weaponMainBone.SetParent(mainBone, false);
            weaponMainBone.localPosition = Vector3.zero;
            weaponMainBone.localRotation = Quaternion.identity;
            
            _bindedBones.Add(weaponMainBone);
            
             for (int i = _bones.Length - 1; i > 0; i--)
             {
                var mainBoneChild = mainBone.FindInChildren(GetBoneName(i));
                var weaponBoneChild = weaponMainBone.FindInChildren(GetBoneName(i));
                weaponBoneChild.SetParent(mainBoneChild, false);
                weaponBoneChild.localPosition = Vector3.zero;
                weaponBoneChild.localRotation = Quaternion.identity;

                _bindedBones.Add(weaponBoneChild);
             }

             OnWeaponChanged();
        }

        private string GetBoneName(int idx)
        {
            return "SM_" + _bones[idx];
        }

        private void DestroyWeapon()
        {
            if (_bindedBones != null)
            {
                for (int i = _bindedBones.Count - 1; i >=0; i--)
                {
                    if (_bindedBones[i] != null && _bindedBones[i].gameObject != null)
                    {
                        Destroy(_bindedBones[i].gameObject);
                    }
                }
                _bindedBones.Clear();
            }

            if (_weapon != null)
            {
                Destroy(_weapon);
            }
        }
    }
}
#endif
