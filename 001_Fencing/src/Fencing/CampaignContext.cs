/*
 * Bindable view-model for the campaign list: the count of completed levels and one context per
 * level, with the owning object kept as Model.
 */
using UiData;

namespace Fencing
{
    public class CampaignContext : Context, IModelReference
    {
        [BindProperty] private readonly Property<int> _privateCompletedLevelsProperty = new Property<int>();
        [BindProperty] private readonly Collection<CampaignLevelContext> _privateLevels = new Collection<CampaignLevelContext>();

        /// <summary>
        /// Model is fixed here; CampaignScreen passes itself.
        /// </summary>
        public CampaignContext(object model)
        {
            Model = model;
        }

        public object Model { get; private set; }

        public Property<int> CompletedLevelsProperty => _privateCompletedLevelsProperty;

        public int CompletedLevels
        {
            get => CompletedLevelsProperty.GetValue();
            set => CompletedLevelsProperty.SetValue(value);
        }

        /// <summary>
        /// A readonly collection that is filled in place.
        /// </summary>
        public Collection<CampaignLevelContext> Levels => _privateLevels;
    }
}
