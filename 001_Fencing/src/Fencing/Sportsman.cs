/*
 * Abstract base for one of two fighters. It holds score counters, action lists, focus and a view
 * model, and raises events when they change. SafeStart injects dependencies, creates the view
 * model, takes the first other Sportsman in the scene as opponent and builds the body.
 * PrepareForBattle must run before focus ticks in a fight: it creates focus, minigame detectors
 * and style actions, then places the fighter and sets movement bounds. PrepareForNewRound resets
 * per round, and BattleEnd disposes what PrepareForBattle created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using S;
using UnityDI;
using UnityEngine;
using FSM = PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogicClient;
using PestelLib.Utils;

namespace Fencing
{
    public abstract class Sportsman : InitableMonoBehaviour
    {
        [Dependency] protected DefinitionsComponent _actionDefs;
        [Dependency] private FSM.SharedLogicCore _sharedLogicCore;
        [Dependency] private CommandProcessor _commandProcessor;
        [Dependency] private BattleSettings _battleSettings;
        [Dependency] private GameBBMediator _gameMediator;

        /// <summary>
        /// Chooses between the player and opponent start spots and move bounds, and gates the
        /// weapon trail.
        /// </summary>
        [SerializeField]
        private bool _isMainPlayer;

        protected FSM.Defs.StyleDef BattleStyleGroupDef;

        private Sportsman _opponent;

        /// <summary>
        /// Each event starts with an empty handler, so raising it needs no null check.
        /// </summary>
        public event Action OnInit = () => { };
        public event Action OnHitsChanged = () => { };
        public event Action OnBlocksChanged = () => { };
        public event Action<int, int> OnPointsChanged = (int oldVal, int newVal) => { };
        public event Action OnChangeCharacter = () => { };
        public event Action OnPrepareForBattle = () => { };

        public event Action OnRoundBegin = () => { };

        public event Action OnCleanUpAfterBattle = () => { };

        public event Action OnPositionSetted = () => { };

        private S.PlayerChar _gender = S.PlayerChar.Woman;
        private int _points;
        private int _hits;
        private int _totalBattleHits;
        private int _blocks;

        /// <summary>
        /// Set in PrepareForBattle, and BattleEnd needs it to have run.
        /// </summary>
        public List<BaseMinigameDetector> MinigameDetectors;

        private ArenaStartPosController _startPosController;

        public abstract BattleAction GetSlotAction(S.BattleActionSlot slot);

        public abstract bool HasSlotAction(S.BattleActionSlot slot);

        public virtual S.PlayerChar GetGender()
        {
            return _gender;
        }

        public virtual void SetGender(S.PlayerChar gender)
        {
            _gender = gender;
            OnChangeCharacter();
        }

        /// <summary>
        /// Reads the view model, so it is usable only after SafeStart.
        /// </summary>
        public bool IsFocusOn
        {
            get { return ViewModel.Focus.IsEnabled; }
            set { ViewModel.Focus.IsEnabled = value; }
        }

        public SportsmanContext ViewModel { get; private set; }

        public List<BattleAction> OpenedActions = new List<BattleAction>();
        public List<BattleAction> BattleActions = new List<BattleAction>();

        public float XMoveRestriction { get; private set; }

        public SportsmanFocus SportsmanFocus { get; private set; }
        public PlayerAttack SportsmanAttack { get; private set; }

        public SportsmanConstructor BodyConstructor { get; protected set; }

        public virtual void UpdateOpenedActions()
        {

        }

        public virtual void MakeActionActive(S.BattleActionType battleActionType)
        {

        }

        /// <summary>
        /// Wraps each def in ActionDefs that no opened action's Def matches as a new, non-activated
        /// default action. A fresh list is built on every read.
        /// </summary>
        private List<BattleAction> LockedActions
        {
            get
            {
                var activeActions = OpenedActions.ConvertAll(action => action.Def);
                return _actionDefs.ActionDefs.Except(activeActions).ToList().ConvertAll(def => MakeDefaultAction(def.Type, false));
            }
        }

        /// <summary>
        /// Puts opened actions first, followed by newly built locked ones.
        /// </summary>
        public List<BattleAction> AllActions
        {
            get
            {
                return OpenedActions.Union(LockedActions).ToList();
            }
        }

        public bool IsMainPlayer { get { return _isMainPlayer; } set { _isMainPlayer = value; } }

        public bool IsTrailEnabled
        {
            get
            {
                // Only the main player can show the trail, and only while the weapon-trail perk
                // has a coefficient.
                return IsMainPlayer && _sharedLogicCore.Context.PerkModule.GetPercCoeff(S.PerkType.PerkWeaponTrail).HasValue;
            }
        }

        public int Hits
        {
            get { return _hits; }
            set
            {
                _hits = value;
                OnHitsChanged();
            }
        }

        /// <summary>
        /// Unlike Hits, this raises no event and is reset only in BattleEnd, not each round.
        /// </summary>
        public int TotalBattleHits
        {
            get { return _totalBattleHits; }
            set
            {
                _totalBattleHits = value;
            }
        }

        public int Blocks
        {
            get { return _blocks; }
            set
            {
                _blocks = value;
                OnBlocksChanged();
            }
        }

        public int Points
        {
            get { return _points; }
            set
            {
                // The old value is kept so the event receives both old and new. The view model is
                // updated first, so the setter requires SafeStart.
                var oldValue = _points;
                _points = value;
                ViewModel.Points = _points;
                OnPointsChanged(oldValue, _points);
            }
        }

        public float DistanceToOpponent
        {
            get
            {
                // When the opponent's aligner ignores movement restrictions, the result is
                // float.MaxValue, larger than any real distance.
                if (_opponent.BodyConstructor.AnimatorAligner != null && _opponent.BodyConstructor.AnimatorAligner.IgnoreMovementRestrictions)
                    return float.MaxValue;

                return Vector3.Distance(_opponent.transform.position, transform.position);
            }
        }

        public Sportsman Opponent
        {
            get { return _opponent; }
        }

        public void CleanUpAfterBattle()
        {
            OnCleanUpAfterBattle();
        }

        protected override void SafeStart()
        {
            base.SafeStart();

            ContainerHolder.Container.BuildUp(this);

            ViewModel = new SportsmanContext();
            BodyConstructor = GetComponent<SportsmanConstructor>();
            // Takes the first other Sportsman found, and First throws if there is none. Construct
            // needs a SportsmanConstructor on this object.
            _opponent = FindObjectsOfType<Sportsman>().First(obj => obj != this);
            BodyConstructor.Construct();
        }

        public override void SafeUpdate()
        {
            base.SafeUpdate();
            // SportsmanFocus exists only after PrepareForBattle.
            if (_gameMediator.IsInFight)
                SportsmanFocus.Tick();
        }

        public virtual void Init()
        {
            // Runs repertoire setup, then action opening, then notifies listeners, so subscribers
            // see the opened actions.
            SetupRepertuar();
            UpdateOpenedActions();
            OnInit();
        }

        protected virtual void SetupRepertuar()
        {

        }

        protected virtual bool IsActionValidForRepertuar(BattleActionDef def)
        {
            return true;
        }

        public BattleAction MakeDefaultAction(S.BattleActionType type, bool isActivated = false)
        {
            var state = new S.BattleActionState() { Type = type, IsActivated = isActivated };
            return new BattleAction(this, state, _sharedLogicCore);
        }

        public virtual void PrepareForNewRound()
        {
            // Only Hits is reset here. Points carry across rounds, and the Hits setter raises
            // OnHitsChanged.
            Hits = 0;
            ResetPosition();
            OnRoundBegin();
        }

        public virtual void OnRoundFinished() { }

        public virtual void BattleEnd()
        {
            TotalBattleHits = 0;

            if (MinigameDetectors.Count != 0)
                MinigameDetectors.ForEach(x => x.Dispose());

            // Focus is created in PrepareForBattle, so that must have run first.
            SportsmanFocus.Dispose();
        }

        public virtual void PrepareForBattle()
        {
            // Focus is created before its start value is set, and the start controller is resolved
            // before ResetPosition and SetMoveRestriction, which both read it.
            SportsmanAttack = GetComponent<PlayerAttack>();
            SportsmanFocus = new SportsmanFocus(this);

            MinigameDetectors = new List<BaseMinigameDetector>
            {
                new DefeatHitMinigameDetector(gameObject),
                new OpponentBlockMinigameDetector(gameObject)
            };

            // The starting focus is applied only when focus is available for this fighter.
            if (SportsmanFocus.IsAvailable)
                SportsmanFocus.SetFocusValue(_battleSettings.NormalizedStartFocusLevel);

            OverrideStyle(_sharedLogicCore.Context.StyleModule.CurrentStyle);

            _startPosController = ContainerHolder.Container.Resolve<ArenaStartPosController>();

            ResetPosition();
            SetMoveRestriction();
        }

        public void OverrideBattleActions(IEnumerable<BattleAction> actions)
        {
            BattleActions.Clear();
            foreach (var action in actions)
            {
                BattleActions.Add(action);
            }
        }

        /// <summary>
        /// Always yields exactly three activated actions, in the order attack, feint, defend.
        /// </summary>
        public void OverrideBattleActions(FSM.Defs.StyleDef currentStyle)
        {
            BattleActions.Clear();
            BattleActions.Add(MakeDefaultAction(currentStyle.Attack, true));
            BattleActions.Add(MakeDefaultAction(currentStyle.Fient, true));
            BattleActions.Add(MakeDefaultAction(currentStyle.Defend, true));
        }

        public void OverrideStyle(string styleId)
        {
            string styleGroupId = styleId;
            // First throws if no style has this id.
            BattleStyleGroupDef = _sharedLogicCore.Defs.Styles.First(x => x.Id == styleGroupId);
            OverrideBattleActions(BattleStyleGroupDef);
        }

        public void PlayPrepareIdle()
        {
            OnPrepareForBattle();
        }

        /// <summary>
        /// The ray is scaled by the multiplier: from (0,0,0) to (0,0,2) with 1.5 tests hit boxes up
        /// to 3 units away. The first box hit returns true.
        /// </summary>
        public bool IsRayWillHitMe(Vector3 from, Vector3 to, float weaponLengthMultiplier)
        {
            var r = new Ray(from, (to - from).normalized);
            var maxRayDist = Vector3.Distance(from, to) * weaponLengthMultiplier;
            for (var i = 0; i < BodyConstructor.HitBoxes.Length; i++)
            {
                RaycastHit raycastHit;
                var hit = BodyConstructor.HitBoxes[i].Raycast(r, out raycastHit, maxRayDist);
                if (hit)
                    return true;
            }
            return false;
        }

        public virtual void RoundStarted()
        {

        }

        public void ResetPosition()
        {
            // The start spot comes from the controller, picked by _isMainPlayer.
            var tr = GetInitialPosition();
            transform.position = tr.position;
            transform.rotation = tr.rotation;
            OnPositionSetted();
        }

        private void SetMoveRestriction()
        {
            if (_startPosController == null)
            {
                Debug.LogError("StartPos controller is null");
                return;
            }

            var poses = _startPosController.GetActiveStartPoses();
            var player = _isMainPlayer ? poses[ArenaStartPosSportsman.Player].Transform : poses[ArenaStartPosSportsman.Opponent].Transform;
            var opponent = _isMainPlayer ? poses[ArenaStartPosSportsman.Opponent].Transform : poses[ArenaStartPosSportsman.Player].Transform;

            // Each bound lies 3 units beyond a start spot, away from the other fighter. With
            // player x=-2 and opponent x=2 the flag is true, XMoveRestriction is -5 and leftX is
            // 5. Swapping them gives false, 5 and -5.
            var meOnRight = opponent.position.x > player.position.x;
            const float xBound = 3f;
            XMoveRestriction = meOnRight
                ? player.position.x - xBound
                : player.position.x + xBound;

            var leftX = !meOnRight
                ? opponent.position.x - xBound
                : opponent.position.x + xBound;

            BodyConstructor.AnimatorAligner.SetMoveRestriction(XMoveRestriction, leftX, meOnRight);
        }

        private Transform GetInitialPosition()
        {
            if (_startPosController == null)
            {
                Debug.LogError("StartPos controller is null");
                return null;
            }

            return _isMainPlayer ? _startPosController.GetPlayerStartPos() : _startPosController.GetOpponentStartPos();
        }

        public BattleAction CreateDebugTrainingAction()
        {
            // Picks a random action def; First throws if ActionDefs is empty.
            var type = _actionDefs.ActionDefs.Shuffle().First().Type;
            return MakeDefaultAction(type);
        }

        /// <summary>
        /// Checks OpenedActionStates, not OpenedActions. Passing Null as the second type means only
        /// the first is tested.
        /// </summary>
        public bool IsBattleAction(S.BattleActionType action1, S.BattleActionType action2 = S.BattleActionType.Null)
        {
            if (action2 != S.BattleActionType.Null)
                return OpenedActionStates.Exists(x => x.Type == action1 || x.Type == action2);

            return OpenedActionStates.Exists(x => x.Type == action1);
        }

        /// <summary>
        /// Nothing in this class adds to this list, so IsBattleAction returns false unless a
        /// subclass fills it.
        /// </summary>
        protected List<S.BattleActionState> OpenedActionStates = new List<S.BattleActionState>();
    }
}
