/*
 * Reports the first saber hit of each attack to whoever listens on OnIntersect. The component
 * stays disabled until Activate, which rearms it and runs an intersection check at the given
 * timestamp. LateUpdate then checks again each frame and fires OnIntersect at most once per
 * activation. The Saber it reads is looked up among its children and fetched again whenever
 * SportsmanConstructor reports a new model or that model's WeaponChanger reports a new weapon.
 */
using System;
using PestelLib.SharedLogic;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public class Damager : MonoBehaviour
    {
        /// <summary>
        /// Starts as an empty lambda so LateUpdate can invoke it without a null check.
        /// </summary>
        public Action<Collider> OnIntersect = c => { };

        [Dependency] 
        private Sportsman _player;

        /// <summary>
        /// When set, LateUpdate stops calling CheckIntersection but still reads IsIntersection, so
        /// a hit found by the check in Activate is still reported.
        /// </summary>
        public bool SkipAllIntersections;

        private SportsmanConstructor _sportsmanConstructor;
        private WeaponChanger _weaponChanger;
        /// <summary>
        /// Set once the hit is reported and cleared only by Activate, which keeps LateUpdate from
        /// firing twice for one attack.
        /// </summary>
        private bool _wasExecuted;

        private Saber _saber;

        public BattleAction UsedBattleAction { get; set; }

        public Vector3 IntersectionPoint
        {
            get { return _saber.IntersectionPoint; }
        }

        public Vector3 ColliderForward
        {
            get { return _saber.ColliderForward; }
        }

        public Vector3 WeaponRoot
        {
            get { return _saber.StartPoint; }
        }
        
        public Vector3 WeaponTip
        {
            get { return _saber.EndPoint; }
        }


        private void Awake()
        {
            // Disabled here so LateUpdate does not run before the first Activate.
            enabled = false;
            _sportsmanConstructor = GetComponent<SportsmanConstructor>();
            _sportsmanConstructor.SubscribeOnModelChanged(OnModelChanged);
        }

        private void Start()
        {
            ContainerHolder.Container.BuildUp(this);
            _saber = GetComponentInChildren<Saber>();
        }

        public void Activate(float timestamp)
        {
            enabled = true;
            _wasExecuted = false;

            if (_saber == null)
            {
                _saber = GetComponentInChildren<Saber>();
            }

            if (_saber == null || UsedBattleAction == null || UsedBattleAction.Def == null) return;

            _saber.Reset();
            _saber.IsShapeChangingAllowed = UsedBattleAction.Def.AllowChangeSaberShape;
            _saber.CheckIntersection(timestamp);
        }

        private void OnDestroy()
        {
            if (_sportsmanConstructor != null)
            {
                _sportsmanConstructor.UnsubscribeOnModelChanged(OnModelChanged);
            }
            if (_weaponChanger != null)
            {
                _weaponChanger.OnWeaponChanged -= OnWeaponChanged;
            }
        }

        private void OnDisable()
        {
        }

        private void LateUpdate()
        {
            if (_wasExecuted) return;

            if (!SkipAllIntersections)
            {
                _saber.CheckIntersection(Time.time);
            }

            if (!_saber.IsIntersection) return;

            _wasExecuted = true;
            OnIntersect(_saber.HitInfo.collider);
        }


        /// <summary>
        /// The old changer's handler is removed before the new changer is found, so a replaced
        /// model leaves no stale subscription; the direct call picks up the current saber at once.
        /// </summary>
        private void OnModelChanged()
        {
            if (_weaponChanger != null)
            {
                _weaponChanger.OnWeaponChanged -= OnWeaponChanged;
            }

            _weaponChanger = GetComponentInChildren<WeaponChanger>();

            _weaponChanger.OnWeaponChanged += OnWeaponChanged;
            OnWeaponChanged();
        }

        private void OnWeaponChanged()
        {
            _saber = GetComponentInChildren<Saber>();
        }
    }
}
