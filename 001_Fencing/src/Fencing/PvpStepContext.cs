/*
 * Holds the view model for one reward step of a PvP tournament, which PvpScreen.RebuildTournament
 * fills with a rating range, icon, name, reward and locker id. Each value sits in a bindable
 * Property or VariableContext and is read and written through a plain property. It keeps the
 * parent PvpContext so that selecting one step can clear the flag on its siblings. ShowItemInfo
 * opens the customization screen focused on the step's reward item.
 */
using PestelLib.UI;
using UiData;
using PestelLib.SharedLogicClient;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using System;
using System.Linq;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public class PvpStepContext: Context
    {
        /// <summary>
        /// Parent view model, needed to reach the Steps list that holds this step and its siblings.
        /// </summary>
        PvpContext _pvpViewModel;

        public PvpStepContext(PvpContext pvpViewModel){
            _pvpViewModel = pvpViewModel;
        }

        /// <summary>
        /// Step number from the tournament step definition; SetSelected passes it to
        /// Steps.SelectItem.
        /// </summary>
        public int Index;

        private readonly UiData.Property<string> _privateIconProperty = new UiData.Property<string>(false);
        public UiData.Property<string> IconProperty { get { return _privateIconProperty; } }
        public string Icon { get { return IconProperty.GetValue(); } set { IconProperty.SetValue(value); } }

        private readonly UiData.Property<int> _privateMinRatingProperty = new UiData.Property<int>(false);
        public UiData.Property<int> MinRatingProperty { get { return _privateMinRatingProperty; } }
        public int MinRating { get { return MinRatingProperty.GetValue(); } set { MinRatingProperty.SetValue(value); } }

        private readonly UiData.Property<int> _privateMaxRatingProperty = new UiData.Property<int>(false);
        public UiData.Property<int> MaxRatingProperty { get { return _privateMaxRatingProperty; } }
        /// <summary>
        /// Exclusive upper bound: PvpScreen stores the definition's MaxRating plus one here.
        /// </summary>
        public int MaxRating { get { return MaxRatingProperty.GetValue(); } set { MaxRatingProperty.SetValue(value); } }

        private readonly UiData.Property<string> _privateNameProperty = new UiData.Property<string>(false);
        public UiData.Property<string> NameProperty { get { return _privateNameProperty; } }
        public string Name { get { return NameProperty.GetValue(); } set { NameProperty.SetValue(value); } }

        private readonly UiData.Property<bool> _privateIsSelectedProperty = new UiData.Property<bool>(false);
        public UiData.Property<bool> IsSelectedProperty { get { return _privateIsSelectedProperty; } }
        public bool IsSelected { get { return IsSelectedProperty.GetValue(); } set { IsSelectedProperty.SetValue(value); } }

        public readonly VariableContext<RevenueContext> RevenueEzVariableContext = new VariableContext<RevenueContext>(null);
        public RevenueContext Revenue { get { return RevenueEzVariableContext.Value; } set { RevenueEzVariableContext.Value = value; } }

        private readonly UiData.Property<string> _privateLockerIdProperty = new UiData.Property<string>(false);
        public UiData.Property<string> LockerIdProperty { get { return _privateLockerIdProperty; } }
        public string LockerId { get { return LockerIdProperty.GetValue(); } set { LockerIdProperty.SetValue(value); } }

        private readonly UiData.Property<bool> _privatePassedProperty = new UiData.Property<bool>(false);
        public UiData.Property<bool> PassedProperty { get { return _privatePassedProperty; } }
        /// <summary>
        /// Set by PvpScreen.UpdateStepRatings once the displayed rating reaches MaxRating.
        /// </summary>
        public bool Passed { get { return PassedProperty.GetValue(); } set { PassedProperty.SetValue(value); } }

        [BindableMethod]
        public void SetSelected()
        {
            // The list selection is set first, then every step's IsSelected is cleared and only
            // this one is set, so at most one step shows as selected.
            _pvpViewModel.Steps.SelectItem(Index);

            for (var i = 0; i < _pvpViewModel.Steps.Count; i++)
            {
                var stepModel = _pvpViewModel.Steps.GetItem(i);
                stepModel.IsSelected = false;
            }

            IsSelected = true;
        }

        [BindableMethod]
        public void ShowItemInfo()
        {
            // These services are resolved from the container because this context has no injected
            // fields.
            var definitions = ContainerHolder.Container.Resolve<DefinitionsComponent>();
            var gui = ContainerHolder.Container.Resolve<Gui>();
            var sharedLogicCore = ContainerHolder.Container.Resolve<SharedLogicCore>();
            // The reward of this step.
            var lockerId = LockerId;
            var gender = sharedLogicCore.Context.Queries.Gender;
            // The screen opens before the lookups, so it stays open even when no matching item is
            // found.
            var screen = gui.Show<CustomizationScreen>();
            // The revenue's Description serves as the item name matched against weapon and
            // customization definitions.
            var itemDesc = definitions.Defs.Revenues.FirstOrDefault(x => x.LockerId == lockerId).Description;
            var weapon = definitions.Defs.WeaponDefs.FirstOrDefault(x => x.Name == itemDesc);
            if (weapon != null)
            {
                var weaponId = weapon.Id;
                screen.FocusOnWeapon(weaponId);
            }
            else
            {
                // Customization parts are matched by name and the player's gender; with no match
                // the method returns without focusing anything.
                var item = definitions.Defs.CustomizationDefs.FirstOrDefault(x => x.Gender == gender && x.Name == itemDesc);
                if (item == null)
                    return;
                var id = item.Id;
                screen.FocusOnPart(id);
            }
        }
    }
}
