/*
 * Holds the MonoBehaviours and animator state behaviours for a fencing arena. The central piece,
 * AnimatorAligner, moves a fencer's parent transform along x on each animator move. It takes its
 * movement from root-motion velocity, averages it with the opponent's velocity when the two get
 * too close, and clamps the result to limits set through SetMoveRestriction and
 * SetDistanceBetweenOpponents. An animator-state-enter event tagged "Cutscene" switches it to raw
 * root motion. ArenaEffectsController relays battle, round and hit events from the mediator and
 * both sportsmen to ArenaDynamicObject subclasses such as ArenaHitDigits. The remaining components
 * forward animator state changes, animate materials, textures and the camera per frame or in
 * coroutines, and count hits the player lands during opponent attacks.
 */
using System;
using System.Collections;
using System.Linq;
using JetBrains.Annotations;
using S;
using UnityEngine;

namespace Fencing
{

    /// <summary>
    /// Applies movement to the parent transform rather than to the animator's own transform, so the
    /// parent carries the fencer while the animated child follows.
    /// </summary>
    public class AnimatorAligner : UnityDI.InitableMonoBehaviour
    {

        /// <summary>
        /// Used only in restricted mode, and only when layer 0 is in transition while the
        /// "MultiTransition" animator bool is set; own velocity 2 with the default 0.5 becomes 1
        /// before any blending.
        /// </summary>
        [TooltipAttribute("UnityHack: Transition during another one is not properly supported in Unity, it leads to incorrect animator data, this modifier reduces speed in this case, such transitions also have reduced duration in AnimatorCrossfade.")]
        [SerializeField]
        private float _multiTransitionSpeedModifier = 0.5f;

        /// <summary>
        /// Restricted runs the velocity blending and clamping in OnAnimatorMove; Free adds raw
        /// deltaPosition. OnAnimatorStateEnter picks the mode on every state entry.
        /// </summary>
        private enum Mode { Restricted, Free }

        [UnityDI.Dependency]
        private GameBBMediator _gameManager;

        [UnityDI.Dependency]
        private PestelLib.Replay.ReplayManager _replayManager;

        /// <summary>
        /// Set to the parent transform in SafeStart; every position change in this class is written
        /// here.
        /// </summary>
        private Transform Target { get; set; }

        /// <summary>
        /// Scales the velocity-based paths (ignore-restrictions and restricted). The Free and
        /// out-of-arena paths use deltaPosition and ignore it. SafeStart sets it to 1.
        /// </summary>
        public double SpeedMultiplier { get; set; }

        public bool IgnoreMovementRestrictions { get; set; }
        public bool IgnoreOpponent { get; set; }
        /// <summary>
        /// ProcessPosRestrictions keeps this fencer from passing MyMoveRestrictionX on the side
        /// away from the opponent, and from coming closer than the minimum distance to
        /// OppMoveRestrictionX.
        /// </summary>
        public float MyMoveRestrictionX { get; private set; }
        public float OppMoveRestrictionX { get; private set; }

        private Animator _animator;
        private SportsmanConstructor _opponentConstructor;
        private AnimatorAligner _opponentAligner;
        private AnimEventDispatcher _animEventDispatcher;
        private float _maxDistanceBetweenOpponents;
        private float _minDistanceBetweenOpponents;
        private bool _collision;
        private Mode _mode;
        private bool _iAmGoingRight;

        /// <summary>
        /// Uses this fencer's predicted x, which is the Target x plus this frame's animator delta.
        /// For example, opponent at 3, target at 1 and delta 0.2 give 1.8. Needs _opponentAligner
        /// to be set.
        /// </summary>
        public float DistanceBetweenOpponents
        {
            get { return Mathf.Abs(_opponentAligner.Position.x - (Target.position.x + _animator.deltaPosition.x)); }
        }

        public Vector3 Position
        {
            get { return transform.position; }
        }

        /// <summary>
        /// Gives 0 at this fencer's own limit and 1 at the opponent's limit in either facing. Going
        /// right with My=0, Opp=10 and x=4 gives 0.4. Going left with My=10, Opp=0 and x=6 gives
        /// 1-6/10 = 0.4.
        /// </summary>
        public float RelativePosition()
        {
            if (IAmGoingRight)
            {
                return (Target.position.x - MyMoveRestrictionX) / (OppMoveRestrictionX - MyMoveRestrictionX);
            }
            if (IAmGoingLeft)
            {
                return 1 - (Target.position.x - OppMoveRestrictionX) / (MyMoveRestrictionX - OppMoveRestrictionX);
            }
            return 0;
        }

        /// <summary>
        /// Expects the parent to carry a Sportsman whose Opponent has a SportsmanConstructor.
        /// _opponentAligner stays null until OnOpponentModelChanged runs, and until then arena
        /// movement is skipped.
        /// </summary>
        protected override void SafeStart()
        {
            _animator = GetComponent<Animator>();
            _animEventDispatcher = GetComponent<AnimEventDispatcher>();
            Target = transform.parent;
            var sportsman = Target.GetComponent<Sportsman>();
            _opponentConstructor = sportsman.Opponent.GetComponent<SportsmanConstructor>();
            _opponentConstructor.SubscribeOnModelChanged(OnOpponentModelChanged);
            _animEventDispatcher.OnAnimatorStateEnterEvent += OnAnimatorStateEnter;
            _mode = Mode.Restricted;
            // Starts at 1 so velocity-based moves are unscaled until someone sets another value.
            SpeedMultiplier = 1;
        }

        /// <summary>
        /// isFacingRight decides the direction of every clamp and of the sliding-away test in
        /// OnAnimatorMove.
        /// </summary>
        public void SetMoveRestriction(float myRestrictionPoint, float oppRestrictionPoint, bool isFacingRight)
        {
            MyMoveRestrictionX = myRestrictionPoint;
            OppMoveRestrictionX = oppRestrictionPoint;
            _iAmGoingRight = isFacingRight;
        }

        /// <summary>
        /// Below min, the fencers blend velocities and are held back from the opponent limit. When
        /// the distance is above max, ProcessPosRestrictions keeps the current position for that
        /// frame.
        /// </summary>
        public void SetDistanceBetweenOpponents(float min, float max)
        {
            _minDistanceBetweenOpponents = min;
            _maxDistanceBetweenOpponents = max;
        }

        /// <summary>
        /// Takes the aligner from the opponent constructor on each model change, so the reference
        /// follows whatever the constructor currently exposes.
        /// </summary>
        private void OnOpponentModelChanged()
        {
            _opponentAligner = _opponentConstructor.AnimatorAligner;
        }

        /// <summary>
        /// Unity calls OnAnimatorMove in place of applying root motion itself, so motion only
        /// happens through the branches below. Their order matters: the not-initialized, parented,
        /// out-of-arena and null checks all run before any use of the opponent.
        /// </summary>
        private void OnAnimatorMove()
        {
            if (!Initialized)
                return;

            // While the parent transform is itself parented, no motion is applied at all.
            if (Target.transform.parent != null)
                return;

            // Outside the arena, raw root motion is applied with no opponent logic. A NaN x delta
            // skips the whole frame, so no NaN is written into the position.
            if (!_gameManager.IsInArena)
            {
                if (!float.IsNaN(_animator.deltaPosition.x))
                    Target.position += _animator.deltaPosition;
                return;
            }

            if (_animator == null || _opponentAligner == null)
                return;

            // No movement is applied during replay playback or when no replay manager was
            // injected.
            if (_replayManager == null || _replayManager.IsPlaying)
                return;

            if (_mode == Mode.Free)
            {
                Target.position += _animator.deltaPosition;
                return;
            }

            // Moves only x by velocity * multiplier * deltaTime and keeps y and z, with no
            // clamping against limits or the opponent.
            if (IgnoreMovementRestrictions)
            {
                var newPositionX = Target.position.x + _animator.velocity.x * (float)SpeedMultiplier * Time.deltaTime;
                Target.position = new Vector3(newPositionX, Target.position.y, Target.position.z);
                return;
            }

            bool isMultiTransit = _animator.IsInTransition(0) && _animator.GetBool("MultiTransition");
            // With IgnoreOpponent, the own raw velocity stands in for the opponent's, so the
            // average mixes own speeds only.
            double oppVelocity = (IgnoreOpponent) ? _animator.velocity.x : _opponentConstructor.Animator.velocity.x;
            double myVelocity = (isMultiTransit) ? _animator.velocity.x * _multiTransitionSpeedModifier : _animator.velocity.x;
            double avgVelocity = (myVelocity + oppVelocity) * 0.5;
            // True when the gap is growing. Going right with the opponent ahead, an own velocity
            // below the opponent's means this fencer falls behind.
            bool slidingAway = (IAmGoingRight && myVelocity < oppVelocity) || (IAmGoingLeft && myVelocity > oppVelocity);
            // A collision counts only when the fencers are closer than min and not separating.
            // Separating fencers at close range keep their own velocities.
            _collision = DistanceBetweenOpponents < _minDistanceBetweenOpponents && !slidingAway;

            // During a collision both fencers move at the average. Own velocity 2 and opponent -1
            // give 0.5, so they drift together rather than overlap.
            double deltaX = _collision ? avgVelocity : myVelocity;
            var nextPositionX = Target.position.x + deltaX * SpeedMultiplier * Time.deltaTime;

            Vector3 newPosition = new Vector3((float)nextPositionX, Target.position.y, Target.position.z);
            Target.position = ProcessPosRestrictions(newPosition);
        }

        private bool IAmGoingRight
        {
            get { return _iAmGoingRight; }
        }

        private bool IAmGoingLeft
        {
            get { return !_iAmGoingRight; }
        }

        /// <summary>
        /// Runs three checks in order. First it clamps to the own limit. Then it caps at the
        /// opponent limit minus or plus min. Last it freezes when the distance exceeds max. The
        /// early returns discard the first clamp. The second and third checks test the current
        /// transform plus the animator delta, not newPosition.
        /// </summary>
        private Vector3 ProcessPosRestrictions(Vector3 newPosition)
        {
            if ((IAmGoingRight && newPosition.x < MyMoveRestrictionX) || (IAmGoingLeft && newPosition.x > MyMoveRestrictionX))
            {
                newPosition.x = MyMoveRestrictionX;
            }

            if (IAmGoingRight)
            {
                // Going right with Opp=10 and min=1, the cap is 9; a predicted x of 9.3 returns
                // x=9.
                var newOppMoveRestrictionX = OppMoveRestrictionX - _minDistanceBetweenOpponents;
                if (Position.x + _animator.deltaPosition.x > newOppMoveRestrictionX)
                {
                    return new Vector3(newOppMoveRestrictionX, Target.position.y, Target.position.z);
                }
            }
            else
            {
                var newOppMoveRestrictionX = OppMoveRestrictionX + _minDistanceBetweenOpponents;
                if (Position.x + _animator.deltaPosition.x < newOppMoveRestrictionX)
                {
                    return new Vector3(newOppMoveRestrictionX, Target.position.y, Target.position.z);
                }
            }

            if (!IgnoreOpponent)
            {
                var distance = DistanceBetweenOpponents;
                // Returning the current Target position cancels this frame's move entirely instead
                // of pulling the fencers together.
                if (distance > _maxDistanceBetweenOpponents)
                {
                    return Target.position;
                }
            }

            return newPosition;
        }

        /// <summary>
        /// Every state entry resets the mode, so Free lasts only while successive entered states
        /// carry the "Cutscene" tag.
        /// </summary>
        private void OnAnimatorStateEnter(AnimationStateInfo stateInfo)
        {
            if (stateInfo.Tag == "Cutscene")
            {
                _mode = Mode.Free;
            }
            else
            {
                _mode = Mode.Restricted;
            }
        }

        /// <summary>
        /// Handlers are removed only from sources that were obtained, so an object destroyed before
        /// SafeStart does not throw here.
        /// </summary>
        private void OnDestroy()
        {
            if (_opponentConstructor != null)
            {
                _opponentConstructor.UnsubscribeOnModelChanged(OnOpponentModelChanged);
            }
            if (_animEventDispatcher != null)
            {
                _animEventDispatcher.OnAnimatorStateEnterEvent -= OnAnimatorStateEnter;
            }
        }
    }

    /// <summary>
    /// Gives each listed animation event name a receiver on this object. Every body is empty, so
    /// the events fire and do nothing.
    /// </summary>
    public class CharAnimEventsMock : MonoBehaviour
    {
        private void HitStart()
        {
        }

        private void HitEnd()
        {
        }

        private void BlockStart()
        {
        }

        private void BlockEnd()
        {
        }

        private void BlockComplete()
        {
        }

        private void AttackComplete()
        {
        }

        private void DisableCancel()
        {
        }

        private void CanInterruptByAction()
        {
        }

        private void FirstStep()
        {
        }

        private void LungeHack()
        {
        }

        private void StepSoftSound()
        {
        }

        private void StepHardSound()
        {
        }

        private void StepNormSound()
        {
        }

        private void WeaponWhooshSound()
        {
        }
    }

    /// <summary>
    /// Shows the selected action's texture on this renderer and plays a plane-change animation
    /// forward or backward when the screen steps to the next or previous action.
    /// </summary>
    public class RepertuarBackgroundAnim : MonoBehaviour
    {
        [SerializeField]
        private RepertuarScreen _screen;

        [SerializeField]
        private Texture2D[] _actionsTextures;

        private const string AnimName = "RepertuarActionPlaneChange";

        private Animation _animation;

        private Renderer _renderer;

        private void Start()
        {
            _screen.OnPrevAction += PrevAction;
            _screen.OnNextAction += NextAction;
            // Slot changes update the texture. Prev and next only animate and do not change the
            // texture themselves.
            _screen.OnChangeSlot += OnChangeTexture;
            _animation = GetComponent<Animation>();
            _renderer = GetComponent<Renderer>();
            // Applies the texture once at start, so the first selection shows before any screen
            // event.
            OnChangeTexture();
        }

        /// <summary>
        /// Scans the whole array and sets the texture for each name match, so with duplicates the
        /// last one wins. With no match the current texture stays.
        /// </summary>
        public void OnChangeTexture()
        {
            var selectedActionIconName = _screen.SelectedActionIconName;
            for (int i = 0; i < _actionsTextures.Length; i++)
            {
                var texture2D = _actionsTextures[i];
                if (texture2D.name == selectedActionIconName)
                {
                    // Reading Renderer.material gives this renderer its own material instance, so
                    // other renderers sharing the asset are not changed.
                    _renderer.material.SetTexture("_MainTex", texture2D);
                }
            }
        }

        private void PrevAction()
        {
            PlayAnim(-1);
        }

        private void NextAction()
        {
            PlayAnim(1);
        }

        /// <summary>
        /// Stops any running play, then sets speed to the direction. Forward (1) starts at time 0.
        /// Backward (-1) starts at the clip length and runs down, so the two directions mirror each
        /// other.
        /// </summary>
        private void PlayAnim(int direction)
        {
            if (_animation.isPlaying)
                _animation.Stop();

            _animation[AnimName].speed = direction;
            if (direction == 1)
                _animation[AnimName].time = 0;
            else
                _animation[AnimName].time = _animation[AnimName].length;

            _animation.Play(AnimName);
        }

        private void OnDestroy()
        {
            if (_screen != null)
            {
                _screen.OnPrevAction -= PrevAction;
                _screen.OnNextAction -= NextAction;
                _screen.OnChangeSlot -= OnChangeTexture;
            }
        }
    }

}

/// <summary>
/// Turns the object by 1 degree per second about its own right axis, pivoting on its own position.
/// </summary>
public class RotateAroundRight : MonoBehaviour
{
    private void Update()
    {
        transform.RotateAround(transform.position, transform.right, 1 * Time.deltaTime);
    }
}

namespace Fencing
{
    /// <summary>
    /// Once at Start, snaps each direct child not in _ignoreList to the slot's origin and rotation.
    /// Children added later are not touched.
    /// </summary>
    public class Slot : MonoBehaviour
    {
        [SerializeField]
        private Transform[] _ignoreList;

        private void Start()
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                if (_ignoreList.Contains(child))
                {
                    continue;
                }
                child.transform.localPosition = Vector3.zero;
                child.transform.localRotation = Quaternion.identity;
            }
        }
    }

    /// <summary>
    /// Forwards state enter and exit by SendMessage to every component on the animator's
    /// GameObject. DontRequireReceiver means a missing handler raises no error. The serialized
    /// _stateInfo is sent, not Unity's AnimatorStateInfo.
    /// </summary>
    public class StateChangeNotify : StateMachineBehaviour
    {
        [SerializeField]
        private AnimationStateInfo _stateInfo;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnStateEnter(animator, stateInfo, layerIndex);
            animator.gameObject.SendMessage("OnAnimatorStateEnter", _stateInfo, SendMessageOptions.DontRequireReceiver);
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnStateExit(animator, stateInfo, layerIndex);
            animator.gameObject.SendMessage("OnAnimatorStateExit", _stateInfo, SendMessageOptions.DontRequireReceiver);
        }
   
    }
}

namespace Assets.Scripts.Fencing.Animation
{
    /// <summary>
    /// GetComponent returns only the first component implementing IStateChangedListener, so just
    /// that one listener receives the inspector tag on enter and exit.
    /// </summary>
    public class StateChangedBehavior : StateMachineBehaviour
    {
        [SerializeField]
        [UsedImplicitly]
        private string _animationTag;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnStateEnter(animator, stateInfo, layerIndex);
            IStateChangedListener listener = animator.gameObject.GetComponent<IStateChangedListener>();
            if (listener != null)
            {
                listener.OnAnimationEnter(_animationTag);
            }
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnStateExit(animator, stateInfo, layerIndex);
            IStateChangedListener listener = animator.gameObject.GetComponent<IStateChangedListener>();
            if (listener != null)
            {
                listener.OnAnimationExit(_animationTag);
            }
        }
    }
}

namespace Fencing
{
    /// <summary>
    /// Counts hits the player lands while an opponent attack is active, outside tutorials, and
    /// submits the count as one command when the battle ends.
    /// </summary>
    public class ArenaAchievementsHelper : MonoBehaviour
    {
        [UnityDI.Dependency("Player")]
        private PlayerAttack _playerAttack;

        [UnityDI.Dependency("Opponent")]
        private PlayerAttack _opponentAttack;

        [UnityDI.Dependency]
        private PestelLib.SharedLogicClient.CommandProcessor _commandProcessor;

        [UnityDI.Dependency]
        private GameBBMediator _gameBbMediator;

        /// <summary>
        /// Set when an opponent action of the Attack subset starts. Cleared when the opponent's
        /// damager is disabled or the action ends.
        /// </summary>
        private bool _isOppponentAttackActive;

        private int _superFastAttackCounter;

        private void Start()
        {
            // Dependencies are injected here before the event subscriptions below use them.
            UnityDI.ContainerHolder.Container.BuildUp(this);

            _opponentAttack.OnActionRun += OnOpponentActionStart;
            _opponentAttack.OnDamagerDisabled += OnOpponentDamagerDisabled;
            _opponentAttack.OnActionEnd += OnOpponentActionEnd;
            _playerAttack.OnHitApproved += OnPlayerHitApproved;
            _gameBbMediator.OnBattleEnd += OnBattleEnd;
        }

        private void OnDestroy()
        {
            _opponentAttack.OnActionRun -= OnOpponentActionStart;
            _opponentAttack.OnActionEnd -= OnOpponentActionEnd;
            _playerAttack.OnHitApproved -= OnPlayerHitApproved;
            _gameBbMediator.OnBattleEnd -= OnBattleEnd;
        }

        private void OnOpponentActionStart(BattleAction action)
        {
            if (action.Def.Subset == BattleActionSubset.Attack)
            {
                _isOppponentAttackActive = true;
            }
        }

        private void OnOpponentDamagerDisabled()
        {
            _isOppponentAttackActive = false;
        }

        private void OnOpponentActionEnd()
        {
            _isOppponentAttackActive = false;
        }

        private void OnPlayerHitApproved()
        {
            // Tutorial rounds never add to the counter, even during an active opponent attack.
            if (_isOppponentAttackActive && !_gameBbMediator.RoundLogic.IsTutorial())
            {
                _superFastAttackCounter++;
            }
        }

        /// <summary>
        /// A battle with no qualifying hits sends nothing. After sending, the counter resets so the
        /// next battle starts from zero.
        /// </summary>
        private void OnBattleEnd()
        {
            if (_superFastAttackCounter <= 0)
                return;

            _commandProcessor.ExecuteCommand(new CommandRegisterSuperFastAttack { Counter = _superFastAttackCounter }, null);
            _superFastAttackCounter = 0;
        }
    }
}

namespace Fencing
{
    /// <summary>
    /// Steps a material texture offset from 0 to 1 in _steps equal slices and loops forever. Each
    /// slice is lerped over _lerpTime and then held for _delay.
    /// </summary>
    public class ArenaBannerSwitchEffect : MonoBehaviour
    {
        [SerializeField]
        private string _textureId;

        [SerializeField]
        private GameObject _target;

        [SerializeField]
        private int _steps;

        [SerializeField]
        private float _lerpTime;

        [SerializeField]
        private float _delay;

        [SerializeField]
        private bool _interpolateX;

        [SerializeField]
        private bool _interpolateY;

        private Renderer _renderer;

        private void Awake()
        {
            _renderer = _target.GetComponent<Renderer>();
        }

        private void Start()
        {
            // With neither axis selected the coroutine never starts, and the offset stays as
            // authored.
            if (!_interpolateX && !_interpolateY)
            {
                Debug.LogError("No axis to interpolate");
                return;
            }

            StartCoroutine(InterpolateTo());
        }

        private IEnumerator InterpolateTo()
        {
            while (true)
            {
                // With 4 steps the slices run 0 to 0.25, 0.25 to 0.5, 0.5 to 0.75 and 0.75 to 1,
                // then restart at 0.
                var stepSize = 1f / _steps;
                var currentStep = 0;
                while (currentStep < _steps)
                {
                    var timer = 0f;
                    // The offset is rebuilt at each slice, so an axis that is not interpolated
                    // stays at 0. Both chosen axes get the same value.
                    var offset = Vector2.zero;
                    var lastValue = stepSize * currentStep;
                    var targetValue = stepSize * (currentStep + 1);
                    while (timer < _lerpTime)
                    {
                        // The timer can pass _lerpTime on the last frame. Mathf.Lerp clamps t to
                        // 1, so the slice ends exactly on its target.
                        timer += Time.deltaTime;
                        if (_interpolateX)
                        {
                            offset.x = Mathf.Lerp(lastValue, targetValue, timer / _lerpTime);
                        }
                        if (_interpolateY)
                        {
                            offset.y = Mathf.Lerp(lastValue, targetValue, timer / _lerpTime);
                        }
                        _renderer.material.SetTextureOffset(_textureId, offset);
                        yield return null;
                    }

                    currentStep++;
                    yield return new WaitForSeconds(_delay);
                }

                currentStep = 0;
            }
        }
    }
}

namespace Fencing
{
    /// <summary>
    /// Each update turns the camera toward the midpoint of player and opponent, raised by 1 unit.
    /// Slerp at 4 * deltaTime gives a smooth follow rather than a snap.
    /// </summary>
    public class ArenaCameraMotion : UnityDI.InitableMonoBehaviour
    {
        [UnityDI.Dependency("Player")]
        private Player _player;

        [UnityDI.Dependency("Opponent")]
        private AISportsman _opponent;

        protected override void SafeStart()
        {
            base.SafeStart();

            // BuildUp injects the Player and Opponent dependencies that SafeUpdate reads.
            UnityDI.ContainerHolder.Container.BuildUp(this);
        }

        public override void SafeUpdate()
        {
            base.SafeUpdate();

            var cam = transform.position;
            var focusPoint = (_player.transform.position + _opponent.transform.position) / 2;
            focusPoint.y += 1;
            var targetRotation = Quaternion.LookRotation(focusPoint - cam);
            targetRotation.z = 0;
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 4);
        }
    }
}

namespace Fencing
{
    /// <summary>
    /// Ping-pongs one colour through the _colors array and applies it to every element's material
    /// under _colorShaderId.
    /// </summary>
    public class ArenaColorLerpElement : MonoBehaviour
    {
        [SerializeField]
        private Renderer[] _elements;

        [SerializeField]
        private string _colorShaderId;

        [SerializeField]
        private Color[] _colors;

        [SerializeField]
        private float _timeToLerp;

        private void Start()
        {
            if (_colors.Length < 2)
            {
                Debug.LogError("Need at least to colors to lerp");
                return;
            }

            StartCoroutine(LerpColors());
        }

        /// <summary>
        /// Each pass lerps from idx to its neighbour over _timeToLerp, then moves idx. Direction
        /// flips at either end. With 3 colours the sequence is 0→1, 1→2, 2→1, 1→0, and then it
        /// repeats.
        /// </summary>
        private IEnumerator LerpColors()
        {
            var idx = 0;
            var isGoingUp = true;
            while (true)
            {
                var timer = 0f;
                while (timer < _timeToLerp)
                {
                    var nextColorIdx = isGoingUp ? idx + 1 : idx - 1;
                    var color = Color.Lerp(_colors[idx], _colors[nextColorIdx], timer / _timeToLerp);
                    for (int i = 0; i < _elements.Length; i++)
                    { 
                        _elements[i].material.SetColor(_colorShaderId, color);
                    }

                    // The timer advances after the colour is set, so each segment starts at t=0 on
                    // its first frame. The last frame may fall short of t=1, and the next segment
                    // starts from the reached colour.
                    timer += Time.deltaTime;
                    yield return null;
                }

                if (isGoingUp)
                {
                    idx++;
                }
                else
                {
                    idx--;
                }

                if (idx >= _colors.Length - 1)
                {
                    isGoingUp = false;
                }
                else if (idx <= 0)
                {
                    isGoingUp = true;
                }
            }
        }
    }
}

namespace Fencing
{
    /// <summary>
    /// Serializable inspector pair tying an animation clip to a level id. Both fields are read-only
    /// from code.
    /// </summary>
    [Serializable]
    public class ArenaCustomLevelAnimation
    {
        [SerializeField]
        [UsedImplicitly]
        private AnimationClip _clip;

        [SerializeField]
        [UsedImplicitly]
        private string _levelId;

        public AnimationClip Clip
        {
            get { return _clip; }
        }

        public string LevelId
        {
            get { return _levelId; }
        }
    }
}

namespace Fencing
{
    /// <summary>
    /// Base type for arena objects. Every hook is an empty virtual, so subclasses override only the
    /// events they need. ArenaEffectsController calls them.
    /// </summary>
    public abstract class ArenaDynamicObject : MonoBehaviour
    {
        public virtual void OnBattlePrepare()
        {
        }

        public virtual void OnRoundPrepare()
        {
        }

        public virtual void OnRoundStarted()
        {
        }

        public virtual void OnPlayerHit(int hits)
        {
        }

        public virtual void OnOpponentHit(int hits)
        {
        }

        public virtual void OnBattleEnd()
        {
        }

        public virtual void OnRoundFinish()
        {
        }
    }

}
namespace Fencing
{
    /// <summary>
    /// Relays mediator and sportsman events to each entry of _arenaDynamicObjects, in array order.
    /// </summary>
    public class ArenaEffectsController : UnityDI.InitableMonoBehaviour
    {
        [SerializeField]
        private ArenaDynamicObject[] _arenaDynamicObjects;

        [UnityDI.Dependency]
        private GameBBMediator _gameMediator;

        [UnityDI.Dependency("Player")]
        private Player _player;

        [UnityDI.Dependency("Opponent")]
        private AISportsman _opponent;

        protected override void SafeStart()
        {
            _gameMediator.OnBattlePrepare += BattlePrepare;
            _gameMediator.OnRoundPrepare += RoundPrepare;
            _gameMediator.OnRoundStarted += RoundStart;
            _gameMediator.OnRoundFinish += OnRoundFinish;
            _gameMediator.OnBattleEnd += BattleEnd;
            _player.OnHitsChanged += OnPlayerHit;
            _opponent.OnHitsChanged += OnOpponentHit;
        }

        private void BattlePrepare()
        {
            for (int i = 0; i < _arenaDynamicObjects.Length; i++)
            {
                _arenaDynamicObjects[i].OnBattlePrepare();
            }
        }

        private void RoundPrepare()
        {
            for (int i = 0; i < _arenaDynamicObjects.Length; i++)
            {
                _arenaDynamicObjects[i].OnRoundPrepare();
            }
        }

        private void RoundStart()
        {
            for (int i = 0; i < _arenaDynamicObjects.Length; i++)
            {
                _arenaDynamicObjects[i].OnRoundStarted();
            }
        }

        /// <summary>
        /// Passes the sportsman's Hits value as read when the event fires.
        /// </summary>
        private void OnPlayerHit()
        {
            for (int i = 0; i < _arenaDynamicObjects.Length; i++)
            {
                _arenaDynamicObjects[i].OnPlayerHit(_player.Hits);
            }
        }

        private void OnOpponentHit()
        {
            for (int i = 0; i < _arenaDynamicObjects.Length; i++)
            {
                _arenaDynamicObjects[i].OnOpponentHit(_opponent.Hits);
            }
        }

        private void BattleEnd()
        {
            for (int i = 0; i < _arenaDynamicObjects.Length; i++)
            {
                _arenaDynamicObjects[i].OnBattleEnd();
            }
        }

        private void OnRoundFinish()
        {
            for (int i = 0; i < _arenaDynamicObjects.Length; i++)
            {
                _arenaDynamicObjects[i].OnRoundFinish();
            }
        }

        /// <summary>
        /// Each source is checked for null, so an object destroyed before injection or SafeStart
        /// does not throw while unsubscribing.
        /// </summary>
        private void OnDestroy()
        {
            if (_player != null)
            {
                _player.OnHitsChanged -= OnPlayerHit;
            }
            if (_opponent != null)
            {
                _opponent.OnHitsChanged -= OnOpponentHit;
            }
            if (_gameMediator != null)
            {
                _gameMediator.OnBattlePrepare -= BattlePrepare;
                _gameMediator.OnRoundStarted -= RoundStart;
                _gameMediator.OnRoundPrepare -= RoundPrepare;
                _gameMediator.OnRoundFinish -= OnRoundFinish;
                _gameMediator.OnBattleEnd -= BattleEnd;
            }
        }
    }
}

namespace Fencing
{
    /// <summary>
    /// Serializable inspector pair tying an animation clip to a campaign event type. Both fields
    /// are read-only from code.
    /// </summary>
    [Serializable]
    public class ArenaEventTypeDependentAnimation
    {
        [SerializeField]
        private AnimationClip _clip;

        [SerializeField]
        private CampaignEventType _eventType;

        public AnimationClip Clip
        {
            get { return _clip; }
        }

        public CampaignEventType EventType
        {
            get { return _eventType; }
        }
    }
}

namespace Fencing
{
    /// <summary>
    /// Shows both scores as two-digit segment meshes. The hit hooks ignore the hits argument and
    /// read points from RoundLogic.
    /// </summary>
    public class ArenaHitDigits : ArenaDynamicObject
    {
        [SerializeField]
        private MeshFilter _plrDigitUnitMesh;

        [SerializeField]
        private MeshFilter _plrDigitTenMesh;

        [SerializeField]
        private MeshFilter _oppDigitUnitMesh;

        [SerializeField]
        private MeshFilter _oppDigitTenMesh;

        [SerializeField]
        private int _digitsDuplicate;

        private SegmentDigitMesh _plrDigitUnit;
        private SegmentDigitMesh _oppDigitUnit;
        private SegmentDigitMesh _plrDigitTen;
        private SegmentDigitMesh _oppDigitTen;
        private GameBBMediator _gameMediator;

        /// <summary>
        /// The mediator and the four digit meshes are created on the first call only and reused in
        /// later battles. Reset then shows 0 for both sides.
        /// </summary>
        public override void OnBattlePrepare()
        {
            if(_gameMediator == null)
                _gameMediator = UnityDI.ContainerHolder.Container.Resolve<GameBBMediator>(null);

            if(_plrDigitUnit == null)
                _plrDigitUnit = new SegmentDigitMesh(_plrDigitUnitMesh, _digitsDuplicate);
            if(_oppDigitUnit == null)
                _oppDigitUnit = new SegmentDigitMesh(_oppDigitUnitMesh, _digitsDuplicate);

            if (_plrDigitTen == null)
                _plrDigitTen = new SegmentDigitMesh(_plrDigitTenMesh, _digitsDuplicate);
            if (_oppDigitTen == null)
                _oppDigitTen = new SegmentDigitMesh(_oppDigitTenMesh, _digitsDuplicate);

            Reset();
        }

        /// <summary>
        /// Needs OnBattlePrepare to have run first, because SetPoints uses the mediator and meshes
        /// it creates.
        /// </summary>
        public override void OnOpponentHit(int hits)
        {
            base.OnOpponentHit(hits);
            SetPoints();
        }

        public override void OnPlayerHit(int hits)
        {
            base.OnPlayerHit(hits);
            SetPoints();
        }

        public override void OnRoundFinish()
        {
            SetPoints();
        }

        private void SetPoints()
        {
            SetIndividualPoints(true, _gameMediator.RoundLogic.GetPlayerPoints());
            SetIndividualPoints(false, _gameMediator.RoundLogic.GetOpponentPoints());
        }

        /// <summary>
        /// Takes units from points % 10 and tens from (points % 100) / 10, so 37 shows 7 and 3, and
        /// 123 shows 3 and 2. The tens mesh is enabled only when points exceed 9.
        /// </summary>
        private void SetIndividualPoints(bool isPlayer, int points)
        {
            var unit = points % 10;
            var ten = (points%100)/10;

            SegmentDigitMesh unitDigit;
            SegmentDigitMesh tenDigit;
            if (isPlayer)
            {
                unitDigit = _plrDigitUnit;
                tenDigit = _plrDigitTen;
            }
            else
            {
                // Below 10 the opponent's meshes swap roles. With 5 points, the tens mesh shows 5
                // and the unit mesh holds 0 and is hidden.
                if (points < 10)
                {
                    unitDigit = _oppDigitTen;
                    tenDigit = _oppDigitUnit;
                }
                else
                {
                    unitDigit = _oppDigitUnit;
                    tenDigit = _oppDigitTen;
                }
            }

            unitDigit.SetValue(unit, 0);
            tenDigit.SetValue(ten, 0);

            unitDigit.SetEnabled(true);
            tenDigit.SetEnabled(points > 9);
        }

        /// <summary>
        /// Returns early if the meshes are not built yet, so it does nothing before OnBattlePrepare
        /// creates them.
        /// </summary>
        private void Reset()
        {
            if (_plrDigitUnit == null || _oppDigitUnit == null)
                return;

            SetIndividualPoints(true, 0);
            SetIndividualPoints(false, 0);
        }
    }
}
