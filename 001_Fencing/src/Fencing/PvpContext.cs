using UiData;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// Binding context for the ranked-match screen: quests, steps, remaining time, rating and
    /// tournament name.
    /// </summary>
    public class PvpContext: Context, IModelReference
    {
        public PvpContext(object model)
        {
            Model = model; 
        }

        /// <summary>
        /// Set once in the constructor; bindings use it to reach the object that created this
        /// context.
        /// </summary>
        public object Model { get; private set; } // Expose the entity this context was created from
        
        /// <summary>
        /// For changing the value use: context.Collection.SelectedIndex = i;
        /// </summary>
        public Collection<QuestContext> Quests { get { return _privateQuests; } } // Created by inject context

        /// <summary>
        /// For changing the value use: context.Collection.SelectedIndex = i;
        /// </summary>
        public Collection<PvpStepContext> Steps { get { return _privateSteps; } } // Created by inject context

        /// <summary>
        /// Collections are created with the context and never replaced, so bindings keep a stable
        /// reference.
        /// </summary>
        private readonly Collection<QuestContext> _privateQuests = new Collection<QuestContext>();
        private readonly Collection<PvpStepContext> _privateSteps = new Collection<PvpStepContext>();

        /// <summary>
        /// For changing the value use: context.Property = value;
        /// </summary>
        public UiData.Property<string> RemainTimeProperty { get { return _privateRemainTimeProperty; } }
        /// <summary>
        /// Each plain property reads and writes through its Property object, so setting it notifies
        /// bound views.
        /// </summary>
        public string RemainTime { get { return RemainTimeProperty.GetValue(); } set { RemainTimeProperty.SetValue(value); } } // Created by inject context

        public UiData.Property<int> RatingProperty { get { return _privateRatingProperty; } }
        public int Rating { get { return RatingProperty.GetValue(); } set { RatingProperty.SetValue(value); } } // Created by inject context

        public UiData.Property<string> TournamentNameProperty { get { return _privateTournamentNameProperty; } }
        public string TournamentName { get { return TournamentNameProperty.GetValue(); } set { TournamentNameProperty.SetValue(value); } } // Created by inject context

        public UiData.Property<bool> IsDebugUIProperty { get { return _privateIsDebugUIProperty; } }
        /// <summary>
        /// When true, the view can show its debug controls; nothing here sets it.
        /// </summary>
        public bool IsDebugUI { get { return IsDebugUIProperty.GetValue(); } set { IsDebugUIProperty.SetValue(value); } } // Created by inject context

        private readonly UiData.Property<string> _privateRemainTimeProperty = new UiData.Property<string>();
        private readonly UiData.Property<int> _privateRatingProperty = new UiData.Property<int>();
        private readonly UiData.Property<string> _privateTournamentNameProperty = new UiData.Property<string>();
        private readonly UiData.Property<bool> _privateIsDebugUIProperty = new UiData.Property<bool>();
    }
}
