using System;
using System.Collections.Generic;
using S;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The state machine of a fencer's model: it takes the variables the game sets, plays the
    /// animator state of the action the fencer runs, of its back jump and of the menu scenes, and
    /// passes on the animation events of those states. The engine stand-in plays no clip, so the
    /// events a clip carries (the hit window of an attack, the block window of a parry, the end of
    /// a jump) are raised here at the clip times below, in game time.
    /// </summary>
    public class CharacterFSM
    {
        public enum FsmEvent
        {
            ExitSabreIdle,
            OnRegistrationScreen,
            OnCustomizationPreview,
            OnCustomizationLookUp,
            OnCustomizationLookDown,
            OnCustomizationLookHelmet,
            OnLoadingScreen,
            OnEndLoadingAnim
        }

        public enum FsmState
        {
            Idle,
            Attack,
            JumpBack,
            Showcase
        }

        private const string IdleTag = "Idle";
        private const string AttackTag = "Attack";
        private const string ParryTag = "Parry";
        private const string JumpBackTag = "JumpBack";

        private readonly List<KeyValuePair<float, Action<AnimEventDispatcher>>> _timeline = new List<KeyValuePair<float, Action<AnimEventDispatcher>>>();
        private SportsmanConstructor _constructor;
        private AnimationStateInfo _stateInfo;
        private float _stateTime;

        public FsmState state { get; private set; }

        public string BattleActionType { get; set; }
        public bool HappyAnimationActivated { get; set; }
        public bool InitDone { get; set; }
        public bool IsMainPlayer { get; set; }
        public int MovementDirection { get; set; }
        public bool OnGotDamage { get; set; }
        public bool TargetWasIntersected { get; set; }
        public string VSStart { get; set; }
        public string VSIdle { get; set; }
        public string VSEnd { get; set; }

        public void Init(SportsmanConstructor constructor)
        {
            _constructor = constructor;
        }

        private Animator Animator
        {
            get { return _constructor != null ? _constructor.Animator : null; }
        }

        private AnimEventDispatcher Dispatcher
        {
            get { return _constructor != null ? _constructor.AnimEventDispatcher : null; }
        }

        /// <summary>
        /// The menu scenes: each event is the trigger of the animator state it shows.
        /// </summary>
        public void ProcessEvent(FsmEvent evt)
        {
            var animator = Animator;
            switch (evt)
            {
                case FsmEvent.ExitSabreIdle:
                    if (animator != null)
                    {
                        animator.SetTrigger(evt.ToString());
                    }
                    Enter(FsmState.Idle, IdleTag, AnimationId.AnimIdle);
                    return;
                case FsmEvent.OnLoadingScreen:
                    if (animator != null)
                    {
                        animator.Play(VSStart);
                    }
                    break;
                case FsmEvent.OnEndLoadingAnim:
                    if (animator != null)
                    {
                        animator.Play(VSEnd);
                    }
                    break;
                default:
                    if (animator != null)
                    {
                        animator.SetTrigger(evt.ToString());
                    }
                    break;
            }
            _timeline.Clear();
            state = FsmState.Showcase;
        }

        /// <summary>
        /// The fencer runs (or restarts with) the action named in BattleActionType. Attacks open a
        /// hit window and end with AttackComplete; parries (and every action of a sabre defender)
        /// open a block window, may be interrupted partway and end with BlockComplete; safe attacks
        /// hold a block while they strike.
        /// </summary>
        public void StartAction(BattleActionSubset subset, bool isDefending)
        {
            if (Animator != null)
            {
                Animator.SetTrigger("ExecuteAction");
                Animator.Play(BattleActionType);
            }

            AnimationId animId;
            Enum.TryParse("Anim" + BattleActionType, out animId);

            if (isDefending || subset == BattleActionSubset.Defence)
            {
                Enter(FsmState.Attack, ParryTag, animId);
                At(0.05f, d => d.BlockStart());
                At(0.35f, d => d.CanInterruptByAction());
                At(0.5f, d => d.BlockEnd());
                At(0.6f, d => d.BlockComplete());
            }
            else
            {
                Enter(FsmState.Attack, AttackTag, animId);
                if (subset == BattleActionSubset.SafeAttack)
                {
                    At(0f, d => d.BlockStart());
                    At(0.4f, d => d.BlockEnd());
                }
                At(0.25f, d => d.HitStart());
                At(0.45f, d => d.HitEnd());
                At(0.7f, d => d.AttackComplete());
            }
        }

        /// <summary>
        /// The running action was cancelled: back to idle. A back jump is not cut short, since only
        /// its end lets the fencer act again.
        /// </summary>
        public void AbortAction()
        {
            if (state == FsmState.Attack)
            {
                Enter(FsmState.Idle, IdleTag, AnimationId.AnimIdle);
            }
        }

        /// <summary>
        /// The jump back after a touch or a blocked last attack; its clip ends with AttackComplete.
        /// </summary>
        public void StartBackJump()
        {
            if (Animator != null)
            {
                Animator.Play(JumpBackTag);
            }
            Enter(FsmState.JumpBack, JumpBackTag, AnimationId.AnimJumpBack);
            At(0.4f, d => d.AttackComplete());
        }

        public void Update(float deltaTime)
        {
            // One-shot variables: the animator plays their reaction once, then they are cleared.
            if (OnGotDamage && Animator != null)
            {
                Animator.SetTrigger("OnGotDamage");
            }
            if (TargetWasIntersected && Animator != null)
            {
                Animator.SetTrigger("TargetWasIntersected");
            }
            OnGotDamage = TargetWasIntersected = false;

            if (_timeline.Count == 0)
            {
                return;
            }

            _stateTime += deltaTime;
            var dispatcher = Dispatcher;
            while (_timeline.Count > 0 && _timeline[0].Key <= _stateTime)
            {
                var evt = _timeline[0].Value;
                _timeline.RemoveAt(0);
                if (dispatcher != null)
                {
                    evt(dispatcher);
                }
            }

            // A handler may have started another state; only a finished one goes back to idle.
            if (_timeline.Count == 0 && state != FsmState.Idle && state != FsmState.Showcase)
            {
                Enter(FsmState.Idle, IdleTag, AnimationId.AnimIdle);
            }
        }

        private void At(float time, Action<AnimEventDispatcher> evt)
        {
            _timeline.Add(new KeyValuePair<float, Action<AnimEventDispatcher>>(time, evt));
        }

        private void Enter(FsmState newState, string tag, AnimationId animId)
        {
            _timeline.Clear();
            _stateTime = 0f;
            var dispatcher = Dispatcher;
            if (dispatcher != null && _stateInfo != null)
            {
                dispatcher.OnAnimatorStateExit(_stateInfo);
            }
            state = newState;
            _stateInfo = new AnimationStateInfo(tag, animId);
            if (dispatcher != null)
            {
                dispatcher.OnAnimatorStateEnter(_stateInfo);
            }
        }
    }

    /// <summary>
    /// Holds a fencer's CharacterFSM on the fencer and feeds it: the actions its PlayerAttack runs
    /// or aborts, its back jumps, and time.
    /// </summary>
    public class CharacterFSMHolder : InitableMonoBehaviour
    {
        [Dependency]
        private PlayerAttack _attack;

        [Dependency]
        private PlayerBackJump _backJump;

        private readonly CharacterFSM _fsm = new CharacterFSM();

        public CharacterFSM Fsm
        {
            get { return _fsm; }
        }

        private void Awake()
        {
            _fsm.Init(GetComponent<SportsmanConstructor>());
        }

        protected override void SafeStart()
        {
            // The model may have been added after Awake.
            _fsm.Init(GetComponent<SportsmanConstructor>());
            _attack.OnActionExecute += OnActionStart;
            _attack.OnActionRestart += OnActionStart;
            _attack.OnAbortAction += _fsm.AbortAction;
            _backJump.OnBackJump += _fsm.StartBackJump;
        }

        public void ProcessEvent(CharacterFSM.FsmEvent evt)
        {
            _fsm.ProcessEvent(evt);
        }

        public override void SafeUpdate()
        {
            _fsm.Update(Time.deltaTime);
        }

        private void OnActionStart()
        {
            var action = _attack.CurrentAction;
            _fsm.StartAction(action.Def.Subset, _attack.CurSabreState == PlayerAttack.SabreState.DEFENDING);
        }

        private void OnDestroy()
        {
            if (_attack != null)
            {
                _attack.OnActionExecute -= OnActionStart;
                _attack.OnActionRestart -= OnActionStart;
                _attack.OnAbortAction -= _fsm.AbortAction;
            }
            if (_backJump != null)
            {
                _backJump.OnBackJump -= _fsm.StartBackJump;
            }
        }
    }
}
