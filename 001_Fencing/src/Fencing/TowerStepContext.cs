/*
 * Holds one reward tier of the tower tournament for the leaderboard view: its icon, rating range,
 * reward, locker id and flags. Each step keeps the LeaderboardContext that owns it and its own
 * Index in that context's RewardSteps list, and both bindable methods go through that list.
 * SetSelected keeps the selection flags in step with the list's selection, and ShowItemInfo opens
 * the customization popup focused on the reward item.
 */
using System.Linq;
using S;
using UiData;
using UnityDI;

namespace Fencing
{
    public class TowerStepContext : Context
    {
        private LeaderboardContext _leaderboardViewModel;

        public TowerStepContext(LeaderboardContext leaderboardViewModel)
        {
            _leaderboardViewModel = leaderboardViewModel;
        }

        /// <summary>
        /// Position of this step in RewardSteps, set by its creator; SetSelected and ShowItemInfo
        /// look up the list by it, so it must match the step's real position.
        /// </summary>
        public int Index;

        private readonly Property<string> _privateIconProperty = new Property<string>();
        public Property<string> IconProperty { get { return _privateIconProperty; } }
        public string Icon { get { return IconProperty.GetValue(); } set { IconProperty.SetValue(value); } }

        private readonly Property<int> _privateMinRatingProperty = new Property<int>();
        public Property<int> MinRatingProperty { get { return _privateMinRatingProperty; } }
        public int MinRating { get { return MinRatingProperty.GetValue(); } set { MinRatingProperty.SetValue(value); } }

        private readonly Property<int> _privateMaxRatingProperty = new Property<int>();
        public Property<int> MaxRatingProperty { get { return _privateMaxRatingProperty; } }
        public int MaxRating { get { return MaxRatingProperty.GetValue(); } set { MaxRatingProperty.SetValue(value); } }

        private readonly Property<string> _privateNameProperty = new Property<string>();

        public Property<string> NameProperty
        {
            get { return _privateNameProperty; }
        }

        public string Name
        {
            get { return NameProperty.GetValue(); }
            set { NameProperty.SetValue(value); }
        }

        private readonly Property<bool> _privateIsSelectedProperty = new Property<bool>();
        public Property<bool> IsSelectedProperty { get { return _privateIsSelectedProperty; } }
        public bool IsSelected { get { return IsSelectedProperty.GetValue(); } set { IsSelectedProperty.SetValue(value); } }

        public readonly VariableContext<RevenueContext> RevenueEzVariableContext = new VariableContext<RevenueContext>();
        public RevenueContext Revenue { get { return RevenueEzVariableContext.Value; } set { RevenueEzVariableContext.Value = value; } }

        private readonly Property<string> _privateLockerIdProperty = new Property<string>();
        public Property<string> LockerIdProperty { get { return _privateLockerIdProperty; } }
        public string LockerId { get { return LockerIdProperty.GetValue(); } set { LockerIdProperty.SetValue(value); } }

        private readonly Property<bool> _privatePassedProperty = new Property<bool>();
        public Property<bool> PassedProperty { get { return _privatePassedProperty; } }
        public bool Passed { get { return PassedProperty.GetValue(); } set { PassedProperty.SetValue(value); } }

        /// <summary>
        /// Selects Index in the list, clears IsSelected on every item, then sets it on this one, so
        /// among the list items only this step stays flagged.
        /// </summary>
        [BindableMethod]
        public void SetSelected()
        {
            _leaderboardViewModel.RewardSteps.SelectItem(Index);

            for (int i = 0; i < _leaderboardViewModel.RewardSteps.Count; i++)
            {
                _leaderboardViewModel.RewardSteps.GetItem(i).IsSelected = false;
            }

            IsSelected = true;
        }

        /// <summary>
        /// Resolves its services from the container at call time, then opens the customization
        /// popup before looking up the item. The revenue with this step's locker id supplies a
        /// Description, matched first against weapon names and then against customization names for
        /// the player's gender. If neither matches, the popup stays open with no focus.
        /// </summary>
        [BindableMethod]
        public void ShowItemInfo()
        {
            var defsComponent = ContainerHolder.Container.Resolve<DefinitionsComponent>();
            var gui = ContainerHolder.Container.Resolve<PestelLib.UI.Gui>();
            var sharedLogicCore = ContainerHolder.Container.Resolve<PestelLib.SharedLogic.SharedLogicCore>();

            // Reads the locker id from the list entry at Index rather than from this object's own
            // LockerId.
            string revenueCustomizationId = _leaderboardViewModel.RewardSteps.GetItem(Index).LockerId;

            PlayerChar gender = sharedLogicCore.Context.Queries.Gender;

            var screen = gui.Show<CustomizationScreen>(PestelLib.UI.GuiScreenType.Popup, false);

            var itemDesc = defsComponent.Defs.Revenues.FirstOrDefault(x => x.LockerId == revenueCustomizationId).Description;

            var weapon = defsComponent.Defs.WeaponDefs.FirstOrDefault(x => x.Name == itemDesc);

            string key;

            if (weapon != null)
            {
                key = weapon.Id;

                screen.FocusOnWeapon(key);
            }
            else
            {
                var revenueCustomization = defsComponent.Defs.CustomizationDefs.FirstOrDefault(x => x.Gender == gender && x.Name == itemDesc);

                if (revenueCustomization == null)
                {
                    return;
                }

                key = revenueCustomization.Id;

                screen.FocusOnPart(key);
            }
        }
    }
}
