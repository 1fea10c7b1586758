/*
 * Runs the friends screen for Facebook PvP. Start injects dependencies, fixes the level id and
 * game mode, and binds a FriendsContext view model. If the Facebook wrapper is initialized, it
 * also requests the player's profile and friends list. Picking a friend loads that friend's
 * sportsman state, from the server by Facebook id or, with local state configured, from the
 * shared-logic debug state. That state is then applied to the injected opponent. Fight starts the
 * battle and reports the current tournament id, step and rating to stats.
 */
using System.Collections;
using System.Collections.Generic;
using FacebookIntegration;
using JetBrains.Annotations;
using PestelLib.ClientConfig;
using PestelLib.FencingSerialization;
using PestelLib.ServerClientUtils;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Modules;
using PestelLib.UI;
using UiData;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public class FriendsScreen : MonoBehaviour
    {
        [UsedImplicitly, DependencyAttribute]
        private FacebookFriendProfileHolder _facebookFriendProfileHolder;
        [UsedImplicitly, DependencyAttribute("Player")]
        private Player _player;
        [UsedImplicitly, DependencyAttribute("Opponent")]
        private AISportsman _opponent;
        [UsedImplicitly, DependencyAttribute]
        private GameBBMediator _gameBbMediator;
        [UsedImplicitly, DependencyAttribute]
        private RequestQueue _requestQueue;
        [UsedImplicitly, DependencyAttribute]
        private Gui _gui;
        [UsedImplicitly, DependencyAttribute]
        private FacebookApiRequestQueue _fbApi;
        [UsedImplicitly, DependencyAttribute]
        private DefinitionsComponent _definitionsComponent;
        [UsedImplicitly, DependencyAttribute]
        private Config _config;
        [UsedImplicitly, DependencyAttribute]
        private SharedLogicCore _sharedLogicCore;
        [UsedImplicitly, DependencyAttribute]
        private IFencingStats _fencingStats;

        /// <summary>
        /// Bound to the UI root; holds the friends list with its selection event and the loaded
        /// flags for player and opponent.
        /// </summary>
        private FriendsContext _viewModel;
        private string _currentRequest;

        private void Start()
        {
            // Every injected field below is null until BuildUp runs, so it must come first.
            ContainerHolder.Container.BuildUp(this);
            _gameBbMediator.CurrentLevelId = "facebook_pvp_1";
            _gameBbMediator.CurrentGameMode = GameMode.PvpFacebook;
            _viewModel = new FriendsContext(this);
            GetComponent<UIRootContext>().SetContext(_viewModel);
            _viewModel.Friends.OnSelectionChange += FriendsOnOnSelectionChange;
            // Without an initialized wrapper the screen keeps an empty friend list and no player
            // entry. Errors from both requests go to empty callbacks and are dropped.
            if (!FacebookWrapper.IsInitialized)
            {
                return;
            }
            _fbApi.Execute("/me", OnPlayerReceived, s => { });
            _fbApi.Execute("/me/friends/", OnFriendsReceived, s => { });
        }

        private void OnDestroy()
        {
            _viewModel.Friends.OnSelectionChange -= FriendsOnOnSelectionChange;
        }

        private void FriendsOnOnSelectionChange()
        {
            // Cleared first so the UI treats the opponent as not ready until ApplyFriendState
            // finishes, which may come later with the server response.
            _viewModel.OpponentLoaded = false;
            if (!_config.UseLocalState)
            {
                var id = _viewModel.Friends.SelectedItem.Id;
                _requestQueue.SendRequest(new S.Request
                {
                    GetProfileByFacebookIdRequest = new S.GetProfileByFacebookIdRequest
                    {
                        FacebookId = id,
                    }
                }, OnFriendProfileReceived);
            }
            else
            {
                // Local-state mode skips the network and reuses the debug sportsman state, so each
                // selected friend yields the same opponent profile.
                ApplyFriendState(_sharedLogicCore.Context.Queries.DebugSportsmanState);
            }
        }

        private void OnFriendProfileReceived(S.Response resp, S.DataCollection container)
        {
            var state = FencingSerializer.Deserialize<S.SportsmanState>(container.Data);
            ApplyFriendState(state);
        }

        private void ApplyFriendState(S.SportsmanState sportsmanState)
        {
            // The holder is filled before Gender and Settings are read from it below.
            _facebookFriendProfileHolder.State = sportsmanState;
            _opponent.SetGender(_facebookFriendProfileHolder.Gender);
            // The name comes from the list selection, not from the deserialized state.
            _opponent.ViewModel.Name = _viewModel.Friends.SelectedItem.Name;
            _opponent.CurrentSettingsDef = _facebookFriendProfileHolder.Settings;
            _opponent.SetSportsmanProfile(sportsmanState);
            _opponent.UpdateOpenedActions();
            _viewModel.OpponentLoaded = true;
        }

        private void OnPlayerReceived(IDictionary<string, object> dictionary)
        {
            _viewModel.Player = new FriendModel(dictionary["id"].ToString(),
                                                dictionary["name"].ToString()).ViewModel;
            _viewModel.PlayerLoaded = true;
        }

        private void OnFriendsReceived(IDictionary<string, object> dictionary)
        {
            // Expects a "data" list whose entries are dictionaries with "id" and "name". The
            // foreach casts each entry to that dictionary type.
            var data = (IList) dictionary["data"];
            foreach (Dictionary<string, object> entry in data)
            {
                var model = new FriendModel(entry["id"].ToString(),
                                            entry["name"].ToString());
                _viewModel.Friends.Add(model.ViewModel);
            }
        }

        [BindableMethod]
        public void GoBack()
        {
            _gui.Show<CampaignMMXScreen>();
        }

        [BindableMethod]
        public void Fight()
        {
            _viewModel.Loading = true;
            // Regular battle mode is set before StartBattle so the battle starts in it.
            _gameBbMediator.SetBattleMode(S.CampaignEventType.CampaignEventTypeRegular);
            _gameBbMediator.StartBattle();
            // Tournament values are read after StartBattle and passed to stats.
            var pvpModule = _sharedLogicCore.Context.PvpModule;
            var tournamentId = pvpModule.CurrentTournamentId;
            var step = pvpModule.CurrentTournamentStep;
            var pRating = pvpModule.CurrentTournamentPRating;
            _fencingStats.OnPVPFightStarted(tournamentId,step.Step,pRating);
        }
    }
}
