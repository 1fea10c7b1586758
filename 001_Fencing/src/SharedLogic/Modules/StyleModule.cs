/*
 * Manages the chosen action set and experience for each style group. A group's style is chosen by
 * its experience: the highest style in the group whose MinExp is reached, as worked out by
 * CurrentStyleInGroup. AddGroupExp compares that style before and after adding experience. On a
 * change it registers an UpgradeStyle quest event, and it moves the current set along if the
 * player was using the old style. SetStyle checks the locker and ownership of a style through
 * LockerModule and PropertyModule. SetActionActive opens an owned action and makes it the only
 * active one among opened actions in its slot.
 */
using System;
using System.Linq;
using PestelLib.SharedLogic.Defs;
using S;

namespace PestelLib.SharedLogic.Modules
{
    /// <summary>
    /// Fighting styles. Each group gathers experience; the group's style is the one whose
    /// experience range holds the group's experience, so a group levels up to its next style.
    /// The actions' active flags: one active action per slot.
    /// </summary>
    public class StyleModule : SharedLogicModule
    {
        public StyleModule(SharedLogicCore core) : base(core)
        {
            Handle<CommandSetStyle>(SetStyle);
            Handle<CommandSetActionActive>(SetActionActive);
        }

        public event Action OnStyleChanged = () => { };
        public event Action<string> OnStyleLevelUp = x => { };

        public string CurrentStyle
        {
            get { return State.CurrentActionsSetId; }
        }

        public string CurrentStyleGroup
        {
            get
            {
                // An unknown or unset current style gives a null group, which callers such as
                // RegisterBattle and Count skip.
                var style = Defs.Styles.FirstOrDefault(x => x.Id == State.CurrentActionsSetId);
                return style != null ? style.GroupId : null;
            }
        }

        public int GetStyleGroupExp(string groupId)
        {
            var group = State.StyleGroupState.FirstOrDefault(x => x.StyleGroupId == groupId);
            // A group that has no state yet counts as 0 experience.
            return group != null ? group.Exp : 0;
        }

        public StyleDef CurrentStyleInGroup(string groupId)
        {
            var exp = GetStyleGroupExp(groupId);
            var styles = Defs.Styles.Where(x => x.GroupId == groupId).OrderBy(x => x.MinExp).ToList();
            // With MinExp 0, 100 and 300, a group at 150 experience gets the 100 style. Below
            // every MinExp, the lowest style is used; a group with no styles gives null.
            return styles.LastOrDefault(x => x.MinExp <= exp) ?? styles.FirstOrDefault();
        }

        /// <summary>Adds experience to a group; reaching the next style's range levels the group up.</summary>
        public void AddGroupExp(string groupId, int exp)
        {
            // Zero experience and an empty group id change nothing; negative amounts are still
            // applied.
            if (string.IsNullOrEmpty(groupId) || exp == 0)
            {
                return;
            }
            var before = CurrentStyleInGroup(groupId);
            var group = State.StyleGroupState.FirstOrDefault(x => x.StyleGroupId == groupId);
            if (group == null)
            {
                group = new StyleGroupState { StyleGroupId = groupId };
                State.StyleGroupState.Add(group);
            }
            group.Exp += exp;
            var after = CurrentStyleInGroup(groupId);
            // Only a change of the picked style's id counts; a group with no styles never fires
            // the events.
            if (after == null || before == null || after.Id == before.Id)
            {
                return;
            }
            Context.QuestModule.Register(QuestType.UpgradeStyle, 1);
            OnStyleLevelUp(after.Id);
            // The current set follows the group only when the player was using the group's
            // previous style; a style from another group is kept.
            if (State.CurrentActionsSetId == before.Id)
            {
                State.CurrentActionsSetId = after.Id;
                OnStyleChanged();
            }
        }

        private void SetStyle(CommandSetStyle command)
        {
            var style = Defs.Styles.FirstOrDefault(x => x.Id == command.StyleId);
            if (style == null)
            {
                Refuse("CommandSetStyle", "unknown style " + command.StyleId);
                return;
            }
            // A style needs its locker open and its property owned, and a property without a price
            // definition counts as owned.
            if (Context.LockerModule.IsLocked(style.LockerId) || !Context.PropertyModule.IsPropertyOwned(style.PropertyId))
            {
                Refuse("CommandSetStyle", "style " + command.StyleId + " is not open");
                return;
            }
            // Choosing the current style again keeps the state as it is and raises no
            // OnStyleChanged.
            if (State.CurrentActionsSetId == style.Id)
            {
                return;
            }
            State.CurrentActionsSetId = style.Id;
            OnStyleChanged();
        }

        /// <summary>The chosen action becomes the active one of its slot (opened if it was not yet).</summary>
        private void SetActionActive(CommandSetActionActive command)
        {
            var def = Defs.ActionDefs.FirstOrDefault(x => x.Type == command.ActionType);
            if (def == null || !Context.PropertyModule.IsPropertyOwned(def.PropertyId))
            {
                Refuse("CommandSetActionActive", "action " + command.ActionType + " is not owned");
                return;
            }
            // The action is added to the opened list the first time it is activated.
            if (State.OpenedActions.All(x => x.Type != def.Type))
            {
                State.OpenedActions.Add(new BattleActionState { Type = def.Type });
            }
            // Every opened action whose definition shares the chosen action's slot is set, so only
            // the chosen one stays active there. Opened actions in other slots keep their flags.
            foreach (var action in State.OpenedActions.Where(x => Defs.ActionDefs.Any(d => d.Type == x.Type && d.Slot == def.Slot)))
            {
                action.IsActivated = action.Type == def.Type;
            }
        }
    }
}
