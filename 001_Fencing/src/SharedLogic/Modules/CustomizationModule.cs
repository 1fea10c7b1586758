/*
 * Keeps the player's outfit as one state entry per part and changes it through two commands: one
 * wears a definition's item with an optional colour, the other recolours an item already worn. A
 * wear command is refused unless the item exists for that part, its locker is open and its
 * property is owned; a colour it names must be owned too. On success it also sets the character's
 * gender from the definition. After each wear, head, body and legs are checked together, and when
 * all three share a nonzero group that has not paid yet, the group is recorded, its reward given,
 * a quest step registered and an event raised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PestelLib.SharedLogic.Defs;
using S;

namespace PestelLib.SharedLogic.Modules
{
    /// <summary>
    /// The outfit: one item and colour per part. Wearing head, body and legs of one group for the
    /// first time completes that collection and pays its reward once.
    /// </summary>
    public class CustomizationModule : SharedLogicModule
    {
        /// <summary>
        /// The three parts that together form a collection; order matters because the reward is
        /// read from the first entry, the head.
        /// </summary>
        private static readonly CustomizationPart[] SetParts =
        {
            CustomizationPart.CustomizationPartHead, CustomizationPart.CustomizationPartBody, CustomizationPart.CustomizationPartLegs
        };

        public CustomizationModule(SharedLogicCore core) : base(core)
        {
            Handle<CommandChangeCustomization>(ChangeCustomization);
            Handle<CommandSetColor>(SetColor);
        }

        /// <summary>Part, item id and the colour's id.</summary>
        public event Action<CustomizationPart, string, string> OnCustomizationChanged = (p, id, c) => { };
        /// <summary>The collection's reward id.</summary>
        public event Action<string> OnCollectionCompleted = x => { };

        /// <summary>
        /// Builds a new object for each part state, so callers can change the returned list without
        /// touching the profile.
        /// </summary>
        public List<CustomizationPartState> StateClone
        {
            get { return State.Customization.Select(x => new CustomizationPartState { Part = x.Part, Id = x.Id, Color = x.Color }).ToList(); }
        }

        /// <summary>
        /// Returns null when nothing is worn on that part; SetPart reuses the first entry for a
        /// part instead of adding another.
        /// </summary>
        public string CustomizationByPart(CustomizationPart part)
        {
            var state = State.Customization.FirstOrDefault(x => x.Part == part);
            return state != null ? state.Id : null;
        }

        public string CustomizationColorByPart(CustomizationPart part)
        {
            var state = State.Customization.FirstOrDefault(x => x.Part == part);
            return state != null ? state.Color : null;
        }

        public bool HasAlreadyReceivedRevenue(int groupId)
        {
            return State.UsedCustomizationGroup.Contains(groupId);
        }

        public bool IsRevenueAvailable(CustomizationDef def)
        {
            // Group 0 means the item belongs to no collection, so it never offers a reward.
            return def.GroupId != 0 && !HasAlreadyReceivedRevenue(def.GroupId);
        }

        private void ChangeCustomization(CommandChangeCustomization command)
        {
            // The id is matched together with the part, so the same id under another part is
            // refused.
            var def = Defs.CustomizationDefs.FirstOrDefault(x => x.Id == command.Id && x.Part == command.Part);
            if (def == null)
            {
                Refuse("CommandChangeCustomization", "no " + command.Part + " item " + command.Id);
                return;
            }
            if (Context.LockerModule.IsLocked(def.LockerId) || !Context.PropertyModule.IsPropertyOwned(def.PropertyId))
            {
                Refuse("CommandChangeCustomization", "item " + command.Id + " is not open");
                return;
            }
            // The colour is looked up only among this item's colours; an unknown colour id is not
            // refused but leaves the part uncoloured.
            var color = Defs.CustomizationColors.FirstOrDefault(x => x.Id == command.Color && x.ItemId == def.Id);
            if (color != null && !Context.PropertyModule.IsPropertyOwned(color.PropertyId))
            {
                Refuse("CommandChangeCustomization", "colour " + command.Color + " is not owned");
                return;
            }
            State.Character = def.Gender;
            // An empty string is stored when no colour matched, and the event then reports that
            // empty colour.
            var state = SetPart(def.Part, def.Id, color != null ? color.Id : "");
            OnCustomizationChanged(def.Part, def.Id, state.Color);
            // Must run after the part is stored, since the check reads the outfit through
            // CustomizationByPart.
            TryCompleteCollection(def.GroupId);
        }

        /// <summary>Puts a bought colour on the worn item it belongs to.</summary>
        private void SetColor(CommandSetColor command)
        {
            // The colour is found by its property id, not its own id; the first definition with
            // that property is used.
            var color = Defs.CustomizationColors.FirstOrDefault(x => x.PropertyId == command.ColorPropertyId);
            if (color == null || !Context.PropertyModule.IsPropertyOwned(color.PropertyId))
            {
                Refuse("CommandSetColor", "colour " + command.ColorPropertyId + " is not owned");
                return;
            }
            // Matches the worn entry by item id on any part.
            var state = State.Customization.FirstOrDefault(x => x.Id == color.ItemId);
            if (state == null)
            {
                Refuse("CommandSetColor", "item " + color.ItemId + " is not worn");
                return;
            }
            state.Color = color.Id;
            OnCustomizationChanged(state.Part, state.Id, color.Id);
        }

        /// <summary>
        /// Reuses the entry for the part or appends a new one, then overwrites both item and
        /// colour.
        /// </summary>
        private CustomizationPartState SetPart(CustomizationPart part, string id, string color)
        {
            var state = State.Customization.FirstOrDefault(x => x.Part == part);
            if (state == null)
            {
                state = new CustomizationPartState { Part = part };
                State.Customization.Add(state);
            }
            state.Id = id;
            state.Color = color;
            return state;
        }

        private void TryCompleteCollection(int groupId)
        {
            // Example: wearing a group 5 item after group 5 has already paid stops here, as does
            // any item of group 0.
            if (groupId == 0 || HasAlreadyReceivedRevenue(groupId))
            {
                return;
            }
            // For each of head, body and legs, finds the definition of the item worn there by part
            // and id; an empty part yields null.
            var worn = SetParts.Select(p => Defs.CustomizationDefs.FirstOrDefault(x => x.Part == p && x.Id == CustomizationByPart(p))).ToList();
            if (worn.Any(x => x == null || x.GroupId != groupId))
            {
                return;
            }
            // Recording the group before paying means any later complete outfit of this group
            // returns at the check above.
            State.UsedCustomizationGroup.Add(groupId);
            var revenueId = worn[0].RevenueId;
            Context.RevenueModule.Give(revenueId);
            Context.QuestModule.Register(QuestType.CollectSet, 1);
            OnCollectionCompleted(revenueId);
        }
    }
}
