using UiData;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// Binding context for one opponent card: name, id, reward, style icons and whether it is the
    /// social-network friend.
    /// </summary>
    public class PvpOpponentContext: Context, IModelReference
    {
        /// <summary>
        /// For changing the value use: context.Property = value;
        /// </summary>
        public UiData.Property<string> NameProperty { get { return _privateNameProperty; } }
        public string Name { get { return NameProperty.GetValue(); } set { NameProperty.SetValue(value); } } // Created by inject context

        public UiData.Property<bool> FacebookOpponentProperty { get { return _privateFacebookOpponentProperty; } }
        public bool FacebookOpponent { get { return FacebookOpponentProperty.GetValue(); } set { FacebookOpponentProperty.SetValue(value); } } // Created by inject context

        public UiData.Property<string> IdProperty { get { return _privateIdProperty; } }
        /// <summary>
        /// Only set for the friend opponent, where it holds the friend's social-network uid.
        /// </summary>
        public string Id { get { return IdProperty.GetValue(); } set { IdProperty.SetValue(value); } } // Created by inject context

        public UiData.Property<RevenueContext> RevenueProperty { get { return _privateRevenueProperty; } }
        /// <summary>
        /// Replaced whenever FacebookOpponent changes, since friends and random players give
        /// different rewards.
        /// </summary>
        public RevenueContext Revenue { get { return RevenueProperty.GetValue(); } set { RevenueProperty.SetValue(value); } } // Created by inject context



        /// <summary>
        /// For changing the value use: context.Collection.SelectedIndex = i;
        /// </summary>
        public Collection<PvpOpponentActionContext> Actions { get { return _privateActions; } } // Created by inject context

        private readonly UiData.Property<string> _privateNameProperty = new UiData.Property<string>();
        private readonly UiData.Property<bool> _privateFacebookOpponentProperty = new UiData.Property<bool>();
        private readonly UiData.Property<string> _privateIdProperty = new UiData.Property<string>();
        private readonly UiData.Property<RevenueContext> _privateRevenueProperty = new UiData.Property<RevenueContext>();
        private readonly Collection<PvpOpponentActionContext> _privateActions = new Collection<PvpOpponentActionContext>();

        /// <summary>
        /// Model is the PvpOpponentModel that owns this context.
        /// </summary>
        public PvpOpponentContext(object model)
        {
            Model = model; 
        }

        public object Model { get; private set; } // Expose the entity this context was created from
    }
}
