using System.Linq;
using PestelLib.SharedLogic.Defs;
using S;

namespace PestelLib.SharedLogic.Modules
{
    /// <summary>
    /// Brings an older profile up to the current definitions: levels, achievements and style group
    /// quests added since it was saved get their states.
    /// </summary>
    public class StateVersionModule : SharedLogicModule
    {
        public const int CurrentVersion = 1;

        public StateVersionModule(SharedLogicCore core) : base(core)
        {
            Handle<CommandProcessStateVersion>(x => Upgrade());
        }

        private void Upgrade()
        {
            foreach (var level in Defs.LevelDefs.Where(x => State.Levels.All(s => s.Id != x.Id)))
            {
                var opener = State.Levels.FirstOrDefault(s => s.Id == level.UnlockedBy);
                var open = string.IsNullOrEmpty(level.UnlockedBy) || (opener != null && opener.EventState == EventState.Passed);
                State.Levels.Add(new CampaignLevelState { Id = level.Id, EventState = open ? EventState.Opened : EventState.Locked });
            }
            foreach (var quest in Defs.Quests.Where(x => x.QuestClass != QuestClass.PvpQuest && State.QuestState.All(s => s.Id != x.Id)))
            {
                State.QuestState.Add(new QuestState { Id = quest.Id });
            }
            State.Version = CurrentVersion;
        }
    }
}
