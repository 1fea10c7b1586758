/*
 * Copies gameplay state into the character FSM's variables. Every SafeUpdate pushes the init flag,
 * main-player flag, movement direction and whether the level's event type enables the happy
 * animation. Hit events from this fencer's and the opponent's attacks set TargetWasIntersected and
 * OnGotDamage to true; nothing here resets them.
 */
using PestelLib.ClientConfig;
using PestelLib.ServerShared;
using UnityDI;
using UnityEngine;

namespace Fencing
{
	public class CharacterFsmVariablesBind : InitableMonoBehaviour
	{
		public CharacterFSMHolder Fsm;
		
		[Dependency]
		private GameBBMediator _gameBbMediator;

		[Dependency]
		private SportsmanConstructor _sportsmanConstructor;

		[Dependency]
		private Sportsman _sportsman;

		[Dependency]
		private PlayerAttack _attack;

		[Dependency]
		private Damager _damager;

		[Dependency]
		private SportsmanMovement _playerMovement;

		private PlayerAttack _opponentAttack;

		/// <summary>
		/// The opponent's PlayerAttack is taken from Sportsman.Opponent, so the opponent must be
		/// assigned by the time SafeStart runs.
		/// </summary>
		protected override void SafeStart()
		{
			base.SafeStart();
			_attack.OnDealDamage += AttackOnOnIntersectTarget;
			_opponentAttack = _sportsman.Opponent.GetComponent<PlayerAttack>();
			_opponentAttack.OnDealDamage += OnDamageReceived;
		}

		void OnDamageReceived(BattleAction ba, Collider hitBox)
		{
			Fsm.Fsm.OnGotDamage = true;
		}

		/// <summary>
		/// Detaches from both attacks subscribed in SafeStart.
		/// </summary>
		void OnDestroy()
		{
			_attack.OnDealDamage -= AttackOnOnIntersectTarget;
			_opponentAttack.OnDealDamage -= OnDamageReceived;
		}

		void AttackOnOnIntersectTarget(BattleAction ba, Collider hitBox)
		{
			Fsm.Fsm.TargetWasIntersected = true;
		}

		public override void SafeUpdate()
		{
			base.SafeUpdate();
			Fsm.Fsm.InitDone = _sportsmanConstructor.InitDone;
			Fsm.Fsm.IsMainPlayer = _sportsman.IsMainPlayer;
			Fsm.Fsm.MovementDirection = _playerMovement.MovementDirection;
			// Left unchanged when no level id is set; otherwise true only for the four listed
			// event types.
			if (_gameBbMediator.CurrentLevelId != null)
			{
				Fsm.Fsm.HappyAnimationActivated = _gameBbMediator.CurrentLevel.Def.EventType == S.CampaignEventType.PveBattleWithSlowmo ||
				                         _gameBbMediator.CurrentLevel.Def.EventType == S.CampaignEventType.PveBattleWithNoWeaponLossAppeal ||
				                         _gameBbMediator.CurrentLevel.Def.EventType == S.CampaignEventType.PveBattleWithHitCounterAppeal ||
				                         _gameBbMediator.CurrentLevel.Def.EventType == S.CampaignEventType.PveBattleWithReusableWeapon;
			}
		}
	}
}
