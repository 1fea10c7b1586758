/*
 * Tutorial steps that each count one kind of player success into CurrentRepeats: touches made with
 * a given action, blocks, dodges, or simply time spent fighting. Input reaches a step through its
 * overrides of OnPlayerAction, OnOpponentAction, OnPlayerDealDamage and OnOpponentDealDamage, and
 * through sportsman events it subscribes to in Activate and drops again in Dispose. The block
 * steps share a freeze timer: an opponent attack arms a countdown, and a per-frame update sets the
 * game timescale to zero with the right buttons focused until the player acts. Subclasses change
 * what counts by overriding OnBlocked and OnPlayerDealDamage.
 */
using System.Linq;
using PestelLib.Utils;
using S;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// Counts the player's touches made with the step's action.
    /// </summary>
    public class TutorialRoundStepTryAttackAction : TutorialRoundStepTryAction
    {
        public TutorialRoundStepTryAttackAction(TutorialRoundBase owner, int repeatsToComplete, BattleActionSlot[] allowedSlots,
            bool isMovementRestricted, BattleActionType actionType)
            : base(owner, repeatsToComplete, allowedSlots, isMovementRestricted, actionType)
        {
        }

        /// <summary>
        /// Only a touch made with the step's own action counts; a touch with any other action, or
        /// with no action, is ignored.
        /// </summary>
        public override void OnPlayerDealDamage(BattleAction action)
        {
            if (action != null && action.Type == ActionType)
            {
                CurrentRepeats++;
            }
        }

        protected override void ProcessInitialInputRestrictions()
        {
            RestrictActions();
            RestrictMovement();
        }
    }

    /// <summary>
    /// Counts the player's touches made with the step's action started from the landmark (when a
    /// landmark is shown): the action is learned from the right distance.
    /// </summary>
    public class TutorialRoundStepTryActionFromDist : TutorialRoundStepTryAttackAction
    {
        /// <summary>
        /// True while the player stands inside the landmark; the enter and exit handlers below keep
        /// it current.
        /// </summary>
        private bool _isInPlace;
        /// <summary>
        /// Latched when an action of the step's type starts, so a touch still counts if the player
        /// leaves the landmark during the lunge.
        /// </summary>
        private bool _isStartedInPlace;

        public TutorialRoundStepTryActionFromDist(TutorialRoundBase owner, int repeatsToComplete, BattleActionSlot[] allowedSlots,
            bool isMovementRestricted, BattleActionType actionType)
            : base(owner, repeatsToComplete, allowedSlots, isMovementRestricted, actionType)
        {
        }

        /// <summary>
        /// Each new action of the step's type sets the latch again; actions of other types leave it
        /// as it was. With no landmark on the step, every start counts as in place.
        /// </summary>
        public override void OnPlayerAction(BattleAction action)
        {
            if (action.Type == ActionType)
            {
                _isStartedInPlace = _landmark == null || _isInPlace;
            }
        }

        /// <summary>
        /// Example: the player starts the action outside the landmark, so the latch is false, and
        /// the touch that follows is not counted even if it lands inside.
        /// </summary>
        public override void OnPlayerDealDamage(BattleAction action)
        {
            if (_isStartedInPlace)
            {
                base.OnPlayerDealDamage(action);
            }
        }

        protected override void OnLandmarkEnter()
        {
            base.OnLandmarkEnter();
            _isInPlace = true;
        }

        protected override void OnLandmarkExit()
        {
            base.OnLandmarkExit();
            _isInPlace = false;
        }
    }

    /// <summary>
    /// Counts the player's blocks made with the step's action. With a delay set, the game freezes
    /// that long after the opponent starts an attack, with the button to press highlighted, until
    /// the player acts.
    /// </summary>
    public class TutorialRoundStepTryBlock : TutorialRoundStepTryAction
    {
        [Dependency]
        private UpdateProvider _updateProvider;

        /// <summary>
        /// A negative value turns freezing off. Any value of zero or more turns it on; zero freezes
        /// on the first update after the attack starts.
        /// </summary>
        private float _delayBeforeFreeze = -1f;
        /// <summary>
        /// Game seconds left before the armed freeze happens.
        /// </summary>
        private float _freezeLeft;
        /// <summary>
        /// Armed by an opponent attack and disarmed by any player action or by the freeze itself.
        /// </summary>
        private bool _isFreezePending;
        private bool _isFrozen;

        public TutorialRoundStepTryBlock(TutorialRoundBase owner, int repeatsToComplete, BattleActionSlot[] allowedSlots,
            bool isMovementRestricted, BattleActionType actionType)
            : base(owner, repeatsToComplete, allowedSlots, isMovementRestricted, actionType)
        {
        }

        public void SetDelayBeforeFreeze(float delay)
        {
            _delayBeforeFreeze = delay;
        }

        /// <summary>
        /// The block subscription and the update subscription are both removed in Dispose.
        /// </summary>
        public override void Activate()
        {
            base.Activate();
            Player.SportsmanAttack.OnHitBlocked += OnBlocked;
            _updateProvider.OnUpdate += OnUpdate;
        }

        /// <summary>
        /// Only a non-defence opponent action arms the freeze, and never while already frozen; each
        /// new attack restarts the countdown from the full delay. Example: with a delay of 0.45,
        /// the game freezes 0.45 game seconds after the attack begins unless the player acts first.
        /// </summary>
        public override void OnOpponentAction(BattleAction action)
        {
            if (_delayBeforeFreeze >= 0f && !_isFrozen && action.Def.Subset != BattleActionSubset.Defence)
            {
                _freezeLeft = _delayBeforeFreeze;
                _isFreezePending = true;
            }
        }

        /// <summary>
        /// Any player action, whatever its type, cancels a pending freeze and lifts a current one,
        /// so the game resumes as soon as the player responds.
        /// </summary>
        public override void OnPlayerAction(BattleAction action)
        {
            _isFreezePending = false;
            if (_isFrozen)
            {
                SetFrozen(false);
            }
        }

        /// <summary>
        /// A block counts only if the player's current action at that moment has the step's type.
        /// Subclasses override this to count something else or nothing.
        /// </summary>
        protected virtual void OnBlocked()
        {
            var action = Player.SportsmanAttack.CurrentAction;
            if (action != null && action.Type == ActionType)
            {
                CurrentRepeats++;
            }
        }

        /// <summary>
        /// Maps a slot to its button on the input screen; slots with no case here are ignored.
        /// </summary>
        protected void SetSlotEnabled(BattleActionSlot slot, bool isEnabled)
        {
            switch (slot)
            {
                case BattleActionSlot.SlotAttack:
                    InputScreen.SetAttackButtonEnabled(isEnabled);
                    break;
                case BattleActionSlot.SlotFeint:
                    InputScreen.SetSpecialButtonEnabled(isEnabled);
                    break;
                case BattleActionSlot.SlotParry:
                    InputScreen.SetParryButtonEnabled(isEnabled);
                    break;
            }
        }

        protected override void ProcessInitialInputRestrictions()
        {
            RestrictActions();
            RestrictMovement();
        }

        /// <summary>
        /// Lifts the freeze first so that ending the step cannot leave the game at timescale zero.
        /// </summary>
        public override void Dispose()
        {
            if (_isFrozen)
            {
                SetFrozen(false);
            }
            _isFreezePending = false;
            if (Player.SportsmanAttack != null)
            {
                Player.SportsmanAttack.OnHitBlocked -= OnBlocked;
            }
            if (_updateProvider != null)
            {
                _updateProvider.OnUpdate -= OnUpdate;
            }
            base.Dispose();
        }

        /// <summary>
        /// Counts the pending delay down by the frame time; the freeze happens on the first frame
        /// that takes the remaining time to zero or below.
        /// </summary>
        private void OnUpdate()
        {
            if (!_isFreezePending)
            {
                return;
            }
            _freezeLeft -= Time.deltaTime;
            if (_freezeLeft <= 0f)
            {
                _isFreezePending = false;
                SetFrozen(true);
            }
        }

        /// <summary>
        /// Unfreezing sets the game timescale back to 1, not to any earlier value. The highlighting
        /// covers every allowed slot and is switched off the same way on unfreeze.
        /// </summary>
        private void SetFrozen(bool isFrozen)
        {
            _isFrozen = isFrozen;
            TimeSwitcher.SetTimescale(TimeSwitcher.TimeType.Game, isFrozen ? 0f : 1f);
            if (AllowedSlots == null || InputScreen == null)
            {
                return;
            }
            foreach (var slot in AllowedSlots)
            {
                switch (slot)
                {
                    case BattleActionSlot.SlotAttack:
                        InputScreen.FocusAttackButton(isFrozen);
                        break;
                    case BattleActionSlot.SlotFeint:
                        InputScreen.FocusSpecialButton(isFrozen);
                        break;
                    case BattleActionSlot.SlotParry:
                        InputScreen.FocusParryButton(isFrozen);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Counts the player's touches made with the step's counter action (a riposte after a parry,
    /// a beat or volte against an attack), freezing as TryBlock does.
    /// </summary>
    public class TutorialRoundStepTryCounterAttack : TutorialRoundStepTryBlock
    {
        public TutorialRoundStepTryCounterAttack(TutorialRoundBase owner, int repeatsToComplete, BattleActionSlot[] allowedSlots,
            bool isMovementRestricted, BattleActionType actionType)
            : base(owner, repeatsToComplete, allowedSlots, isMovementRestricted, actionType)
        {
        }

        /// <summary>
        /// Blocks earn nothing in this step; only the counter touch below counts.
        /// </summary>
        protected override void OnBlocked()
        {
        }

        public override void OnPlayerDealDamage(BattleAction action)
        {
            if (action != null && action.Type == ActionType)
            {
                CurrentRepeats++;
            }
        }
    }

    /// <summary>
    /// A block followed by a touch: once the player has blocked with the step's action, the
    /// follow-up slots are opened, and a touch with the follow-up action counts.
    /// </summary>
    public class TutorialRoundStepTryParryFollowup : TutorialRoundStepTryBlock
    {
        /// <summary>
        /// Set by a block with the step's action and cleared by the counted follow-up touch, so
        /// each block allows at most one counted touch.
        /// </summary>
        private bool _hasBlocked;

        public TutorialRoundStepTryParryFollowup(TutorialRoundBase owner, int repeatsToComplete, BattleActionSlot[] allowedSlots,
            bool isMovementRestricted, BattleActionType actionType)
            : base(owner, repeatsToComplete, allowedSlots, isMovementRestricted, actionType)
        {
        }

        /// <summary>
        /// Must be set before the block happens; while it is null, blocks are ignored and no
        /// follow-up can count.
        /// </summary>
        public BattleActionSlot[] AllowedFollowupSlots { private get; set; }

        public BattleActionType FolloupAction { private get; set; }

        /// <summary>
        /// Example: a block with the step's action opens each follow-up slot, and the next touch
        /// made with FolloupAction adds one repeat.
        /// </summary>
        protected override void OnBlocked()
        {
            var action = Player.SportsmanAttack.CurrentAction;
            if (action == null || action.Type != ActionType || AllowedFollowupSlots == null)
            {
                return;
            }
            _hasBlocked = true;
            foreach (var slot in AllowedFollowupSlots)
            {
                SetSlotEnabled(slot, true);
            }
        }

        public override void OnPlayerDealDamage(BattleAction action)
        {
            if (_hasBlocked && action != null && action.Type == FolloupAction)
            {
                _hasBlocked = false;
                CurrentRepeats++;
            }
        }
    }

    /// <summary>
    /// The opponent attacks and the player's focus decides the dodge: the step fixes whether the
    /// dodge succeeds, and either outcome (a dodge or the touch taken) counts.
    /// </summary>
    public class TutorialRoundStepTryFocusDodge : TutorialRoundStepBase
    {
        /// <summary>
        /// The dodge result forced onto the player's minigame detector for this step.
        /// </summary>
        private readonly bool _isDodging;

        public TutorialRoundStepTryFocusDodge(TutorialRoundBase owner, int repeatsToComplete, BattleActionSlot[] allowedSlots,
            bool isMovementRestricted, bool isDodging)
            : base(owner, repeatsToComplete, allowedSlots, isMovementRestricted)
        {
            _isDodging = isDodging;
        }

        public override void Activate()
        {
            base.Activate();
            // First() throws if the player has no DefeatHitMinigameDetector, so the step needs one
            // to be present.
            Player.MinigameDetectors.OfType<DefeatHitMinigameDetector>().First().TutorialResult = _isDodging;
            Player.SportsmanAttack.OnSideStep += OnDodged;
        }

        /// <summary>
        /// Any touch by the opponent counts, whatever the action, because the dodge that was forced
        /// to fail is still an outcome of the lesson.
        /// </summary>
        public override void OnOpponentDealDamage(BattleAction action)
        {
            CurrentRepeats++;
        }

        protected override void ProcessInitialInputRestrictions()
        {
            RestrictActions();
            RestrictMovement();
        }

        public override void Dispose()
        {
            if (Player.SportsmanAttack != null)
            {
                Player.SportsmanAttack.OnSideStep -= OnDodged;
            }
            base.Dispose();
        }

        private void OnDodged()
        {
            CurrentRepeats++;
        }
    }

    /// <summary>
    /// The player attacks with the step's action and the opponent's focus decides its dodge: the
    /// step fixes whether the opponent dodges, and either outcome counts.
    /// </summary>
    public class TutorialRoundStepTryFocusAttack : TutorialRoundStepTryAttackAction
    {
        /// <summary>
        /// The dodge result forced onto the opponent's minigame detector.
        /// </summary>
        private readonly bool _isOpponentDodging;

        public TutorialRoundStepTryFocusAttack(TutorialRoundBase owner, int repeatsToComplete, BattleActionSlot[] allowedSlots,
            bool isMovementRestricted, BattleActionType actionType, bool isOpponentDodging)
            : base(owner, repeatsToComplete, allowedSlots, isMovementRestricted, actionType)
        {
            _isOpponentDodging = isOpponentDodging;
        }

        public override void Activate()
        {
            base.Activate();
            // As with the player's dodge step, First() throws if the opponent has no such
            // detector.
            Opponent.MinigameDetectors.OfType<DefeatHitMinigameDetector>().First().TutorialResult = _isOpponentDodging;
            Opponent.SportsmanAttack.OnSideStep += OnOpponentDodged;
        }

        public override void Dispose()
        {
            if (Opponent.SportsmanAttack != null)
            {
                Opponent.SportsmanAttack.OnSideStep -= OnOpponentDodged;
            }
            base.Dispose();
        }

        /// <summary>
        /// A dodge by the opponent adds a repeat on top of the touches the base class counts.
        /// </summary>
        private void OnOpponentDodged()
        {
            CurrentRepeats++;
        }
    }

    /// <summary>
    /// Lets the fight run for the given seconds of game time.
    /// </summary>
    public class TutorialRoundStepWaitFight : TutorialRoundStepBase
    {
        [Dependency]
        private UpdateProvider _updateProvider;

        private readonly float _time;
        private float _timeLeft;

        /// <summary>
        /// The step is built with a single repeat to reach, which the timer supplies once the time
        /// is up.
        /// </summary>
        public TutorialRoundStepWaitFight(TutorialRoundBase owner, float time, BattleActionSlot[] allowedSlots, bool isMovementRestricted)
            : base(owner, 1, allowedSlots, isMovementRestricted)
        {
            _time = time;
        }

        public override void Activate()
        {
            base.Activate();
            // The full time is restored on every activation, so a step that is activated again
            // waits the whole period again.
            _timeLeft = _time;
            _updateProvider.OnUpdate += OnUpdate;
        }

        protected override void ProcessInitialInputRestrictions()
        {
            RestrictActions();
            RestrictMovement();
        }

        public override void Dispose()
        {
            if (_updateProvider != null)
            {
                _updateProvider.OnUpdate -= OnUpdate;
            }
            base.Dispose();
        }

        /// <summary>
        /// Example: with a time of 3, the repeat is added on the first frame at which 3 game
        /// seconds have passed. The handler then unsubscribes itself, so the repeat is added only
        /// once.
        /// </summary>
        private void OnUpdate()
        {
            _timeLeft -= Time.deltaTime;
            if (_timeLeft > 0f)
            {
                return;
            }
            _updateProvider.OnUpdate -= OnUpdate;
            CurrentRepeats++;
        }
    }
}
