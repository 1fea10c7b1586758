using System;
using Assets.Scripts.Fencing.Animation;
using PestelLib.MecanimExtensions;
using S;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// What an animator state tells when it is entered or left (set on the state's StateChangeNotify):
    /// its tag ("Idle", "Attack", "Parry", "JumpBack", "Cutscene" ...) and the id of its animation.
    /// </summary>
    [Serializable]
    public class AnimationStateInfo
    {
        [SerializeField]
        private string _tag;

        [SerializeField]
        private AnimationId _animId;

        public AnimationStateInfo()
        {
        }

        public AnimationStateInfo(string tag, AnimationId animId)
        {
            _tag = tag;
            _animId = animId;
        }

        public string Tag
        {
            get { return _tag; }
        }

        public AnimationId AnimId
        {
            get { return _animId; }
        }
    }

    /// <summary>
    /// Sits on a fencer's model and turns what its animations say (state changes sent by
    /// StateChangeNotify, events of the clips called by name) into C# events. The tag and animation
    /// id of the state last entered are kept.
    /// </summary>
    public class AnimEventDispatcher : MonoBehaviour, IBaseAnimDispatcher
    {
        public event Action<AnimationStateInfo> OnAnimatorStateEnterEvent = x => { };
        public event Action<AnimationStateInfo> OnAnimatorStateExitEvent = x => { };
        public event Action<float> OnHitStart = x => { };
        public event Action OnHitEnd = () => { };
        public event Action OnAttackComplete = () => { };
        public event Action OnBlockStart = () => { };
        public event Action OnBlockEnd = () => { };
        public event Action OnBlockComplete = () => { };
        public event Action OnCanInterruptByAction = () => { };
        public event Action OnFirstStepEnd = () => { };

        public string AnimTag { get; private set; }

        public AnimationId AnimId { get; private set; }

        public AnimEventProcessor AnimEventProcessor
        {
            get { return GetComponent<AnimEventProcessor>(); }
        }

        public void OnAnimatorStateEnter(AnimationStateInfo stateInfo)
        {
            AnimTag = stateInfo.Tag;
            AnimId = stateInfo.AnimId;
            OnAnimatorStateEnterEvent(stateInfo);
        }

        public void OnAnimatorStateExit(AnimationStateInfo stateInfo)
        {
            OnAnimatorStateExitEvent(stateInfo);
        }

        public void HitStart()
        {
            OnHitStart(Time.time);
        }

        public void HitEnd()
        {
            OnHitEnd();
        }

        public void AttackComplete()
        {
            OnAttackComplete();
        }

        public void BlockStart()
        {
            OnBlockStart();
        }

        public void BlockEnd()
        {
            OnBlockEnd();
        }

        public void BlockComplete()
        {
            OnBlockComplete();
        }

        public void CanInterruptByAction()
        {
            OnCanInterruptByAction();
        }

        public void FirstStep()
        {
            OnFirstStepEnd();
        }
    }

    /// <summary>
    /// Sits on a fencer's model and turns the sound events of its clips into C# events.
    /// </summary>
    public class AnimEventSoundDispatcher : MonoBehaviour
    {
        public event Action OnStepSoft = () => { };
        public event Action OnStepNorm = () => { };
        public event Action OnStepHard = () => { };
        public event Action OnWeaponWhoosh = () => { };

        public void StepSoftSound()
        {
            OnStepSoft();
        }

        public void StepNormSound()
        {
            OnStepNorm();
        }

        public void StepHardSound()
        {
            OnStepHard();
        }

        public void WeaponWhooshSound()
        {
            OnWeaponWhoosh();
        }
    }
}
