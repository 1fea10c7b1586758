/*
 * Animates a preview character that loops between idle and an attack, and swaps in a different
 * attack clip when the bound text value names another move. Entering an Idle-tagged state restarts
 * a timer that fires the Attack trigger after _timeInIdle seconds. A new value waits until the
 * character is idle, then overrides the current clip through an AnimatorOverrideController. Update
 * passes the local z position to the Animator every frame.
 */
using System.Collections;
using System.Linq;
using UiData;
using UnityDI;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace Fencing
{
    public class RepertuarCharacter : UITextBinding
    {
        [Dependency] private Animator _animator;
        [Dependency] private AnimEventDispatcher _animEventDispatcher;

        [System.Serializable]
        public class StateToClip
        {
            public string AnimName;
            public AnimationClip AnimClip;
        }

        /// <summary>
        /// Name of the clip slot that is currently overridden; after each swap it becomes the new
        /// clip's name, so the next override targets that name.
        /// </summary>
        [SerializeField] private string _currentAnimName = "step_attack_fast";
        [SerializeField] private float _timeInIdle = 1.5f;
        [SerializeField] private StateToClip[] _stateToClips;

        private Coroutine _attackCoroutine;

        public override void Awake()
        {
            base.Awake();
            ContainerHolder.Container.BuildUp(this);

            _animEventDispatcher.OnAnimatorStateEnterEvent += AnimEventDispatcherOnOnAnimatorStateEnterEvent;
        }

        private void AnimEventDispatcherOnOnAnimatorStateEnterEvent(AnimationStateInfo stateInfo)
        {
            if (_animEventDispatcher.AnimTag == "Idle")
            {
                // Stopping the pending timer keeps at most one Attack trigger scheduled for each
                // Idle entry.
                if(_attackCoroutine != null)
                {
                    StopCoroutine(_attackCoroutine);
                }

                _attackCoroutine = StartCoroutine(PlayAttack());
            }
        }

        private void Update()
        {
            _animator.SetFloat("Position", transform.localPosition.z);
        }

        private IEnumerator PlayAttack()
        {
            yield return new WaitForSeconds(_timeInIdle);
            _animator.SetTrigger("Attack");
        }

        protected override void ApplyNewValue(string newValue)
        {
            // Looks the clip up by name; an unknown name logs a warning and leaves the animation
            // as it is.
            var stateToClip = _stateToClips.FirstOrDefault(x => x.AnimName == newValue);

            if (stateToClip == null)
            {
                Debug.LogWarning("Anim " + newValue + " not found in _stateToClips");
                return;
            }

            StartCoroutine(SetNewAnim(stateToClip.AnimClip));
        }

        private IEnumerator SetNewAnim(AnimationClip clip)
        {
            // Checks once per frame, so the clip is replaced only while the Idle tag is active and
            // never during an attack.
            while (_animEventDispatcher.AnimTag != "Idle")
            {
                yield return new WaitForEndOfFrame();
            }

            SetAnimationClip(clip);
        }

        private void SetAnimationClip(AnimationClip clip)
        {
            // Each swap wraps the Animator's current controller, which after the first swap is
            // itself the previous override controller.
            var overrideController = new AnimatorOverrideController
            {
                runtimeAnimatorController = _animator.runtimeAnimatorController
            };

            overrideController[_currentAnimName] = clip;
            _animator.runtimeAnimatorController = overrideController;
            _currentAnimName = clip.name;
        }
    }
}
