/*
 * Builds and drives the simple campaign level list. On start it injects dependencies, binds a new
 * context to the root, fills one entry per level from the shared-logic campaign state, and
 * preselects the last non-locked level. Buttons bound to its methods start a regular or sabre
 * battle through the game mediator, or return to the main menu.
 */
using System.Linq;
using PestelLib.SharedLogic;
using PestelLib.SharedLogicClient;
using PestelLib.UI;
using S;
using UiData;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public class CampaignScreen : MonoBehaviour
    {
        [Dependency] private CommandProcessor _commandProcessor;
        [Dependency] private SharedLogicCore _sharedLogic;
        [Dependency] private DefinitionsComponent _defs;
        [Dependency("Player")] private Player _player;
        [Dependency] private Gui _Gui;
        [Dependency] private GameBBMediator _gameBbMediator;
        private CampaignContext _viewModel;

        private void Start()
        {
            ContainerHolder.Container.BuildUp(this);
            // The context keeps this screen as Model and is bound before any levels are added.
            _viewModel = new CampaignContext(this);
            GetComponent<UIRootContext>().SetContext(_viewModel);

            var campaignModule = _sharedLogic.Context.CampaignModule;
            // ConvertAll builds a new list of wrappers, one per state, in module order.
            var campaignLevelStates = campaignModule.LevelStatesClone.ConvertAll(x => new CampaignLevelState(x));
            
            foreach (var campaignLevelState in campaignLevelStates)
            {
                // A level is locked while its state is Locked.
                _viewModel.Levels.Add(new CampaignLevelContext
                {
                    IsLocked = campaignLevelState.EventState == EventState.Locked,
                    Name = campaignLevelState.Def.Name,
                    Icon = campaignLevelState.Def.Icon,
                    Id = campaignLevelState.Id,
                    Description = campaignLevelState.Def.Description
                });
            }

            _viewModel.CompletedLevels = campaignLevelStates.Count(x => x.EventState == EventState.Passed);

            // Last level whose state is not Locked. If all levels are Locked this is null and the
            // Id lookup below throws.
            var lastUnlockedLevel = campaignLevelStates.FindLast(x => x.EventState != EventState.Locked);
            // Finds the index of that level by Id. For example, states Passed, Passed, Locked,
            // Locked give index 1. It stays 0 if no Id matches.
            var lastUnlockIndex = 0;
            for (var i = 0; i < campaignLevelStates.Count; i++)
            {
                if (campaignLevelStates[i].Id != lastUnlockedLevel.Id)
                {
                    continue;
                }

                lastUnlockIndex = i;
                break;
            }
            
            _viewModel.Levels.SelectItem(lastUnlockIndex);
            // Recording the preselected Id means the first OnSelect on that entry starts a battle
            // at once.
            _gameBbMediator.CurrentLevelId = _viewModel.Levels.SelectedItem.Id;
        }

        [BindableMethod]
        public void StartBattle()
        {
            // The mode and battle type are set before StartBattle.
            _gameBbMediator.CurrentGameMode = GameMode.Campaign;
            _gameBbMediator.SetBattleMode(CampaignEventType.CampaignEventTypeRegular);
            _gameBbMediator.StartBattle();
        }
        
        [BindableMethod]
        public void SabreBattle()
        {
            // This always uses the level at index 3, so at least four levels must exist.
            _gameBbMediator.CurrentLevelId = _sharedLogic.Context.CampaignModule.LevelStatesClone[3].Id;
            _gameBbMediator.CurrentGameMode = GameMode.Campaign;
            _gameBbMediator.SetBattleMode(CampaignEventType.CampaignEventTypeSabre);
            _gameBbMediator.StartBattle();
        }

        [BindableMethod]
        public void GoBack()
        {
            _Gui.Show<MainMenuScreen>(GuiScreenType.NonModal, false);
        }
    }
}
