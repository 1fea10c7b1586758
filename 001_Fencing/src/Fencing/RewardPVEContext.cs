/*
 * Holds bindable values for a RewardPVEScreen: experience and in-game currency rewards, style
 * experience figures, cup and tower flags, login state, and style and action lists. Each scalar
 * pairs a private UiData.Property holder, a public accessor that returns that holder, and a plain
 * property that reads and writes through GetValue and SetValue. Code can therefore set values by
 * name, while views can reach the holder itself. Nothing here computes or checks values; the code
 * that owns the screen must fill in each one.
 */
using System;
using System.Collections.ObjectModel;
using DarkTonic.MasterAudio;
using Facebook.Unity;
using PestelLib.SharedLogic;
using PestelLib.SharedLogicClient;
using PestelLib.UI;
using UnityDI;
using UnityEngine;
using Action = System.Action;

namespace Fencing
{
	/// <summary>
	/// Implements UiData.IModelReference through Model, which returns the screen passed to the
	/// constructor.
	/// </summary>
	public class RewardPVEContext : UiData.Context, UiData.IModelReference
	{
        public RewardPVEContext(RewardPVEScreen model)
        {
            Model = model;
        }
		
		/// <summary>
		/// The setter is private, so the screen reference cannot be replaced after construction.
		/// </summary>
		public object Model { get; private set; }

        private readonly UiData.Property<bool> _privateRestartAvailableProperty = new UiData.Property<bool>();
		public UiData.Property<bool> RestartAvailableProperty { get { return _privateRestartAvailableProperty; } }
		public bool RestartAvailable
		{
			get { return RestartAvailableProperty.GetValue(); }
			set { RestartAvailableProperty.SetValue(value); }
		}

        /// <summary>
        /// Money is kept in a VariableContext rather than a Property because its value is itself a
        /// MoneyContext. Reading or assigning Money goes through that context's Value.
        /// </summary>
        public readonly UiData.VariableContext<MoneyContext> MoneyEzVariableContext = new UiData.VariableContext<MoneyContext>();
		public MoneyContext Money
		{
            get { return MoneyEzVariableContext.Value;  }
            set { MoneyEzVariableContext.Value = value; }
		}

        private readonly UiData.Property<int> _privateRewardExpProperty = new UiData.Property<int>();
		public UiData.Property<int> RewardExpProperty { get { return _privateRewardExpProperty; } }
		public int RewardExp
		{
			get { return RewardExpProperty.GetValue(); }
			set { RewardExpProperty.SetValue(value); }
		}
        
        /// <summary>
        /// The base and total in-game rewards are stored separately. Nothing here derives the total
        /// from the base, so both must be set.
        /// </summary>
        private readonly UiData.Property<int> _privateRewardIngameBaseProperty = new UiData.Property<int>();
		public UiData.Property<int> RewardIngameBaseProperty { get { return _privateRewardIngameBaseProperty; } }
		public int RewardIngameBase
		{
			get { return RewardIngameBaseProperty.GetValue(); }
			set { RewardIngameBaseProperty.SetValue(value); }
		}

        private readonly UiData.Property<int> _privateRewardIngameTotalProperty = new UiData.Property<int>();
		public UiData.Property<int> RewardIngameTotalProperty { get { return _privateRewardIngameTotalProperty; } }
		public int RewardIngameTotal
		{
			get { return RewardIngameTotalProperty.GetValue(); }
			set { RewardIngameTotalProperty.SetValue(value); }
		}

        /// <summary>
        /// Stored exactly as given; no range is applied here.
        /// </summary>
        private readonly UiData.Property<int> _privateRelativeExpToUnlockProperty = new UiData.Property<int>();
		public UiData.Property<int> RelativeExpToUnlockProperty { get { return _privateRelativeExpToUnlockProperty; } }
		public int RelativeExpToUnlock
		{
			get { return RelativeExpToUnlockProperty.GetValue(); }
			set { RelativeExpToUnlockProperty.SetValue(value); }
		}

        /// <summary>
        /// IsCupUnlocked and IsCupUnlockedFirst are independent flags. Setting one never changes
        /// the other.
        /// </summary>
        private readonly UiData.Property<bool> _privateIsCupUnlockedProperty = new UiData.Property<bool>();
		public UiData.Property<bool> IsCupUnlockedProperty { get { return _privateIsCupUnlockedProperty; } }
		public bool IsCupUnlocked
		{
			get { return IsCupUnlockedProperty.GetValue(); }
			set { IsCupUnlockedProperty.SetValue(value); }
		}

        private readonly UiData.Property<bool> _privateIsCupUnlockedFirstProperty = new UiData.Property<bool>();
		public UiData.Property<bool> IsCupUnlockedFirstProperty { get { return _privateIsCupUnlockedFirstProperty; } }
		public bool IsCupUnlockedFirst
		{
			get { return IsCupUnlockedFirstProperty.GetValue(); }
			set { IsCupUnlockedFirstProperty.SetValue(value); }
		}

        /// <summary>
        /// The holder field's name differs from its accessor. Code that reaches the holder should
        /// go through IsTowerRewardProperty.
        /// </summary>
        private readonly UiData.Property<bool> _privateIsIsTowerRewardProperty = new UiData.Property<bool>();
		public UiData.Property<bool> IsTowerRewardProperty { get { return _privateIsIsTowerRewardProperty; } }
		public bool IsTowerReward
		{
			get { return IsTowerRewardProperty.GetValue(); }
			set { IsTowerRewardProperty.SetValue(value); }
		}

        /// <summary>
        /// Any int is accepted, including zero or negative values.
        /// </summary>
        private readonly UiData.Property<int> _privateFlawlessVictoryBonusProperty = new UiData.Property<int>();
		public UiData.Property<int> FlawlessVictoryBonusProperty { get { return _privateFlawlessVictoryBonusProperty; } }
		public int FlawlessVictoryBonus
		{
			get { return FlawlessVictoryBonusProperty.GetValue(); }
			set { FlawlessVictoryBonusProperty.SetValue(value); }
		}

		/// <summary>
		/// This holder backs StyleGroupCurrentExp even though its accessor is named
		/// StyleCurrentExpProperty. Lookups by accessor name must use that name to reach the value
		/// set through StyleGroupCurrentExp.
		/// </summary>
		private readonly UiData.Property<int> _privateStyleCurrentExpProperty = new UiData.Property<int>();
		public UiData.Property<int> StyleCurrentExpProperty { get { return _privateStyleCurrentExpProperty; } }
		public int StyleGroupCurrentExp
		{
			get { return StyleCurrentExpProperty.GetValue(); }
			set { StyleCurrentExpProperty.SetValue(value); }
		}

		/// <summary>
		/// StyleMinExp and StyleMaxExp are not checked against each other or against
		/// StyleGroupCurrentExp. A current value outside min..max, or a min above max, is stored as
		/// given.
		/// </summary>
		private readonly UiData.Property<int> _privateStyleMinExpProperty = new UiData.Property<int>();
		public UiData.Property<int> StyleMinExpProperty { get { return _privateStyleMinExpProperty; } }
		public int StyleMinExp
		{
			get { return StyleMinExpProperty.GetValue(); }
			set { StyleMinExpProperty.SetValue(value); }
		}

		private readonly UiData.Property<int> _privateStyleMaxExpProperty = new UiData.Property<int>();
		public UiData.Property<int> StyleMaxExpProperty { get { return _privateStyleMaxExpProperty; } }
		public int StyleMaxExp
		{
			get { return StyleMaxExpProperty.GetValue(); }
			set { StyleMaxExpProperty.SetValue(value); }
		}

		/// <summary>
		/// TotalDeltaExp and CurrentDeltaExp are separate values; neither one updates the other.
		/// </summary>
		private readonly UiData.Property<int> _privateTotalDeltaExpProperty = new UiData.Property<int>();
		public UiData.Property<int> TotalDeltaExpProperty { get { return _privateTotalDeltaExpProperty; } }
		public int TotalDeltaExp
		{
			get { return TotalDeltaExpProperty.GetValue(); }
			set { TotalDeltaExpProperty.SetValue(value); }
		}

		private readonly UiData.Property<int> _privateCurrentDeltaExpProperty = new UiData.Property<int>();
		public UiData.Property<int> CurrentDeltaExpProperty { get { return _privateCurrentDeltaExpProperty; } }
		public int CurrentDeltaExp
		{
			get { return CurrentDeltaExpProperty.GetValue(); }
			set { CurrentDeltaExpProperty.SetValue(value); }
		}

		/// <summary>
		/// StyleExp is stored apart from the StyleGroupCurrentExp, StyleMinExp and StyleMaxExp
		/// group values.
		/// </summary>
		private readonly UiData.Property<int> _privateStyleExpProperty = new UiData.Property<int>();
		public UiData.Property<int> StyleExpProperty { get { return _privateStyleExpProperty; } }
		public int StyleExp
		{
			get { return StyleExpProperty.GetValue(); }
			set { StyleExpProperty.SetValue(value); }
		}

		/// <summary>
		/// Plain flag; nothing here links it to the experience values above.
		/// </summary>
		private readonly UiData.Property<bool> _privateStyleGroupUpgradeAvailableProperty = new UiData.Property<bool>();
		public UiData.Property<bool> StyleGroupUpgradeAvailableProperty { get { return _privateStyleGroupUpgradeAvailableProperty; } }
		public bool StyleGroupUpgradeAvailable
		{
			get { return StyleGroupUpgradeAvailableProperty.GetValue(); }
			set { StyleGroupUpgradeAvailableProperty.SetValue(value); }
		}

        /// <summary>
        /// Holds a style as text; nothing here ties it to an item in Styles.
        /// </summary>
        private readonly UiData.Property<string> _privateCurrentStyleProperty = new UiData.Property<string>();
		public UiData.Property<string> CurrentStyleProperty { get { return _privateCurrentStyleProperty; } }
		public string CurrentStyle
		{
			get { return CurrentStyleProperty.GetValue(); }
			set { CurrentStyleProperty.SetValue(value); }
		}

        /// <summary>
        /// A string outcome kept separately from the int GameResult. The two are not linked, so
        /// both must be set.
        /// </summary>
        private readonly UiData.Property<string> _privateWinOrLoseProperty = new UiData.Property<string>();
		public UiData.Property<string> WinOrLoseProperty { get { return _privateWinOrLoseProperty; } }
		public string WinOrLose
		{
			get { return WinOrLoseProperty.GetValue(); }
			set { WinOrLoseProperty.SetValue(value); }
		}

		/// <summary>
		/// LoggedIn and IsLoggingInFB are independent. Both can be true at the same time unless the
		/// caller clears one.
		/// </summary>
		private readonly UiData.Property<bool> _privateLoggedInProperty = new UiData.Property<bool>();
		public UiData.Property<bool> LoggedInProperty { get { return _privateLoggedInProperty; } }
		public bool LoggedIn
		{
			get { return LoggedInProperty.GetValue(); }
			set { LoggedInProperty.SetValue(value); }
		}

		private readonly UiData.Property<bool> _privateIsLoggingInFBProperty = new UiData.Property<bool>();
		public UiData.Property<bool> IsLoggingInFBProperty { get { return _privateIsLoggingInFBProperty; } }
		public bool IsLoggingInFB
		{
			get { return IsLoggingInFBProperty.GetValue(); }
			set { IsLoggingInFBProperty.SetValue(value); }
		}

		/// <summary>
		/// Plain flag, separate from WinOrLose and GameResult.
		/// </summary>
		private readonly UiData.Property<bool> _privateWinInTutorialProperty = new UiData.Property<bool>();
		public UiData.Property<bool> WinInTutorialProperty { get { return _privateWinInTutorialProperty; } }
		public bool WinInTutorial
		{
			get { return WinInTutorialProperty.GetValue(); }
			set { WinInTutorialProperty.SetValue(value); }
		}

		/// <summary>
		/// IsExpBarReachedTarget and IsContinueAllowed are independent. Setting one does not change
		/// the other.
		/// </summary>
		private readonly UiData.Property<bool> _privateIsExpBarReachedTargetProperty = new UiData.Property<bool>();
		public UiData.Property<bool> IsExpBarReachedTargetProperty { get { return _privateIsExpBarReachedTargetProperty; } }
		public bool IsExpBarReachedTarget
		{
			get { return IsExpBarReachedTargetProperty.GetValue(); }
			set { IsExpBarReachedTargetProperty.SetValue(value); }
		}

		private readonly UiData.Property<bool> _privateIsContinueAllowedProperty = new UiData.Property<bool>();
		public UiData.Property<bool> IsContinueAllowedProperty { get { return _privateIsContinueAllowedProperty; } }
		public bool IsContinueAllowed
		{
			get { return IsContinueAllowedProperty.GetValue(); }
			set { IsContinueAllowedProperty.SetValue(value); }
		}

        /// <summary>
        /// Plain flag; nothing here ties it to the contents of Styles.
        /// </summary>
        private readonly UiData.Property<bool> _privateIsStyleAvailableProperty = new UiData.Property<bool>();
		public UiData.Property<bool> IsStyleAvailableProperty { get { return _privateIsStyleAvailableProperty; } }
		public bool IsStyleAvailable
		{
			get { return IsStyleAvailableProperty.GetValue(); }
			set { IsStyleAvailableProperty.SetValue(value); }
		}

        /// <summary>
        /// Styles and Actions have getters only and readonly fields. The same collection instances
        /// last for the whole context, so callers fill or clear them rather than replacing them.
        /// </summary>
        private readonly UiData.Collection<StyleContext> _privateStyles = new UiData.Collection<StyleContext>();
		public UiData.Collection<StyleContext> Styles { get { return _privateStyles; } }

        private readonly UiData.Collection<BattleActionContext> _privateActions = new UiData.Collection<BattleActionContext>();
		public UiData.Collection<BattleActionContext> Actions { get { return _privateActions; } }

        /// <summary>
        /// GameResultProperty is written with a full getter block but works the same way as the
        /// other accessors.
        /// </summary>
        private readonly UiData.Property<int> _privateGameResultProperty = new UiData.Property<int>();

		public UiData.Property<int> GameResultProperty
		{
			get { return _privateGameResultProperty; }
		}

		public int GameResult
		{
			get { return GameResultProperty.GetValue(); }
			set { GameResultProperty.SetValue(value); }
		}
	}
}
