using System.Linq;
using PestelLib.SharedLogic.Defs;
using S;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The profile of the Facebook friend about to be fought. The opponent takes the friend's
    /// gender, and as its AI settings the three actions the friend has equipped, with the behaviours
    /// of the PvP level's AI preset.
    /// </summary>
    public class FacebookFriendProfileHolder : MonoBehaviour
    {
        [Dependency]
        private Definitions _definitions;

        public SportsmanState State { get; set; }

        public PlayerChar Gender
        {
            get { return State.Character; }
        }

        public AISettingsDef Settings
        {
            get
            {
                return new AISettingsDef
                {
                    Id = "facebook_friend",
                    AttackAction = EquippedAction(BattleActionSlot.SlotAttack),
                    SpecialAction = EquippedAction(BattleActionSlot.SlotFeint),
                    DefenceAction = EquippedAction(BattleActionSlot.SlotParry),
                    Behaviors = ContainerHolder.Container.Resolve<AISettingsPresetHolder>().GetPresetById(ContainerHolder.Container.Resolve<GameBBMediator>().CurrentLevel.Def.AiBehaviourPreset).Behaviors
                };
            }
        }

        private BattleActionType EquippedAction(BattleActionSlot slot)
        {
            var action = State.OpenedActions.FirstOrDefault(x => x.IsActivated && _definitions.ActionDefs.Any(d => d.Type == x.Type && d.Slot == slot));
            return action != null ? action.Type : BattleActionType.Null;
        }
    }
}
