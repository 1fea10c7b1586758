/*
 * A UI marker that follows a world locator through AlignToWorldObject and shows a city's name, a
 * lock overlay and a press hint. A single legacy Animation clip drives the lock state: Unlock
 * plays it, SetLocked poses the first frame and SetUnlocked poses the last. Awake injects
 * dependencies and shows the lock; Init then binds the camera and hides the lock for unlocked
 * cities. StartFlight asks the container's CityGrid to fly to the current tier without map
 * changes, then runs the stored callback once.
 */
using System;
using DG.Tweening;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.UI;
using PestelLib.Utils;
using S;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Fencing
{
    [RequireComponent(typeof(Animation))]
    public class CityMapMarker : MonoBehaviour
    {
        public Transform Locator { get; private set; }
        public Transform Target { get { return _worldAligner.Target; } }

        [Dependency]
        private Gui _gui;
        [Dependency]
        private SharedLogicCore _sharedLogicCore;

        [SerializeField]
        private Text _cityText;
        [SerializeField]
        private Text _cityFlippedText;
        [SerializeField]
        private AlignToWorldObject _worldAligner;
        [SerializeField]
        private GameObject _hintToPress;
        [SerializeField]
        private Animation _animation;
        [SerializeField]
        private GameObject _lockedObject;

        private Action _callback;

        /// <summary>
        /// The Animation component replaces any serialized reference, and the lock overlay starts
        /// visible; only Init with isUnlocked or SetUnlocked hides it.
        /// </summary>
        private void Awake()
        {
            ContainerHolder.Container.BuildUp(this);
            _animation = GetComponent<Animation>();
            _lockedObject.SetActive(true);
        }

        /// <summary>
        /// The press hint is hidden each time the marker is enabled.
        /// </summary>
        private void OnEnable()
        {
            SetHintShown(false);
        }

        /// <summary>
        /// Binds the aligner to the given camera and shows the normal text; a locked marker keeps
        /// its overlay.
        /// </summary>
        public void Init(Camera bindCamera, bool isUnlocked)
        {
            _worldAligner.OverrideCamera = bindCamera;

            if (isUnlocked)
            {
                _lockedObject.SetActive(false);
            }

            _cityText.transform.parent.gameObject.SetActive(true);
            _cityFlippedText.transform.parent.gameObject.SetActive(false);
        }

        public void SetLocator(Transform locator)
        {
            this.Locator = locator;
            _worldAligner.SetTarget(locator);
        }

        public void Unlock()
        {
            _animation.Play();
        }

        public bool IsPlayingAnim()
        {
            return _animation.isPlaying;
        }

        public void SetLocked()
        {
            _lockedObject.SetActive(true);
            // Rewinding and sampling frame 0 puts the marker in the clip's start pose even when
            // the clip is not playing.
            _animation.Rewind();
            _animation.clip.SampleAnimation(gameObject, 0);
        }

        public void SetUnlocked()
        {
            _lockedObject.SetActive(false);
            // Sampling the clip's final frame jumps straight to the unlocked pose without playing
            // it.
            _animation.clip.SampleAnimation(gameObject, _animation.clip.length);
        }

        public void SetCallback(Action callback)
        {
            _callback = callback;
        }

        public void SetHintShown(bool isShown)
        {
            _hintToPress.SetActive(isShown);
        }

        public void SetInfo(int level, string localizedCityName)
        {
            // Both texts get the name so FlipText can switch to the flipped one without another
            // update.
            _cityText.text = localizedCityName;
            _cityFlippedText.text = localizedCityName;
            _cityText.transform.parent.gameObject.SetActive(true);
            _cityFlippedText.transform.parent.gameObject.SetActive(false);
        }

        public void FlipText()
        {
            _cityText.transform.parent.gameObject.SetActive(false);
            _cityFlippedText.transform.parent.gameObject.SetActive(true);
        }

        /// <summary>
        /// Slides the grid camera to the current tier with mapAllowed false, so the map is bound to
        /// the camera but neither shown nor closed, then runs the stored callback.
        /// </summary>
        public void StartFlight()
        {
            CityGrid cityGrid = ContainerHolder.Container.Resolve<CityGrid>();
            CampaignTierDef curTierDef = _sharedLogicCore.Context.CampaignModule.GetCurrentTierDef();
            cityGrid.FocusOn(curTierDef, false, false);
            Continue();
        }
        
        /// <summary>
        /// The callback is cleared after it runs, so one SetCallback leads to at most one call.
        /// </summary>
        private void Continue()
        {
            if (_callback != null)
            {
                _callback();
                _callback = null;
            }
        }
    }
}
