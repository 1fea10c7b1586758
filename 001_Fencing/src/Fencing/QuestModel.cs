/*
 * Wraps one quest's shared-logic state and definition and exposes them to the UI through a
 * QuestContext. Construction injects dependencies, then Init fills the context, builds the reward
 * view model and runs Update once. PvpScreen calls Update every frame to refresh progress, reward
 * readiness and the cooldown countdown. Complete, delete, claim-reward and debug-increment actions
 * are sent as commands through the CommandProcessor.
 */
using System;
using PestelLib;
using PestelLib.Localization;
using PestelLib.ServerClientUtils;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogicClient;
using PestelLib.UI;
using UnityDI;
using UnityEngine;
using System.Linq;

namespace Fencing
{
    public class QuestModel
    {
        [Dependency]
        private SharedLogicCore _sharedLogicCore;
        [Dependency]
        SharedTime _sharedTime;
        [Dependency]
        CommandProcessor _commandProcessor;
        [Dependency]
        private Definitions _definitions;
        [Dependency]
        private LocalizationData _localizationData;

        private QuestDef _def;

        /// <summary>
        /// Defaults to a no-op so GetRevenue can invoke it without a null check; it receives the
        /// quest id.
        /// </summary>
        public Action<string> OnGetRevenue = (string s) => { };

        private S.QuestState _state;

        /// <summary>
        /// Base cooldown of four hours, before any perk scaling.
        /// </summary>
        private System.TimeSpan _questCooldownTime = new System.TimeSpan(4, 0, 0);

        public QuestModel(S.QuestState state, QuestDef def)
        {
            ContainerHolder.Container.BuildUp(this);
            Init(state, def);
        }
        public QuestModel(string questId)
        {
            ContainerHolder.Container.BuildUp(this);
            // questId must be a key in Defs.QuestsById, because the indexer throws otherwise.
            var fState = _sharedLogicCore.Context.Queries.QuestStates.FirstOrDefault(x => x.Id == questId);
            Init(fState, _sharedLogicCore.Defs.QuestsById[questId]);
        }

        public QuestContext ViewModel{ get; private set; }

        private void Init(S.QuestState state, QuestDef def)
        {
            var revenue = _definitions.Revenues.FirstOrDefault(x => x.Id == def.RevenueId);
			// A missing revenue is only logged, and initialization continues.
			if (revenue == null)
				Debug.LogError ("Can't find revenue for quest = " + def.RevenueId + " quest id = " + state.Id);
            // _def and _state must be set before UpdateDescription and Update read them, and
            // ViewModel must exist before UpdateDescription writes to it.
            _def = def;
            _state = state;
            ViewModel = new QuestContext(this)
            {
                Id = state.Id,
                Amount = state.Completed + _def.AmountOffset,
                MaxAmount = _def.Amount + _def.AmountOffset,
                Name = _def.Name,
                Description = _def.Description,
                Icon = _def.Icon,
                RequiredLevel = _def.RequiredLevel,
                RevenueUsed = state.RevenueUsed,
                AchievementLevel = _def.AchievementLevel,
            };
            UpdateDescription();
            var revenueModel = new RevenueModel(revenue);
            ViewModel.Revenue = revenueModel.ViewModel;
            Update();
        }

        public QuestDef Def
        {
            get { return _def; }
        }

        public void UpdateDescription()
        {
            // ReachLevel inserts the required level, and the opponent and change-weapon cases
            // insert the offset target; any other type keeps the raw description key set in Init.
            if (_def.QuestType == S.QuestType.ReachLevel)
            {
                ViewModel.Description = string.Format(_localizationData.Get(_def.Description), _def.RequiredLevel);
            }
            else if (_def.QuestType == S.QuestType.BeatSpecificOpponent
                     || _def.QuestClass == S.QuestClass.ChangeWeapon)
            {
                ViewModel.Description = string.Format(_localizationData.Get(_def.Description), _def.Amount + _def.AmountOffset);
            }
        }

        public S.QuestState State
        {
            get { return _state; }
            set
            {
                // Assigning a new state refreshes the progress numbers at once, while cooldown and
                // RevenueReady wait for the next Update.
                _state = value;
                ViewModel.Amount = _state.Completed + _def.AmountOffset;
                ViewModel.MaxAmount = _def.Amount + _def.AmountOffset;
            }
        }

        public void Update()
        {
            var cooldown = GetCooldown();
            ViewModel.IsInCooldown = cooldown.Ticks > 0;
            ViewModel.Amount = State.Completed + _def.AmountOffset;
            // Compares raw counts without the offset: Amount 5 with Completed 5 gives true, while
            // the context shows both numbers shifted by the offset.
            ViewModel.RevenueReady = _def.Amount <= State.Completed;
            // Only hours, minutes and seconds are formatted, so a days part is not shown.
            var cooldownStr = string.Format("{0:D1}:{1:D2}:{2:D2}", cooldown.Hours, cooldown.Minutes, cooldown.Seconds);
            ViewModel.Cooldown = cooldownStr;
        }

        public void IncreaseCompletedAmount(int increment)
        {
            _commandProcessor.ExecuteCommand(new S.CommandIncreaseQuestCompletedNumber { Increment = increment, QuestId = _def.Id });
        }

        public TimeSpan GetCooldown()
        {
            var timeout = _questCooldownTime;
            var coeff = _sharedLogicCore.Context.PerkModule.GetPercCoeff(S.PerkType.PerkPvpQuestCooldownBoost);
            if (coeff != null)
            {
                // The perk scales the base time; for example, a coefficient of 0.75 turns 4 h into
                // 3 h.
                timeout = new TimeSpan((long)(timeout.Ticks * coeff.Value));
            }

            // The result is the timeout minus the ticks elapsed since the state's Timestamp: a
            // quest stamped 1 h ago with no perk has 3 h left, and past the timeout the result is
            // negative, so IsInCooldown turns false.
            return timeout - new TimeSpan(_sharedTime.Now.Ticks - _state.Timestamp);
        }

        [BindableMethod]
        public void Complete()
        {
            // Completion is only requested once the raw completed count has reached the
            // definition's Amount; otherwise the method only logs.
            if (_state.Completed >= _def.Amount)
            {
                _commandProcessor.ExecuteCommand(new S.CommandCompleteQuest { QuestId = _def.Id });
            }
            else
            {
                Debug.LogError("Can't complete quest: _state.Completed < _def.Amount " + _state.Completed + " " + _def.Amount);
            }
        }

        [BindableMethod]
        public void Delete()
        {
            MessageBoxScreen.Show("pvp_warning_cuption", "pvp_warning_message", 
                                  "cancel_button", "pvp_warning_yes", () => { }, () =>
            {
                // Only this second callback sends the delete command; the first one does nothing.
                _commandProcessor.ExecuteCommand(new S.CommandDeleteQuest() { QuestId = _def.Id });
            }, null, "CoachQuestionScreen");
        }

        [BindableMethod]
        public void DebugIncrease()
        {
            _commandProcessor.ExecuteCommand(new S.CommandIncreaseQuestCompletedNumber() { QuestId = _def.Id, Increment = 1 });
            // Progress is reread from shared state after the command, and completion is sent as
            // soon as the shifted Amount reaches MaxAmount.
            ViewModel.Amount = _sharedLogicCore.Context.Queries.QuestStates.First(x => x.Id == _def.Id).Completed + _def.AmountOffset;
            if (ViewModel.Amount >= ViewModel.MaxAmount)
                _commandProcessor.ExecuteCommand(new S.CommandCompleteQuest { QuestId = _def.Id });
        }

        [BindableMethod]
        public void OnClick()
        {
            MessageBoxScreen.Show(_def.Name, _def.Description, null, null, null, null, () => { }, "CoachHintScreen");
        }

        [BindableMethod]
        public void GetRevenue()
        {
            // RevenueUsed is set locally before the command so the view updates immediately, and
            // listeners then receive the quest id.
            ViewModel.RevenueUsed = true;
            _commandProcessor.ExecuteCommand(new S.CommandGetQuestRevenue { QuestId = _def.Id });
            OnGetRevenue(_def.Id);
        }
    }
}
