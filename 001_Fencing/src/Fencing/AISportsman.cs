/*
 * Drives a computer-controlled fencer by linking a Sportsman to a behaviour state machine
 * (_aiLogicFsm) and a decision object (AIDecisionSimple). Setting CurrentSettingsDef picks a
 * behaviour preset. That copies the preset into a working preset, switches the brain on and
 * rebuilds the action repertoire. When AI-driven, PrepareForBattle subscribes to the opponent's
 * attacks and to its own attack, animation and back-jump events, which are forwarded as FSM
 * events; public methods such as ChooseAttack or DefenceAction hand work to the decision object.
 * Each round start recreates the decision object and restarts the FSM. Round end, battle end and
 * PauseBrain dispose it.
 */
using System;
using System.Linq;
using PestelLib.ClientConfig;
using PestelLib.ServerShared;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogicBase;
using SM.Core;
using UnityDI;
using UnityEngine;
using PestelLib.SharedLogicClient;
using PestelLib.Utils;

namespace Fencing
{
	/// <summary>
	/// Bot component
	/// </summary>
	public class AISportsman : Sportsman
	{
		/// <summary>
		/// Width pulled back from this fencer's move restriction toward the opponent in
		/// IsInCornerAndDefending.
		/// </summary>
		private const float CornerRestriction = 0.3f;

		[Dependency]
		private FacebookFriendProfileHolder _facebookFriendProfileHolder;
		
		[Dependency] private GameBBMediator _gameBbMediator;
		[Dependency]
		private SharedLogicCore _sharedLogicCore;

		[Dependency]
		private AISettingsPresetHolder _presetHolder;

		[Dependency]
		private PlayerBackJump _backJump;

		[Dependency]
		private SportsmanCustomizationAI _sportsmanCustomizationAi;

		[Dependency]
		private SportsmanConstructor _myConstructor;

		[Dependency]
		private AILogicHolder _aiLogicFsm;

		private AIDecisionBase _decisionLogic;
		private AISettingsDef _currentSettingsDef;

		/// <summary>
		/// The preset as selected; _currentBehaviourPreset is a fresh copy made in the
		/// OriginalBehaviourPreset setter, and both are handed to each new AIDecisionSimple.
		/// </summary>
		private AIBehaviorDef _origBehaviourPreset;
		private AIBehaviorDef _currentBehaviourPreset;

		private const AILogic.FsmEvent evtAIStart = AILogic.FsmEvent.OnAIStart;
		private const AILogic.FsmEvent evtActionExecuted = AILogic.FsmEvent.OnActionExecuted;
		private const AILogic.FsmEvent evtAttackActionApprove = AILogic.FsmEvent.OnAttackActionApprove;
		private const AILogic.FsmEvent evtAttackBehaviour = AILogic.FsmEvent.OnAttackBehaviour;
		private const AILogic.FsmEvent evtDefenceBehaviour = AILogic.FsmEvent.OnDefenceBehaviour;
		private const AILogic.FsmEvent evtGoToIdle = AILogic.FsmEvent.OnIdle;
		private const AILogic.FsmEvent evtDefenceAction = AILogic.FsmEvent.OnDefenceAction;
		private const AILogic.FsmEvent evtOpponentAttack = AILogic.FsmEvent.OnOpponentAttack;
		private const AILogic.FsmEvent evtOnBackJump = AILogic.FsmEvent.OnBackJump;
		private const AILogic.FsmEvent evtOnBackJumpComplete = AILogic.FsmEvent.OnBackJumpComplete;
		private const AILogic.FsmEvent evtDefenceActionApproved = AILogic.FsmEvent.OnDefenceActionApprove;
		private const AILogic.FsmEvent evtCounterAttack = AILogic.FsmEvent.OnCounterAttack;
		private const AILogic.FsmEvent evtProvokeBehaviour = AILogic.FsmEvent.OnProvokeBehaviour;
		private const AILogic.FsmEvent evtAwaitCounterAttack = AILogic.FsmEvent.OnCounterAttackAwait;
		private const AILogic.FsmEvent evtActionStarted = AILogic.FsmEvent.OnActionStarted;

		private PlayerAttack _opponentAttack;
		private PlayerAttack _myAttack;

		private AIMovement _myMovement;
		private Vector3 _lastPosition;
		/// <summary>
		/// Fetched in Init; RoundStarted sends it ExitSabreIdle.
		/// </summary>
		private CharacterFSMHolder _characterFastFsm;
		private bool _isCounterAttacking;

		public AISportsman()
		{

		}

		/// <summary>
		/// Looks the AIInput component up on every access and may return null, so CorrectDistance,
		/// StopMovement and PerformAction check it first.
		/// </summary>
		private AIInput Input
		{
			get { return gameObject.GetComponent<AIInput>();}
		}

		public AIMovement MovementComp
		{
			get { return _myMovement; }
		}

		public bool IsDebugLog { get; set; }

		public bool IsAiDriven
		{
			get { return _brainMode != AIMode.Off; }
		}

		public float CurrentSpeed { get; private set; }

		public S.BattleActionFamily LastActionHittedMe { get; set; }

		private AIMode _brainMode;

		public AIMode BrainMode
		{
			get { return _brainMode; }
			// Turning the brain Off disables the FSM and disposes the decision object; other
			// values do not restart it, which is left to RoundStarted or RestartBrain.
			set
			{
				_brainMode = value;
				if (_brainMode == AIMode.Off)
				{
					PauseBrain();
				}
			}
		}

		private int _hardPresetIdx;

		/// <summary>
		/// Dependencies are injected before base.Init runs, so injected fields are already set
		/// while it executes.
		/// </summary>
		public override void Init()
		{
			ContainerHolder.Container.BuildUp(this);
			base.Init();
			ViewModel.Name = "AI";
			_characterFastFsm = GetComponent<CharacterFSMHolder>();
		}

		public void SetBehaviourById(string id)
		{
			CurrentSettingsDef = _presetHolder.GetPresetById(id);
		}

		/// <summary>
		/// Clears the opened action states, adds one activated default action for each def that
		/// passes IsActionValidForRepertuar, then rebuilds OpenedActions from those states.
		/// </summary>
		protected override void SetupRepertuar()
		{
			OpenedActionStates.Clear();
			for (var i = 0; i < _actionDefs.ActionDefs.Count; i++)
			{
				var def = _actionDefs.ActionDefs[i];
				if (IsActionValidForRepertuar(def))
				{
					var action = AddNewAction(MakeDefaultAction(def.Type, false));
					action.Data.IsActivated = true;
					action.UpdateViewModel();
				}
			}

			UpdateOpenedActions();
		}

		/// <summary>
		/// Applies every customization in the profile; a profile with none falls back to the
		/// defaults for its character, and the weapon is set in both cases.
		/// </summary>
		public void SetSportsmanProfile(S.SportsmanState profile)
		{
			foreach (var customization in profile.Customization)
			{
				_sportsmanCustomizationAi.SetCustomization(customization.Part, customization.Id, customization.Color);
			}

			if (profile.Customization.Count == 0)
			{
				SetDefaultCustomization(profile);
			}

			_myConstructor.Body.GetComponent<WeaponChanger>().SetWeapon(profile.EquippedWeapon);
		}

		private void SetDefaultCustomization(S.SportsmanState profile)
		{
			// A FacebookFriend character takes the Man defaults.
			var gender = profile.Character == S.PlayerChar.FacebookFriend ? S.PlayerChar.Man : profile.Character;
			var parts = _sharedLogicCore.Defs.CustomizationDefs.Where(x => x.Default && x.Gender == gender);
			foreach (var customizationDef in parts)
			{
				_sportsmanCustomizationAi.SetCustomization(customizationDef.Part, customizationDef.Id, null);
			}
		}

		private BattleAction AddNewAction(BattleAction action)
		{
			OpenedActionStates.Add(action.Data);
			return action;
		}

		/// <summary>
		/// With no preset yet the repertoire stays empty; otherwise an action is kept if the preset
		/// holder lists it for the current settings, and any Energy-slot action is kept regardless.
		/// </summary>
		protected override bool IsActionValidForRepertuar(BattleActionDef def)
		{
			if (OriginalBehaviourPreset == null)
			{
				return false;
			}

			return _presetHolder.IsActionInRepertuar(CurrentSettingsDef, def.Type) || def.Slot == S.BattleActionSlot.Energy;
		}

		public override void UpdateOpenedActions()
		{
			OpenedActions = OpenedActionStates.ConvertAll((actionState) => new BattleAction(this, actionState, _sharedLogicCore));
		}

		public override BattleAction GetSlotAction(S.BattleActionSlot slot)
		{
			return GetSlotActionInternal(slot);
		}

		public override bool HasSlotAction(S.BattleActionSlot slot)
		{
			return GetSlotActionInternal(slot) != null;
		}

		/// <summary>
		/// Returns the first activated battle action in the given slot, or null; HasSlotAction is
		/// just the non-null test.
		/// </summary>
		private BattleAction GetSlotActionInternal(S.BattleActionSlot slot)
		{
			for (var i = 0; i < BattleActions.Count; i++)
			{
				if (BattleActions[i].IsActivated && BattleActions[i].Def.Slot == slot)
					return BattleActions[i];
			}
			return null;
		}

		/// <summary>
		/// Battle actions are replaced by the opened repertoire. Event subscriptions are made only
		/// for an AI-driven fencer, and _myConstructor is reassigned here from this GameObject's
		/// own component.
		/// </summary>
		public override void PrepareForBattle()
		{
			base.PrepareForBattle();
			OverrideBattleActions(OpenedActions);
			UpdateProperties();
			
			if (IsAiDriven)
			{
				_opponentAttack = Opponent.GetComponent<PlayerAttack>();
				_opponentAttack.OnPreActionRun += OnOpponentAction;
				_myConstructor = GetComponent<SportsmanConstructor>();
				_myConstructor.AnimEventDispatcher.OnAnimatorStateExitEvent += OnMyAnimEnd;
				_myAttack = GetComponent<PlayerAttack>();
				// Own attacks are marked as not interruptible.
				_myAttack.IsInterruptDisabled = true;
				_myAttack.OnActionEnd += OnMyActionEnd;
				_myAttack.OnActionRun += OnMyActionStart;
				_myAttack.OnHitApproved += OnMyHitAppoved;
				_myMovement = GetComponent<AIMovement>();
				_backJump.OnBackJump += OnBackJump;
				_backJump.OnBackJumpComplete += OnBackJumpComplete;
			}
		}

		public void UpdateProperties()
		{
			SetupRepertuar();
		}

		/// <summary>
		/// Called when round was started.
		/// </summary>
		public override void RoundStarted()
		{
			base.RoundStarted();
			if (IsAiDriven)
			{
				// In a tutorial preset, once this fencer's Points reach MaxPoints - 1 (4 of 5,
				// say), the preset is switched; this runs through the CurrentSettingsDef setter
				// and so also rebuilds the repertoire.
				if (OriginalBehaviourPreset.IsTutorial && Points >= _gameBbMediator.RoundLogic.MaxPoints - 1)
				{
					SetBehaviourById("tutorial_battle_whipping_boy");
				}
				if (_decisionLogic != null)
				{
					_decisionLogic.Dispose();
				}
				// The previous decision object is disposed above before this new one replaces it.
				_decisionLogic = new AIDecisionSimple(this, _currentSettingsDef, OriginalBehaviourPreset, _currentBehaviourPreset);
				_aiLogicFsm.enabled = true;
				_aiLogicFsm.ProcessEvent(AILogic.FsmEvent.RESTART);
				StopMovement();
				_isCounterAttacking = false;
				_characterFastFsm.ProcessEvent(CharacterFSM.FsmEvent.ExitSabreIdle);
			}
		}

		public void ToggleIdleBehaviour()
		{
			_aiLogicFsm.ProcessEvent(AILogic.FsmEvent.OnIdle);
		}

		public void OnIdle()
		{
			GameBBMediator.BattleEventsLog.Message("AI in idle");
			_decisionLogic.OnEnteredIdle();
		}

		/// <summary>
		/// An immobile preset always counts as in range. Otherwise the distance must be under
		/// DesiredDistance and either above MinimalDesiredDistance or with track position below
		/// 0.2. With minimal 1 and desired 3, distance 0.5 is valid at track position 0.1 but not
		/// at 0.5.
		/// </summary>
		bool IsAttackDistanceValid()
		{
			if (!_currentBehaviourPreset.IsCanMove)
			{
				return true;
			}

			return ((RealDistance > _decisionLogic.MinimalDesiredDistance) || (RelativePositionOnTrack < 0.2f))
			       && 
				   (RealDistance < _decisionLogic.DesiredDistance);
		}

		/// <summary>
		/// Valid between DesiredDistance and the movement's MaxDistanceToOpponent, or at any
		/// distance while track position is below 0.05; an immobile preset always counts as valid.
		/// </summary>
		bool IsDefenceDistanceValid()
		{
			if (!_currentBehaviourPreset.IsCanMove)
			{
				return true;
			}
			return ((RealDistance > _decisionLogic.DesiredDistance) && (RealDistance < _myMovement.MaxDistanceToOpponent))
				|| (RelativePositionOnTrack < 0.05f);
		}

		public float RealDistance
		{
			// Uses only the x axis.
			get { return Mathf.Abs(transform.position.x - Opponent.transform.position.x);}
		}

		public float RelativePositionOnTrack
		{
			get { return _myConstructor.AnimatorAligner.RelativePosition();}
		}

		/// <summary>
		/// -1 when closer than desired, 1 when farther, 0 when equal or when the preset cannot
		/// move; with desired 3 and real 2 the result is -1, so CorrectDistance moves backward.
		/// </summary>
		public int MoveDirection
		{
			get
			{
				if (!_currentBehaviourPreset.IsCanMove)
				{
					return 0;
				}

				if (_decisionLogic.DesiredDistance > RealDistance)
				{
					return -1;
				}

				if (_decisionLogic.DesiredDistance < RealDistance)
				{
					return 1;
				}

				return 0;
			}
		}

		public void CorrectDistance()
		{
			if (Input == null)
			{
				return;
			}
			if (MoveDirection > 0)
			{
				Input.MoveForward();
				return;
			}

			if (MoveDirection < 0)
			{
				Input.MoveBackward();
				return;
			}

			Input.Stop();
		}

		public void StopMovement()
		{
			GameBBMediator.BattleEventsLog.Message("AI stops movement");
			if (Input != null)
			{
				Input.Stop();
			}
		}

		public void ToggleDefenceBehaviour()
		{
			_aiLogicFsm.ProcessEvent(AILogic.FsmEvent.OnDefenceBehaviour);
		}

		public void OnOpponentAttack()
		{
			_aiLogicFsm.ProcessEvent(AILogic.FsmEvent.OnOpponentAttack);
		}

		public void ToggleDefenceAction()
		{
			_aiLogicFsm.ProcessEvent(AILogic.FsmEvent.OnDefenceAction);
		}

		public void ApproveDefenceAction()
		{
			_aiLogicFsm.ProcessEvent(AILogic.FsmEvent.OnDefenceActionApprove);
		}

		public AIBehaviorDef OriginalBehaviourPreset
		{
			get { return _origBehaviourPreset; }
			// Only the CurrentSettingsDef setter assigns this; each assignment makes a new working
			// copy, forces BrainMode Normal and rebuilds the repertoire.
			private set
			{
				_origBehaviourPreset = value;
				_currentBehaviourPreset = new AIBehaviorDef();
				_origBehaviourPreset.CopyTo(_currentBehaviourPreset);
				BrainMode = AIMode.Normal;
				UpdateProperties();
			}
		}

		public AISettingsDef CurrentSettingsDef
		{
			get { return _currentSettingsDef; }
			set
			{
				_currentSettingsDef = value;
				var level = _gameBbMediator.CurrentLevel;
				// On the last stage of a multi-staged level the behaviour comes from the player's
				// current PvE skill level minus one, floored at 0: skill 1 gives index 0 and skill
				// 3 gives index 2. Otherwise it is picked by skill alone.
				if (level != null && level.Def.IsMultiStaged(_sharedLogicCore.Defs) && level.IsLastStage)
				{
					var levelIdx = _sharedLogicCore.Context.PlayerSkillModule.CurrentPveSkillLevel - 1;
					if (levelIdx < 0)
					{
						levelIdx = 0;
					}
					OriginalBehaviourPreset = _sharedLogicCore.Context.PlayerSkillModule.GetPveAiBehavior(_currentSettingsDef, levelIdx);
				}
				else
				{
					OriginalBehaviourPreset = _sharedLogicCore.Context.PlayerSkillModule.GetPveAiBehaviorBySkill(_currentSettingsDef);
				}
			}
		}

		/// <summary>
		/// side is the sign of own restriction minus the opponent's, and the limit is pulled inward
		/// by CornerRestriction. With own 5 and opponent -5 the limit is 4.7, reached at x &gt;=
		/// 4.7. With own -5 and opponent 5 it is -4.7, reached at x &lt;= -4.7. The result also
		/// needs the distance to be under the original preset's MaxDefenceDistance.
		/// </summary>
		public bool IsInCornerAndDefending
		{
			get
			{
				var restrictionX = _myConstructor.AnimatorAligner.MyMoveRestrictionX;
				var side = Math.Sign(_myConstructor.AnimatorAligner.MyMoveRestrictionX - _myConstructor.AnimatorAligner.OppMoveRestrictionX);
				restrictionX -= side * CornerRestriction;
				var isInCorner = restrictionX >= 0f
					? _myConstructor.AnimatorAligner.Position.x >= restrictionX
					: _myConstructor.AnimatorAligner.Position.x <= restrictionX;
				return isInCorner && _myConstructor.AnimatorAligner.DistanceBetweenOpponents < _origBehaviourPreset.MaxDefenceDistance;
			}
		}

		public void ChooseDefenceAction()
		{
			_decisionLogic.ChooseDefenceAction(_opponentAttack.CurrentAction);
		}

		public void UpdateDefence()
		{
		}

		public void OnDefence()
		{
			GameBBMediator.BattleEventsLog.Message("AI goes to defence");
			_decisionLogic.OnEnteredDefence();
		}

		public void AwaitForDefenceAction()
		{
			_decisionLogic.AwaitForDefenceAction();
		}

		/// <summary>
		/// Reversed-hit actions by the opponent do not trigger the opponent-attack event.
		/// </summary>
		private void OnOpponentAction(BattleAction action)
		{
			if (action.Def.Subset == S.BattleActionSubset.ReversedHit)
			{
				return;
			}

			OnOpponentAttack();
		}

		public BattleAction OpponentCurrentAction
		{
			get { return _opponentAttack.CurrentAction; }
		}

		public PlayerAttack OpponentAttack
		{
			get { return _opponentAttack;}
		}

		public void DefenceAction()
		{
			GameBBMediator.BattleEventsLog.Message("AI in Defence Action");
			_decisionLogic.ExecuteDefenceAction();
		}

		public void ToggleAttackBehaviour()
		{
			_aiLogicFsm.ProcessEvent(AILogic.FsmEvent.OnAttackBehaviour);
		}

		public void RequestAttackActionApprove()
		{
			_decisionLogic.RequestAttackActionApprove();
		}

		public void ApproveAttackAction()
		{
			_aiLogicFsm.ProcessEvent(AILogic.FsmEvent.OnAttackActionApprove);
		}

		public void ExecuteCounterAttack()
		{
			_aiLogicFsm.ProcessEvent(AILogic.FsmEvent.OnCounterAttack);
		}

		public void AwaitCounterAttack()
		{
			_aiLogicFsm.ProcessEvent(AILogic.FsmEvent.OnCounterAttackAwait);
		}

		public void OnAttack()
		{
		}

		/// <summary>
		/// Clears the FSM's attack-range flag before choosing; while the FSM is enabled, the next
		/// SafeUpdate recomputes it through UpdateDistances.
		/// </summary>
		public void ChooseAttack()
		{
			_aiLogicFsm.Fsm.IsAttackDistanceValid = false;
			_decisionLogic.ChooseAttack();
		}

		public void PerformAttack()
		{
			_decisionLogic.ExecuteAttackAction();
		}

		public void AttackUpdate()
		{
		}
		
		public void SetProvokeBehaviour()
		{
			_decisionLogic.SetProvokeBehaviour();
		}

		public void ToggleProvokeBehaviour()
		{
			_aiLogicFsm.ProcessEvent(AILogic.FsmEvent.OnProvokeBehaviour);
		}

		public void PerformAction(S.BattleActionSlot slot)
		{
			if (Input == null)
			{
				return;
			}

			Input.PerformAction(slot);
		}

		/// <summary>
		/// Runs whether or not the fencer is AI-driven; the decision object is dropped, so
		/// OnMyActionEnd ignores later action ends until a new round starts.
		/// </summary>
		public override void OnRoundFinished()
		{
			base.OnRoundFinished();
			if (_decisionLogic != null)
			{
				_decisionLogic.Dispose();
				_decisionLogic = null;
			}

			_aiLogicFsm.enabled = false;
		}

		/// <summary>
		/// Unsubscribes even for a fencer that is not AI-driven; UnsubscribeAll null-checks each
		/// source.
		/// </summary>
		public override void BattleEnd()
		{
			base.BattleEnd();
			if (IsAiDriven)
			{
				_aiLogicFsm.enabled = false;
				if (_decisionLogic != null)
				{
					_decisionLogic.Dispose();
					_decisionLogic = null;
				}
			}
			UnsubscribeAll();
		}

		void OnBackJumpComplete()
		{
			if (_aiLogicFsm != null)
			{
				_aiLogicFsm.ProcessEvent(AILogic.FsmEvent.OnBackJumpComplete);
			}
			if (_decisionLogic != null)
			{
				_decisionLogic.OnBackJumpComplete();
			}
		}

		void OnBackJump()
		{
			_aiLogicFsm.ProcessEvent(AILogic.FsmEvent.OnBackJump);
		}

		void OnMyActionStart(BattleAction action)
		{
			_aiLogicFsm.ProcessEvent(AILogic.FsmEvent.OnActionStarted);
		}

		void OnMyActionEnd()
		{
			if (_decisionLogic == null)
			{
				return;
			}
			_aiLogicFsm.ProcessEvent(AILogic.FsmEvent.OnActionExecuted);
			_decisionLogic.OnActionPerformed(_myAttack.CurrentAction);
		}

		void OnMyAnimEnd(AnimationStateInfo stateInfo)
		{
			var animationTag = stateInfo.Tag;
			Log("My anim end with tag " + animationTag);
			if (animationTag != "Parry" &&
				animationTag != "Attack" &&
				animationTag != "JumpBack")
			{
				return;
			}

			if (animationTag == "Parry" && _isCounterAttacking)
			{
				return;
			}
		}

		/// <summary>
		/// Each approved hit by this fencer resets LastActionHittedMe to ActionNull.
		/// </summary>
		private void OnMyHitAppoved()
		{
			LastActionHittedMe = S.BattleActionFamily.ActionNull;
		}

		/// <summary>
		/// Both fields are null-checked, so this can run before a round has created them.
		/// </summary>
		public void PauseBrain()
		{
			if (_aiLogicFsm != null)
			{
				_aiLogicFsm.enabled = false;
			}
			if (_decisionLogic != null)
			{
				_decisionLogic.Dispose();
				_decisionLogic = null;
			}
		}

		/// <summary>
		/// Does what RoundStarted does for the brain, without stopping movement or resetting
		/// counter-attack state.
		/// </summary>
		public void RestartBrain()
		{
			if (_decisionLogic != null)
			{
				_decisionLogic.Dispose();
			}
			_decisionLogic = new AIDecisionSimple(this, _currentSettingsDef, OriginalBehaviourPreset, _currentBehaviourPreset);
			_aiLogicFsm.enabled = true;
			_aiLogicFsm.ProcessEvent(AILogic.FsmEvent.RESTART);
		}

		/// <summary>
		/// CurrentSpeed is the distance moved since last frame per second, negative when the motion
		/// runs against transform.forward: 0.1 backward in 0.02 s gives -5. Distance flags are
		/// refreshed only while the FSM is enabled, but the decision object updates whenever it
		/// exists.
		/// </summary>
		public override void SafeUpdate()
		{
			base.SafeUpdate();

			Vector3 transformPosition = transform.position;
			Vector3 moveVector = transformPosition - _lastPosition;
			float dot = Vector3.Dot(transform.forward, moveVector);
			float distance = Vector3.Distance(transformPosition, _lastPosition);

			CurrentSpeed = (distance / Time.deltaTime) * Mathf.Sign(dot);
			_lastPosition = transformPosition;

			if (_decisionLogic != null)
			{
				if (_aiLogicFsm.enabled)
				{
					UpdateDistances();
				}

				_decisionLogic.Update();
			}
		}

		public void UpdateDistances()
		{
			_aiLogicFsm.Fsm.IsAttackDistanceValid = IsAttackDistanceValid();
			_aiLogicFsm.Fsm.IsDefenceDistanceValid = IsDefenceDistanceValid();
		}

		/// <summary>
		/// Called from both BattleEnd and OnDestroy; removing a handler that is not attached leaves
		/// a C# event unchanged, so a second call does nothing.
		/// </summary>
		private void UnsubscribeAll()
		{
			if (_opponentAttack != null)
			{
				_opponentAttack.OnPreActionRun -= OnOpponentAction;
			}

			if (_myConstructor != null && _myConstructor.AnimEventDispatcher != null)
			{
				_myConstructor.AnimEventDispatcher.OnAnimatorStateExitEvent -= OnMyAnimEnd;
			}

			if (_backJump != null)
			{
				_backJump.OnBackJumpComplete -= OnBackJumpComplete;
				_backJump.OnBackJump -= OnBackJump;
			}

			if (_myAttack != null)
			{
				_myAttack.OnActionEnd -= OnMyActionEnd;
				_myAttack.OnActionRun -= OnMyActionStart;
				_myAttack.OnHitApproved -= OnMyHitAppoved;
			}
		}

		private void OnDestroy()
		{
			UnsubscribeAll();
		}

		/// <summary>
		/// Writes only while IsDebugLog is set.
		/// </summary>
		void Log(string msg)
		{
			if (IsDebugLog)
			{
				msg.FrameLog();
			}
		}

		void OnDrawGizmos()
		{
			if (_decisionLogic != null)
			{
				_decisionLogic.DrawDebugInfo();
			}
		}
	}
}
