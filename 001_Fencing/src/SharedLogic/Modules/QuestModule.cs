/*
 * Tracks quest progress in State.QuestState, one state for each held quest, with a Completed count
 * and a timestamp. Event registrations from commands and other modules go through Register or
 * RegisterAtLeast into Progress. Progress caps the count at the definition's Amount and ignores
 * PvP contracts while they are on cooldown. A finished PvP contract pays through Complete, and a
 * non-contract quest pays once through GetRevenue. Complete, Delete and Reroll go through Replace,
 * which removes the state and pulls the next contract the player does not hold from the PvP pool
 * in definition order.
 */
using System;
using System.Linq;
using PestelLib.SharedLogic.Defs;
using S;

namespace PestelLib.SharedLogic.Modules
{
    /// <summary>
    /// Quests: PvP contracts, style group quests and achievements. Progress counts the events of a
    /// quest's type. A PvP contract that is completed or deleted is replaced by another from the
    /// pool, which starts on a cooldown; achievements pay when their reward is taken.
    /// </summary>
    public class QuestModule : SharedLogicModule
    {
        /// <summary>Cooldown of a new PvP contract, shortened by the PvP quest cooldown perk.</summary>
        public static readonly TimeSpan Cooldown = TimeSpan.FromHours(4);

        public const int PvpQuestCount = 3;

        public QuestModule(SharedLogicCore core) : base(core)
        {
            // A direct increment from the command goes through Progress, so it obeys the same cap
            // and cooldown as registered events.
            Handle<CommandIncreaseQuestCompletedNumber>(x => Increase(x.QuestId, x.Increment));
            Handle<CommandCompleteQuest>(x => Complete(x.QuestId));
            Handle<CommandGetQuestRevenue>(x => GetRevenue(x.QuestId));
            Handle<CommandDeleteQuest>(x => Delete(x.QuestId));
            Handle<CommandRerollQuests>(x => Reroll());
            Handle<CommandQuestRegisterBattleAction>(x =>
            {
                Register(QuestType.BattleActionUse, 1);
                if (x.IsFirst)
                {
                    Register(QuestType.QuestFirstAttack, 1);
                }
            });
            Handle<CommandRegisterBlock>(x => Register(QuestType.QuestBlockAttack, x.CountOfBlocks));
            Handle<CommandRegisterSuperFastAttack>(x => Register(QuestType.SuperFastAttack, x.Counter));
            Handle<CommandRegisterQuestNonStopAttack>(x => Register(QuestType.QuestNonStopAttack, 1));
            Handle<CommandCompleteQuestUseFocus>(x => Register(QuestType.QuestUseFocus, x.CounterOfUseFocus));
            Handle<CommandInviteFriendToClub>(x => Register(QuestType.QuestInviteInClub, 1));
            // The friend count is an absolute value rather than an increment, so it goes through
            // RegisterAtLeast.
            Handle<CommandCheckClubFriendsCount>(x => RegisterAtLeast(QuestType.QuestManyFriends, x.FriendCount));
        }

        public event Action OnListChanged = () => { };
        public event Action<string> OnNewQuest = x => { };
        public event Action<QuestDef> OnQuestCompleted = x => { };
        public event Action<string, int> OnQuestCompletedIncrement = (id, n) => { };

        private bool IsInCooldown(QuestState state)
        {
            var coeff = Context.PerkModule.GetPercCoeff(PerkType.PerkPvpQuestCooldownBoost) ?? 1f;
            // The cooldown scales with the perk factor, and a missing perk gives 1. With a factor
            // of 0.5, a contract is blocked for 2 hours after its timestamp.
            return Now - state.Timestamp < (long)(Cooldown.Ticks * coeff);
        }

        /// <summary>Counts an event for every running quest of that type.</summary>
        public void Register(QuestType type, int amount)
        {
            // Zero and negative amounts are ignored, so Register can never lower progress.
            if (amount <= 0)
            {
                return;
            }
            // The loop runs over a copy, so changes to QuestState during the loop cannot break the
            // enumeration. States whose id has no definition are skipped.
            foreach (var state in State.QuestState.ToList())
            {
                QuestDef def;
                if (Defs.QuestsById.TryGetValue(state.Id, out def) && def.QuestType == type)
                {
                    Progress(state, def, amount);
                }
            }
        }

        private void RegisterAtLeast(QuestType type, int value)
        {
            foreach (var state in State.QuestState.ToList())
            {
                QuestDef def;
                // Progress is raised to the reported value and never lowered. For example, 5
                // friends with Completed at 3 adds 2, and 2 friends adds nothing.
                if (Defs.QuestsById.TryGetValue(state.Id, out def) && def.QuestType == type && value > state.Completed)
                {
                    Progress(state, def, value - state.Completed);
                }
            }
        }

        private void Progress(QuestState state, QuestDef def, int amount)
        {
            // A finished quest ignores further events. A PvP contract within its cooldown ignores
            // them too.
            if (state.Completed >= def.Amount || (def.QuestClass == QuestClass.PvpQuest && IsInCooldown(state)))
            {
                return;
            }
            state.Completed = Math.Min(def.Amount, state.Completed + amount);
            // The event carries the requested amount, not the part left after the cap at Amount.
            OnQuestCompletedIncrement(def.Id, amount);
            // Only non-contract quests report completion here. A contract reports it when Complete
            // pays it.
            if (state.Completed >= def.Amount && def.QuestClass != QuestClass.PvpQuest)
            {
                OnQuestCompleted(def);
            }
            if (def.QuestClass == QuestClass.PvpQuest)
            {
                OnListChanged();
            }
        }

        private QuestState Find(string command, string questId, out QuestDef def)
        {
            var state = State.QuestState.FirstOrDefault(x => x.Id == questId);
            def = null;
            // A quest must be both held in the state and defined; otherwise the command is refused
            // and null is returned.
            if (state == null || !Defs.QuestsById.TryGetValue(questId, out def))
            {
                Refuse(command, "no quest " + questId);
                return null;
            }
            return state;
        }

        private void Increase(string questId, int increment)
        {
            QuestDef def;
            var state = Find("CommandIncreaseQuestCompletedNumber", questId, out def);
            if (state != null)
            {
                Progress(state, def, increment);
            }
        }

        /// <summary>A finished PvP contract pays and makes room for the next one.</summary>
        private void Complete(string questId)
        {
            QuestDef def;
            var state = Find("CommandCompleteQuest", questId, out def);
            if (state == null)
            {
                return;
            }
            // Only a PvP contract whose count has reached Amount can be completed this way.
            if (state.Completed < def.Amount || def.QuestClass != QuestClass.PvpQuest)
            {
                Refuse("CommandCompleteQuest", "quest " + questId + " is not a finished contract");
                return;
            }
            Context.RevenueModule.Give(def.RevenueId);
            Replace(state, Now);
            OnQuestCompleted(def);
            // This is registered after Replace, so the finished contract is already gone and
            // cannot count itself. The replacement starts its cooldown at Now, so it does not take
            // this event either.
            Register(QuestType.QuestFinishPvpQuests, 1);
            OnListChanged();
        }

        private void GetRevenue(string questId)
        {
            QuestDef def;
            var state = Find("CommandGetQuestRevenue", questId, out def);
            if (state == null)
            {
                return;
            }
            // RevenueUsed is set before paying, so the reward of an achievement or style group
            // quest can be taken only once; contracts are paid only through Complete.
            if (state.Completed < def.Amount || state.RevenueUsed || def.QuestClass == QuestClass.PvpQuest)
            {
                Refuse("CommandGetQuestRevenue", "quest " + questId + " has no reward to take");
                return;
            }
            state.RevenueUsed = true;
            // Achievement points grow by the quest's AchievementLevel each time a reward is taken.
            State.AchievementPoints += def.AchievementLevel;
            Context.RevenueModule.Give(def.RevenueId);
        }

        private void Delete(string questId)
        {
            QuestDef def;
            var state = Find("CommandDeleteQuest", questId, out def);
            if (state == null)
            {
                return;
            }
            if (def.QuestClass != QuestClass.PvpQuest)
            {
                Refuse("CommandDeleteQuest", "quest " + questId + " is not a contract");
                return;
            }
            // The replacement contract's cooldown starts at the moment of deletion.
            Replace(state, Now);
            OnListChanged();
        }

        /// <summary>Every contract not yet done is swapped for another one; cooldowns stay.</summary>
        private void Reroll()
        {
            foreach (var state in State.QuestState.ToList())
            {
                QuestDef def;
                if (Defs.QuestsById.TryGetValue(state.Id, out def) && def.QuestClass == QuestClass.PvpQuest && state.Completed < def.Amount)
                {
                    // The old timestamp is passed on, so a reroll does not restart a contract's
                    // cooldown. Finished contracts are left for Complete.
                    Replace(state, state.Timestamp);
                }
            }
            OnListChanged();
        }

        /// <summary>Removes a contract and adds the next free one from the pool, its cooldown starting at timestamp.</summary>
        private void Replace(QuestState state, long timestamp)
        {
            // The old state is removed before the pool is searched, and NextPvpQuest also skips
            // its id, so a contract is never replaced by itself. If no free contract is left, the
            // list becomes one shorter.
            State.QuestState.Remove(state);
            var next = NextPvpQuest(state.Id);
            if (next != null)
            {
                State.QuestState.Add(new QuestState { Id = next.Id, Timestamp = timestamp });
                OnNewQuest(next.Id);
            }
        }

        /// <summary>The contract after the given one in the pool that the player does not hold.</summary>
        private QuestDef NextPvpQuest(string afterId)
        {
            var pool = Defs.Quests.Where(x => x.QuestClass == QuestClass.PvpQuest).ToList();
            // The search starts just after the given contract in pool order. If that id is not in
            // the pool, FindIndex gives -1 and the search starts at 0.
            var start = pool.FindIndex(x => x.Id == afterId) + 1;
            for (var i = 0; i < pool.Count; i++)
            {
                // The index wraps around the pool. With pool A, B, C, D and A and C still held,
                // replacing B tries C (held) and then returns D.
                var def = pool[(start + i) % pool.Count];
                if (def.Id != afterId && State.QuestState.All(x => x.Id != def.Id))
                {
                    return def;
                }
            }
            return null;
        }
    }
}
