using UiData;

namespace Fencing
{
    /// <summary>
    /// View model of the achievements tab: the achievement quests; its model is the AchievementsScreen.
    /// </summary>
    public class AchievementsContext : Context, IModelReference
    {
        private readonly Collection<QuestContext> _privateQuests = new Collection<QuestContext>();

        public AchievementsContext(object model)
        {
            Model = model;
        }

        public object Model { get; private set; }

        public Collection<QuestContext> Quests
        {
            get { return _privateQuests; }
        }
    }
}
