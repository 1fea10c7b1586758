using PestelLib.SharedLogic;
using PestelLib.SharedLogicClient;
using S;
using UnityDI;

namespace Fencing
{
    /// <summary>
    /// The main player's fencer: the actions it has opened come from the saved profile, and choosing
    /// another action for a slot is saved through the shared logic. It is the bot's kind of fencer with
    /// the brain off (AIMode.Off, the default), so the player's input drives it.
    /// </summary>
    public class Player : AISportsman
    {
        [Dependency]
        private SharedLogicCore _sharedLogic;

        [Dependency]
        private CommandProcessor _commandProcessor;

        public override void Init()
        {
            SetGender(_sharedLogic.Context.Queries.Gender);
            base.Init();
            ViewModel.Name = _sharedLogic.Context.PlayerIdentity.PlayerName;
        }

        // A changed gender is kept in the profile.
        public override void SetGender(PlayerChar gender)
        {
            base.SetGender(gender);
            if (gender != _sharedLogic.Context.Queries.Gender)
            {
                _commandProcessor.ExecuteCommand(new CommandSetGender { Gender = gender });
            }
        }

        // The player's repertoire is the profile's opened actions (UpdateOpenedActions reads them), not a bot preset's:
        // the bot's rebuild would clear the profile's own list.
        protected override void SetupRepertuar()
        {
        }

        // The player fences with the actions of the chosen style, not with the bot's repertoire.
        public override void PrepareForBattle()
        {
            base.PrepareForBattle();
            OverrideBattleActions(BattleStyleGroupDef);
        }

        public override BattleAction GetSlotAction(BattleActionSlot slot)
        {
            // The first activated action of the slot; the style sets one per slot for the battle.
            for (var i = 0; i < BattleActions.Count; i++)
            {
                if (BattleActions[i].IsActivated && BattleActions[i].Def.Slot == slot)
                {
                    return BattleActions[i];
                }
            }
            return null;
        }

        public override bool HasSlotAction(BattleActionSlot slot)
        {
            return GetSlotAction(slot) != null;
        }

        public override void UpdateOpenedActions()
        {
            OpenedActionStates = _sharedLogic.Context.Queries.OpenedActions;
            OpenedActions = OpenedActionStates.ConvertAll(state => new BattleAction(this, state, _sharedLogic));
        }

        public override void MakeActionActive(BattleActionType battleActionType)
        {
            _commandProcessor.ExecuteCommand(new CommandSetActionActive { ActionType = battleActionType });
            UpdateOpenedActions();
        }
    }
}
