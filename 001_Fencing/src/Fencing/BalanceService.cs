/*
 * Tracks a fencer's focus resource. The constructor takes the regeneration speed from battle
 * settings and builds max focus from a base of 100 plus customization bonuses. Tick regenerates
 * focus each frame, SetFocusValue sets it by fraction, and IsFocusEnough compares an action's cost
 * with the current amount. OnFocusUpdated fires after every Tick and SetFocusValue.
 */
using System;
using System.Linq;
using PestelLib.ClientConfig;
using PestelLib.SharedLogic.Defs;
using SM.Core;
using UnityEngine;

namespace Fencing
{
	public class BalanceService
	{
		public Action OnFocusUpdated = () => { };

		private readonly BattleSettings _balanceSettings;
		private readonly CustomizationDef[] _playerCustomization;
		private readonly Definitions _definitions;
		private readonly float _roundFocusRestoreSpeed;

		public BalanceService(BattleSettings battleSettings, CustomizationDef[] playerCustomization,
			Definitions definitions, float roundFocusRestoreSpeed)
		{
			_balanceSettings = battleSettings;
			_playerCustomization = playerCustomization;
			_definitions = definitions;
			_roundFocusRestoreSpeed = roundFocusRestoreSpeed;
			MaxFocus = 100;
			CalculateBonuses();
		}

		public float NormalizedFocus
		{
			get { return Mathf.Clamp01(CurrentFocus / MaxFocus); }
		}

		public float CurrentFocus { get; set; }

		public float FocusGainSpeed { get; private set; }

		public float MaxFocus { get; set; }

		/// <summary>
		/// Each part adds its recovery-speed and max-focus bonuses. If exactly three parts share
		/// the first part's GroupId, the first part's full-set bonus is added too, so four parts
		/// with three in that group still qualify. A non-null empty array makes First() throw.
		/// </summary>
		private void CalculateBonuses()
		{
			FocusGainSpeed = GetLevelFocusRecoverySpeed();
			if (_playerCustomization == null)
			{
				return;
			}
			var idol = _playerCustomization.First();
			var firstCutomizationGroupId = idol.GroupId;
			foreach (var customization in _playerCustomization)
			{
				FocusGainSpeed += customization.FocusRecoverySpeedBonus;
				MaxFocus += customization.FocusAmountBonus;
			}

			var collect = _playerCustomization.Count(x => x.GroupId == firstCutomizationGroupId) == 3;
			if (collect)
			{
				FocusGainSpeed += idol.FocusUnitsGainFullSet;
			}
		}

		private float GetLevelFocusRecoverySpeed()
		{
			return _balanceSettings.ConcentrationRecovery;
		}

		public bool IsFocusEnough(BattleAction action)
		{
			return action.Def.ConcentrationCost <= CurrentFocus;
		}

		/// <summary>
		/// The fraction is clamped first: with MaxFocus 120, 0.5 gives 60 and 1.5 gives 120.
		/// </summary>
		public void SetFocusValue(float normalizedValue)
		{
			normalizedValue = Mathf.Clamp01(normalizedValue);
			CurrentFocus = Mathf.Lerp(0, MaxFocus, normalizedValue);
			OnFocusUpdated.SafeInvoke();
		}

		public void SetMaxFocus(float value)
		{
			MaxFocus = value;
		}

		/// <summary>
		/// Each frame adds gain speed times round restore speed times deltaTime (10 × 1 × 0.02 =
		/// 0.2), then clamps to [0, MaxFocus].
		/// </summary>
		public void Tick()
		{
			CurrentFocus += FocusGainSpeed*_roundFocusRestoreSpeed*Time.deltaTime;
			CurrentFocus = Mathf.Clamp(CurrentFocus, 0, MaxFocus);
			OnFocusUpdated.SafeInvoke();
		}
	}
}
