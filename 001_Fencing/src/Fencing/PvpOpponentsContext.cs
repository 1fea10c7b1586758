using UiData;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// Binding context for the opponent list, its loading flags and the invite reward.
    /// </summary>
    public class PvpOpponentsContext: Context, IModelReference
    {
        public PvpOpponentsContext(object model)
        {
            Model = model; 
        }

        public object Model { get; private set; } // Expose the entity this context was created from

        /// <summary>
        /// For changing the value use: context.Collection.SelectedIndex = i;
        /// </summary>
        public Collection<PvpOpponentContext> Opponents { get { return _privateOpponents; } } // Created by inject context

        /// <summary>
        /// For changing the value use: context.Property = value;
        /// </summary>
        public UiData.Property<bool> LoadingProperty { get { return _privateLoadingProperty; } }
        /// <summary>
        /// Set when a battle starts and cleared when the player returns from it.
        /// </summary>
        public bool Loading { get { return LoadingProperty.GetValue(); } set { LoadingProperty.SetValue(value); } } // Created by inject context

        public UiData.Property<RevenueContext> InviteRevenueProperty { get { return _privateInviteRevenueProperty; } }
        public RevenueContext InviteRevenue { get { return InviteRevenueProperty.GetValue(); } set { InviteRevenueProperty.SetValue(value); } } // Created by inject context

        public UiData.Property<bool> FriendsLoadingProperty { get { return _privateFriendsLoadingProperty; } }
        /// <summary>
        /// True while the list is empty, so the view shows a loading state instead of cards.
        /// </summary>
        public bool FriendsLoading { get { return FriendsLoadingProperty.GetValue(); } set { FriendsLoadingProperty.SetValue(value); } } // Created by inject context

        private readonly Collection<PvpOpponentContext> _privateOpponents = new Collection<PvpOpponentContext>();
        private readonly UiData.Property<bool> _privateLoadingProperty = new UiData.Property<bool>();
        private readonly UiData.Property<RevenueContext> _privateInviteRevenueProperty = new UiData.Property<RevenueContext>();
        private readonly UiData.Property<bool> _privateFriendsLoadingProperty = new UiData.Property<bool>();
    }
}
