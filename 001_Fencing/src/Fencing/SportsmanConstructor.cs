/*
 * Builds the visual model of a fencer and swaps it when the character changes. Construct reads the
 * Sportsman component on the same object, takes the prefab name mapped to its gender, loads that
 * prefab from Resources under "Characters/", and then listens for character changes to rebuild.
 * Each build destroys the previous body and parents the new one here. It caches named child
 * transforms, the chest and head mesh colliders, the body renderer and the helmet flare renderers,
 * moves the whole hierarchy to the "Character" layer and raises the model-changed event. Gender
 * and the prefab lookup read the Sportsman cached by Construct, so Construct must run before
 * either is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PestelLib.MecanimExtensions;
using PestelLib.Utils;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public class SportsmanConstructor : MonoBehaviour
    {
        /// <summary>
        /// Inspector list pairing a gender with a prefab name; CharPrefabName takes the first entry
        /// whose CharType matches, so later entries for the same gender are ignored.
        /// </summary>
        [SerializeField] private List<PlayerCharToModel> _characterPrefabsMap;
        /// <summary>
        /// Name of the child transform that RaycastOrigin looks up in the body.
        /// </summary>
        [SerializeField] private string _rapiereSlotName = "Cylinder001";
        [SerializeField] private string _rapiereSparksSlotName = "WEAPON_SPARKS_LOC";
        [SerializeField] private string _wireSlotName = "WireLoc";
        [SerializeField] private GameObject _rapierePrefab;
        private Sportsman _sportsman;
        private const string _chestName = "Chest_M";
        private const string BoneNamePrefix = "SM_";
        private const string ChestHitBoxName = "MaleChestCollision";
        private const string HeadHitBoxName = "HeadCollision";
        private const string HelmetFlaresRootName = "HelmetFlares";
        private const string SportsmanBodyName = "sportsman_model";
        /// <summary>
        /// Name of the prefab currently built; InstantiateCharacter compares against it to skip
        /// rebuilding an identical model.
        /// </summary>
        private string _prefabName;
        private GameObject _body;
        /// <summary>
        /// Filled on the first read of RaycastOrigin and reused for as long as it compares
        /// non-null.
        /// </summary>
        private Transform _cachedRaycastOrigin;
        private Transform _rapiereSparksSlot;
        private Transform _chestOrigin;
        private Transform _wireSlot;

        public MeshCollider[] HitBoxes { get; private set; }
        public MeshCollider ChestHitBox { get; private set; }
        public MeshCollider HeadHitBox { get; private set; }
        public MeshRenderer[] HelmetFlares { get; private set; }
        public SkinnedMeshRenderer BodyRenderer { get; private set; }

        /// <summary>
        /// Set to true at the end of each completed build; the public setter lets other code clear
        /// it.
        /// </summary>
        public bool InitDone { get; set; }

        public Transform RaycastOrigin
        {
            get
            {
                if (_cachedRaycastOrigin == null)
                {
                    _cachedRaycastOrigin = _body.transform.FindInChildren(_rapiereSlotName);
                }

                return _cachedRaycastOrigin;
            }
        }

        public AnimEventProcessor AnimEventProcessor
        {
            get
            {
                // There is no body before the first build, so this accessor and the ones below
                // return null instead of reading components. They query the current body on every
                // call rather than caching.
                if (_body == null)
                {
                    return null;
                }

                return _body.GetComponent<AnimEventProcessor>();
            }
        }

        public Animator Animator
        {
            get
            {
                if (_body == null)
                {
                    return null;
                }

                return _body.GetComponent<Animator>();
            }
        }

        public AnimEventDispatcher AnimEventDispatcher
        {
            get
            {
                if (_body == null)
                {
                    return null;
                }

                return _body.GetComponent<AnimEventDispatcher>();
            }
        }

        public AnimEventSoundDispatcher AnimEventSoundDispatcher
        {
            get
            {
                if (_body == null)
                {
                    return null;
                }

                return _body.GetComponent<AnimEventSoundDispatcher>();
            }
        }

        public AnimatorAligner AnimatorAligner
        {
            get
            {
                if (_body == null)
                {
                    return null;
                }

                return _body.GetComponent<AnimatorAligner>();
            }
        }

        public GameObject Body
        {
            get { return _body; }
        }

        public Transform RapiereSparksSlot
        {
            get { return _rapiereSparksSlot; }
        }

        public Transform ChestOrigin
        {
            get { return _chestOrigin; }
        }

        /// <summary>
        /// Reads through the Sportsman cached by Construct, so it cannot be used before Construct
        /// runs.
        /// </summary>
        public S.PlayerChar Gender
        {
            get { return _sportsman.GetGender(); }
        }

        public Transform WireSlot
        {
            get { return _wireSlot; }
        }

        private string CharPrefabName
        {
            get
            {
                // For example, if the list holds one entry for Man and one for Woman and the
                // gender is Woman, this picks the Woman entry's prefab name.
                var map = _characterPrefabsMap.FirstOrDefault(x => x.CharType == Gender);
                // When no entry matches, null is returned, and InstantiateCharacter treats that as
                // nothing to build.
                if (map == null)
                {
                    return null;
                }

                return map.PrefabName;
            }
        }

        /// <summary>
        /// Builds the first model before subscribing, so the change handler only handles later
        /// character switches.
        /// </summary>
        public void Construct()
        {
            _sportsman = GetComponent<Sportsman>();
            InstantiateCharacter(CharPrefabName);

            _sportsman.OnChangeCharacter += SportsmanOnOnChangeCharacter;
        }

        /// <summary>
        /// A subscriber that arrives after a body already exists is called once right away, so it
        /// does not miss the earlier build. It is then called again on every later rebuild.
        /// </summary>
        public void SubscribeOnModelChanged(Action action)
        {
            if (_body != null)
            {
                action();
            }

            OnModelChanged += action;
        }

        public void UnsubscribeOnModelChanged(Action action)
        {
            OnModelChanged -= action;
        }

        /// <summary>
        /// Needs a built body, because BodyRenderer is only assigned inside InstantiateCharacter.
        /// </summary>
        public bool IsVisible()
        {
            return BodyRenderer.enabled;
        }

        /// <summary>
        /// Starts with an empty handler so InstantiateCharacter can raise it without a null check.
        /// </summary>
        private event Action OnModelChanged = () => { };

        /// <summary>
        /// The parameterless GetComponentsInChildren skips inactive objects. On each visited object
        /// only the first Renderer and the first Collider found are toggled.
        /// </summary>
        public void SetEnabled(bool isEnabled)
        {
            foreach (var child in GetComponentsInChildren<Transform>())
            {
                var renderer = child.GetComponent<Renderer>();
                if (renderer != null)
                {
                    renderer.enabled = isEnabled;
                }

                var collider = child.GetComponent<Collider>();
                if (collider != null)
                {
                    collider.enabled = isEnabled;
                }
            }
        }

        private void InstantiateCharacter(string prefabName)
        {
            // A null or empty name, such as when the gender has no mapping, keeps the current body
            // unchanged.
            if (string.IsNullOrEmpty(prefabName))
            {
                return;
            }

            // Requesting the prefab that is already built does nothing, so repeated change events
            // with the same gender do not rebuild.
            if (prefabName.Equals(_prefabName))
            {
                return;
            }

            if (_body != null)
            {
                Destroy(_body);
            }

            _prefabName = prefabName;

            var asset = (GameObject)Resources.Load("Characters/" + prefabName);

            _body = Instantiate(asset);
            // Passing false keeps the prefab's local position, rotation and scale relative to this
            // object.
            _body.transform.SetParent(transform, false);

            _rapiereSparksSlot = _body.transform.FindInChildren(_rapiereSparksSlotName);
            _chestOrigin = _body.transform.FindInChildren(BoneNamePrefix + _chestName);
            _wireSlot = _body.transform.FindInChildren(_wireSlotName);

            // The prefab must contain children with these names that carry the expected
            // components. Each lookup runs before OnModelChanged is raised.
            ChestHitBox = _body.transform.FindInChildren(ChestHitBoxName).GetComponent<MeshCollider>();
            HeadHitBox = _body.transform.FindInChildren(HeadHitBoxName).GetComponent<MeshCollider>();
            BodyRenderer = _body.transform.FindInChildren(SportsmanBodyName).GetComponent<SkinnedMeshRenderer>();

            HitBoxes = new[]
            {
                ChestHitBox,
                HeadHitBox
            };

            // The true argument to GetComponentsInChildren inside SetLayerOnAll also includes
            // inactive children, so hidden parts get the layer as well.
            SetLayerOnAll(_body, LayerMask.NameToLayer("Character"));

            Transform helmetFlarRoot = _body.transform.FindInChildren(HelmetFlaresRootName);
            HelmetFlares = helmetFlarRoot.GetComponentsInChildren<MeshRenderer>();

            // Raised only after every cached reference points at the new body, so subscribers such
            // as movement code see a complete model. InitDone is set afterwards.
            OnModelChanged();
            InitDone = true;
        }

        private void SportsmanOnOnChangeCharacter()
        {
            // An undefined gender keeps whatever model is already built.
            if (Gender == S.PlayerChar.NotDefined)
            {
                return;
            }

            InstantiateCharacter(CharPrefabName);
        }

        private static void SetLayerOnAll(GameObject obj, int layer)
        {
            var transforms = obj.GetComponentsInChildren<Transform>(true);
            foreach (var trans in transforms)
            {
                trans.gameObject.layer = layer;
            }
        }

        /// <summary>
        /// Serializable so the prefab map can be edited in the inspector.
        /// </summary>
        [System.Serializable]
        public class PlayerCharToModel
        {
            public string PrefabName;
            public S.PlayerChar CharType;
        }
    }
}
