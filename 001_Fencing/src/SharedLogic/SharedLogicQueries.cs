/*
 * Gives screens read access to the profile. Every read goes through the core's current State
 * rather than a stored copy. Most members pass State values straight through, so the lists
 * returned are the profile's own lists, not copies. PvpQuestStates is the one that computes: it
 * filters quest states against the quest definitions.
 */
using System.Collections.Generic;
using System.Linq;
using S;

namespace PestelLib.SharedLogic
{
    /// <summary>Read-only views of the profile that screens ask for.</summary>
    public class SharedLogicQueries
    {
        private readonly SharedLogicCore _core;

        public SharedLogicQueries(SharedLogicCore core)
        {
            _core = core;
        }

        private SportsmanState State
        {
            // Read through the core on every access, so nothing here can hold an older state.
            get { return _core.State; }
        }

        public int UserId
        {
            get { return State.UserId; }
        }

        public PlayerChar Gender
        {
            get { return State.Character; }
        }

        public string PlayerName
        {
            get { return State.Name; }
        }

        public string Country
        {
            get { return State.Country; }
        }

        public string Banner
        {
            get { return State.Banner; }
        }

        public List<BattleActionState> OpenedActions
        {
            get { return State.OpenedActions; }
        }

        public List<QuestState> QuestStates
        {
            get { return State.QuestState; }
        }

        /// <summary>The quests of the PvP screen: those whose definition is a PvP quest.</summary>
        public List<QuestState> PvpQuestStates
        {
            get
            {
                // Builds a new list on each call. A quest state whose id has no definition is left
                // out rather than throwing. For example, states with ids 5, 7 and 9, where only 7
                // is defined and is a PvpQuest, give a list holding just 7.
                return State.QuestState.Where(x => _core.Defs.QuestsById.ContainsKey(x.Id)
                    && _core.Defs.QuestsById[x.Id].QuestClass == QuestClass.PvpQuest).ToList();
            }
        }

        /// <summary>The profile itself, for code that builds other fencers from it.</summary>
        public SportsmanState DebugSportsmanState
        {
            // The same State object, so changes made through it change the profile itself.
            get { return State; }
        }

        public bool IsStatisticFlagSet(int flag)
        {
            return State.StatisticFlags.Contains(flag);
        }

        public bool IsEventTypePlayed(CampaignEventType eventType)
        {
            return State.EventTypes.Contains(eventType);
        }

        public bool IsUnlockTierSequenceActive()
        {
            return State.IsUnlockTierSequenceActive;
        }
    }
}
