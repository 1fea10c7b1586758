/*
 * Builds the view model for one PvP opponent card from a SportsmanState and starts a battle
 * against that opponent. The constructor injects dependencies, fills in the name and action icons,
 * then sets FacebookOpponent to false, which also chooses the revenue shown. FacebookOpponent
 * selects one of two level ids through LevelId. That id picks a level def, and the level def's
 * RevenueId picks the revenue def. Fight checks PvP energy against the same level, then sets up
 * the game mediator, the injected opponent AI and the sportsmen room before StartBattle. The
 * parent PvpOpponentsContext is kept only so its Loading flag can be raised.
 */
using System.Linq;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogicClient;
using PestelLib.Utils;
using UnityDI;
using UnityEngine;


namespace Fencing
{
    public class PvpOpponentModel
    {
        [Dependency]
        private CommandProcessor _commandProcessor;
        [Dependency]
        private FacebookFriendProfileHolder _facebookFriendProfileHolder;
        [Dependency("Opponent")]
        private AISportsman _opponent;
        [Dependency]
        private SportsmenRoom _sportsmenRoom;
        [Dependency]
        private GameBBMediator _gameBbMediator;
        [Dependency]
        private Definitions _definitions;
        [Dependency]
        private FencingNotificationManager _notificationManager;
        [Dependency]
        private Money _money;
        [Dependency("PVPEnergy")]
        private ValbeVo.PVPEnergyModel _pvpEnergyModel;

        private S.SportsmanState _sportsmanState;
        private PvpOpponentsContext _windowContext;

        public PvpOpponentModel(PvpOpponentsContext windowContext, S.SportsmanState state)
        {
            // BuildUp comes first because _definitions is read a few lines below.
            ContainerHolder.Container.BuildUp(this);

            _windowContext = windowContext;
            ViewModel = new PvpOpponentContext(this);
            ViewModel.Name = state.Name;
            _sportsmanState = state;

            // If CurrentActionsSetId matches a style, the card shows exactly three icons, in the
            // order attack, feint, defend. Otherwise it shows one icon per opened action that is
            // activated and whose slot is not hidden, chat or opponent.
            StyleDef defStyle = _definitions.Styles.FirstOrDefault(x => x.Id == _sportsmanState.CurrentActionsSetId);
            if (defStyle == null)
            {
                foreach (S.BattleActionState battleActionState in _sportsmanState.OpenedActions)
                {
                    // First throws if an opened action has no matching ActionDef.
                    BattleActionDef def = _definitions.ActionDefs.First(x => x.Type == battleActionState.Type);
                    if (battleActionState.IsActivated && def.Slot != S.BattleActionSlot.SlotHidden && def.Slot != S.BattleActionSlot.Chat && def.Slot != S.BattleActionSlot.Opponent)
                        ViewModel.Actions.Add(new PvpOpponentActionContext() {Id = battleActionState.Type.ToString()});
                }
            }
            else
            {
                ViewModel.Actions.Add(new PvpOpponentActionContext() {Id = GetIcon(defStyle.Attack)});
                ViewModel.Actions.Add(new PvpOpponentActionContext() {Id = GetIcon(defStyle.Fient)});
                ViewModel.Actions.Add(new PvpOpponentActionContext() {Id = GetIcon(defStyle.Defend)});
            }

            // The setter is used rather than the field so that ViewModel.Revenue is filled for the
            // non-friend level.
            FacebookOpponent = false;
        }

        public PvpOpponentContext ViewModel { get; private set; }


        /// <summary>
        /// Each listed case returns the enum member's own name, and any other type falls back to
        /// ToString, so the icon id is always the type's name.
        /// </summary>
        private string GetIcon(S.BattleActionType type)
        {
            switch (type)
            {
                case S.BattleActionType.Volt: return "Volt";
                case S.BattleActionType.Remise: return "Remise";
                case S.BattleActionType.Feint: return "Feint";
                case S.BattleActionType.CounterTemp: return "CounterTemp";
                case S.BattleActionType.Lunge: return "Lunge";
                case S.BattleActionType.Jab: return "Jab";
                case S.BattleActionType.Doublet: return "Doublet";
                case S.BattleActionType.Beat: return "Beat";
                case S.BattleActionType.Parry: return "Parry";
                default: return type.ToString();
            }
        }

        private string LevelId
        {
            // LevelId reads the view model's flag, so the setter must update
            // ViewModel.FacebookOpponent before it looks up the level.
            get { return ViewModel.FacebookOpponent ? "facebook_pvp_friend" : "facebook_pvp_1"; }
        }


        public bool FacebookOpponent
        {
            get { return _facebookOpponent; }
            set
            {
                _facebookOpponent = value;
                ViewModel.FacebookOpponent = value;
                // First throws InvalidOperationException if the level id or its revenue id has no
                // matching def.
                string revenueId = _definitions.LevelDefs.First(x => x.Id == LevelId).RevenueId;
                RevenueDef revenueDef = _definitions.Revenues.First(y => y.Id == revenueId);
                var revenueModel = new RevenueModel(revenueDef);
                ViewModel.Revenue = revenueModel.ViewModel;
            }
        }

        [BindableMethod]
        public void Fight()
        {
            CampaignLevelDef levelDef = _definitions.LevelDefs.First(x => x.Id == LevelId);
            // Without enough energy, Fight returns before any state is changed.
            if (!_pvpEnergyModel.CheckEnergy(levelDef.EnergyCost))
                return;

            // In a debug build, holding Left Shift skips the battle and reports a win with all hit
            // and point counts at zero.
            if (Debug.isDebugBuild && Input.GetKey(KeyCode.LeftShift))
            {
                _commandProcessor.ExecuteCommand(new S.CommandPvpProcessResults()
                {
                    Result = S.EloRatingGameResult.GameResultWin,
                    CurrentLevel = LevelId,
                    PlayerHits = 0,
                    OpponentPoints = 0,
                    OpponentHits = 0
                });
                return;
            }

            // Loading stays true until the screen's OnReturnFromBattle handler clears it.
            _windowContext.Loading = true;

            _gameBbMediator.CurrentLevelId = LevelId;
            _gameBbMediator.CurrentGameMode = GameMode.PvpFacebook;
            _gameBbMediator.SetBattleMode(S.CampaignEventType.CampaignEventTypeRegular);

            // The holder's State is set to this opponent before its Gender and Settings are read
            // into the shared opponent AI.
            _facebookFriendProfileHolder.State = _sportsmanState;
            _opponent.SetGender(_facebookFriendProfileHolder.Gender);
            _opponent.ViewModel.Name = ViewModel.Name;
            _opponent.CurrentSettingsDef = _facebookFriendProfileHolder.Settings;
            _opponent.SetSportsmanProfile(_sportsmanState);
            _opponent.UpdateOpenedActions();
            _opponent.OriginalBehaviourPreset.BannerId = _sportsmanState.Banner;
            _opponent.OriginalBehaviourPreset.CountryId = _sportsmanState.Country;

            // The room's opponent flag, customization animation and layer are set up before
            // StartBattle is called.
            _sportsmenRoom.SetOpponentFlag();
            SportsmanCustomizationAI customizationAI = _sportsmenRoom.OpponentCustomization;
            
            customizationAI.SetAnim("Customization");
            LayerUtils.ChangeLayersRecursively(customizationAI.gameObject, "Character");

            _gameBbMediator.StartBattle();
        }

        private bool _facebookOpponent;
    }
}
