/*
 * Holds the fixture bracket for the UI: the ordered element list, the view model of the current
 * stage's event, and that stage's index. One instance is created by FixtureListDataContainer and
 * shared with FixtureListScreen, which fills CurrentStage and CurrentStageIndex on each enable.
 */
using UiData;

namespace Fencing
{
    public class FixtureListContext : Context, IModelReference
    {
        /// <summary>
        /// Slot order carries meaning: 0 to 7 are the opening pairs, 8 to 11 the second round and
        /// 12 to 13 the last.
        /// </summary>
        private readonly Collection<FixtureListElementContext> _privateElements = new Collection<FixtureListElementContext>(false);
        public readonly VariableContext<CampaignMMXEventContext> CurrentStageEzVariableContext = new VariableContext<CampaignMMXEventContext>(null);
        private readonly Property<int> _privateCurrentStageIndexProperty = new Property<int>();
        
        public Collection<FixtureListElementContext> Elements
        {
            get { return _privateElements; }
        }

        public CampaignMMXEventContext CurrentStage
        {
            get => CurrentStageEzVariableContext.Value;
            set => CurrentStageEzVariableContext.Value = value;
        } 
        
        public Property<int> CurrentStageIndexProperty
        {
            get { return _privateCurrentStageIndexProperty; }
        }
        
        public int CurrentStageIndex
        {
            get { return CurrentStageIndexProperty.GetValue(); }
            set { CurrentStageIndexProperty.SetValue(value); }
        }

        public object Model { get; set; }
    }

}
