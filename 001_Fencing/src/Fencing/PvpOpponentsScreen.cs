/*
 * Shows up to two PvP opponent cards, one of which may be a random Facebook friend. Start reuses
 * the opponents stored in shared logic, or asks the server for new random user ids and stores them
 * with CommandSetPvpState. Each id becomes a profile request, and each response becomes a
 * PvpOpponentModel whose view model is added to ViewModel.Opponents. With Config.UseLocalState the
 * server is skipped and the debug sportsman state fills every card. After loading, a logged-in
 * player's friend list is fetched and one friend's card takes the second slot. CheckOpponentsCount
 * trims the list to two and drives FriendsLoading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using FacebookIntegration;
using JetBrains.Annotations;
using PestelLib.ClientConfig;
using PestelLib.ServerClientUtils;
using PestelLib.SharedLogic;
using PestelLib.SharedLogicClient;
using PestelLib.UI;
using PestelLib.Utils;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public class PvpOpponentsScreen : MonoBehaviour, IScreen
    {
        [Dependency]
        private Config _config;

        [Dependency]
        private FacebookLogin _facebookLogin;

        [Dependency]
        private Gui _gui;

        [Dependency]
        private PestelLib.SharedLogic.Defs.Definitions _definitions;

        [Dependency]
        private SharedLogicCore _sharedLogicCore;

        [Dependency]
        private RequestQueue _requestQueue;

        [Dependency]
        private CommandProcessor _commandProcessor;

        [Dependency]
        private SharedTime _sharedTime;

        [Dependency]
        private FacebookApiRequestQueue _fbApi;

        [Dependency]
        private GameBBMediator _gameBbMediator;

        [Dependency]
        private IFencingStats _fencingStats;

        [Dependency]
        private TutorialInfoDispatcher _tutorialInfoDispatcher;

        /// <summary>
        /// Set in OnFriendsReceived and read in ApplyFacebookFriendProfile for the card's name and
        /// id, so it must be assigned before a friend profile is applied.
        /// </summary>
        FriendModel currentFriend;

        public PvpOpponentsContext ViewModel { get; private set; }

        void Awake()
        {
            // Dependencies are injected before the context is created and bound, because Start and
            // Update use them.
            ContainerHolder.Container.BuildUp(this);

            ViewModel = new PvpOpponentsContext(this);
            GetComponent<UiData.UIRootContext>().SetContext(ViewModel);
        }

        private void Update()
        {
            // Escape only navigates back while no dialog is visible.
            if (Input.GetKeyDown(KeyCode.Escape) && !_gui.AnyVisibleDialog)
            {
                GoBack();
            }
        }

        void Start()
        {
            // Stored opponents from an earlier visit are loaded again; an empty list triggers a
            // fresh request.
            var opponents = _sharedLogicCore.Context.PvpModule.GetState().Opponents;
            if (opponents.Count > 0)
            {
                LoadOpponents(opponents);
            }
            else
            {
                RerollOpponents();
            }

            // First throws if no revenue def has this id.
            PestelLib.SharedLogic.Defs.RevenueDef revenueDef = _definitions.Revenues.First(x => x.Id == "pvp_win_friend");
            var revenueModel = new RevenueModel(revenueDef);
            ViewModel.InviteRevenue = revenueModel.ViewModel;

            // This handler is removed in OnDestroy so the mediator does not keep calling a
            // destroyed screen.
            _gameBbMediator.OnReturnFromBattle += GameBbMediatorOnOnReturnFromBattle;
        }

        private void OnDestroy()
        {
            _gameBbMediator.OnReturnFromBattle -= GameBbMediatorOnOnReturnFromBattle;
        }

        private void GameBbMediatorOnOnReturnFromBattle()
        {
            ViewModel.Loading = false;
        }

        private void OnIdsReceived(S.Response resp, S.DataCollection container)
        {
            var data = container.Data;

            // The server reply is deserialized into user ids, which replace the stored PvP state.
            var response = PestelLib.ServerShared.CommonSerializer.Deserialize<S.GetRandomUserIdsResponse>(data);

            UpdatePVPState(response.UserIds);
        }

        void TryToLoadFacebookOpponent()
        {
            if (FacebookWrapper.IsLoggedIn)
            {
                // The error callback does nothing, so a failed friends request leaves the current
                // cards unchanged.
                _fbApi.Execute("/me/friends/", OnFriendsReceived, s => { });
            }
        }

        private void UpdatePVPState(List<int> uids)
        {
            S.PvpState pvpState = new S.PvpState();

            // Builds one PvpOpponent per id, in order, saves it through CommandSetPvpState, then
            // loads cards for the same list. Example: ids [17, 42] give two stored opponents and
            // two profile loads.
            pvpState.Opponents.Clear();
            for (int i = 0; i < uids.Count; i++)
                pvpState.Opponents.Add(new S.PvpOpponent { PlayerId = uids[i] });

            _commandProcessor.ExecuteCommand(new S.CommandSetPvpState() { PvpState = pvpState });
            LoadOpponents(pvpState.Opponents);
        }

        void LoadOpponents(List<S.PvpOpponent> opponents)
        {
            foreach (S.PvpOpponent opponent in opponents)
            {
                // Each opponent is loaded on its own; with a server, its card is added when
                // OnOpponentReceived runs.
                Load(opponent.PlayerId, OnOpponentReceived);
            }

            // The friend lookup starts right away without waiting for the profile responses.
            TryToLoadFacebookOpponent();
        }

        private void Load(int playerId, Action<S.Response, S.DataCollection> callback)
        {
            // Remote mode sends a profile request by PlayerId and adds the card in the callback.
            // Local mode builds the card at once from the debug state and selects it if it is the
            // first.
            if (!_config.UseLocalState)
            {
                S.Request request = new S.Request()
                {
                    GetProfileByFacebookIdRequest = new S.GetProfileByFacebookIdRequest()
                    {
                        PlayerId = playerId
                    }
                };

                _requestQueue.SendRequest(request, callback);
            }
            else
            {
                PvpOpponentModel opponentModel = new PvpOpponentModel(ViewModel, _sharedLogicCore.Context.Queries.DebugSportsmanState);
                ViewModel.Opponents.Add(opponentModel.ViewModel);
                if (ViewModel.Opponents.Count == 1)
                    ViewModel.Opponents.SelectItem(0);
            }

            // In remote mode this runs before any response arrives, so FriendsLoading stays true
            // while the list is still empty.
            CheckOpponentsCount();
        }

        void OnOpponentReceived(S.Response response, S.DataCollection dataContainer)
        {
            var data = dataContainer.Data;
            var queryResponse = PestelLib.ServerShared.CommonSerializer.Deserialize<S.GetProfileByFacebookIdResponse>(data);

            // The profile payload is deserialized with the fencing serializer, and the FacebookId
            // from the response is copied onto the state.
            S.SportsmanState state = PestelLib.FencingSerialization.FencingSerializer.Deserialize<S.SportsmanState>(queryResponse.Profile);
            state.FacebookId = queryResponse.FacebookId;

            PvpOpponentModel opponentModel = new PvpOpponentModel(ViewModel, state);
            ViewModel.Opponents.Add(opponentModel.ViewModel);

            // Only the first card added is selected automatically, so later arrivals do not move
            // the selection.
            if (ViewModel.Opponents.Count == 1)
                ViewModel.Opponents.SelectItem(0);
            CheckOpponentsCount();
        }

        [BindableMethod]
        public void RerollOpponents()
        {
            // The list is emptied and FriendsLoading raised until new cards arrive.
            ViewModel.FriendsLoading = true;
            ViewModel.Opponents.Clear();

            if (!_config.UseLocalState)
            {
                List<S.PvpOpponent> opponents = _sharedLogicCore.Context.PvpModule.GetState().Opponents;

                S.GetRandomUserIds request = new S.GetRandomUserIds();
                // The ignore list holds the player's own id and the ids of the currently stored
                // opponents.
                request.IgnorePlayerIds.Add(_sharedLogicCore.Context.Queries.UserId);

                if (opponents.Count > 0)
                    request.IgnorePlayerIds.Add(opponents[0].PlayerId);
                if (opponents.Count > 1)
                    request.IgnorePlayerIds.Add(opponents[1].PlayerId);

                for (int i = 0; i < opponents.Count; i++)
                    request.IgnorePlayerIds.Add(opponents[i].PlayerId);

                _requestQueue.SendRequest(new S.Request() { GetRandomUserIds = request }, OnIdsReceived);
            }
            else
            {
                // Local mode uses the player's own id twice, giving two cards built from the debug
                // state.
                List<int> uids = new List<int>();

                uids.Add(_sharedLogicCore.Context.Queries.UserId);
                uids.Add(_sharedLogicCore.Context.Queries.UserId);

                UpdatePVPState(uids);
            }
        }

        [BindableMethod]
        public void Invite()
        {
            // The invite result is not inspected, and the stat is recorded as soon as the invite
            // is started.
            _facebookLogin.Invite(result =>
            {
            });
            _fencingStats.OnPVPInvite();
        }

        void OnFriendsReceived(IDictionary<string, object> dictionary)
        {
            // Expects a "data" list of dictionaries with "id" and "name" entries; any other shape
            // makes the cast or lookup throw.
            var listOfRivals = (IList)dictionary["data"];
            List<FriendModel> data = new List<FriendModel>();
            foreach (Dictionary<string, object> rival in listOfRivals)
            {
                data.Add(new FriendModel(rival["id"].ToString(), rival["name"].ToString(), null));
            }

            if (data.Count > 0)
            {
                // One friend is picked at random, and its id is stored through a command before
                // the profile is fetched.
                currentFriend = data.RandomElement();

                _commandProcessor.ExecuteCommand(new S.CommandSetFacebookOpponentId() {FacebookId = currentFriend.Uid});

                if (_config.UseLocalState)
                {
                    ApplyFacebookFriendProfile(_sharedLogicCore.Context.Queries.DebugSportsmanState);
                }
                else
                {
                    S.Request request = new S.Request()
                    {
                        GetProfileByFacebookIdRequest = new S.GetProfileByFacebookIdRequest()
                        {
                            FacebookId = currentFriend.Uid
                        }
                    };

                    _requestQueue.SendRequest(request, OnFacebookFriendProfileReceived);
                }
            }
        }

        void OnFacebookFriendProfileReceived(S.Response response, S.DataCollection dataContainer)
        {
            var data = dataContainer.Data;
            // The profile is unpacked the same way as in OnOpponentReceived, but the FacebookId is
            // not copied here.
            var queryResponse = PestelLib.ServerShared.CommonSerializer.Deserialize<S.GetProfileByFacebookIdResponse>(data);

            S.SportsmanState sportsmanState = PestelLib.FencingSerialization.FencingSerializer.Deserialize<S.SportsmanState>(queryResponse.Profile);

            ApplyFacebookFriendProfile(sportsmanState);
        }

        private void ApplyFacebookFriendProfile(S.SportsmanState sportsmanState)
        {
            PvpOpponentModel opponentModel = new PvpOpponentModel(ViewModel, sportsmanState);
            // Setting FacebookOpponent switches the card to the friend level and its revenue
            // before the card is added.
            opponentModel.FacebookOpponent = true;
            // With two cards present, the second is removed so the friend takes slot 1. Example:
            // [A, B] becomes [A, Friend]; with one card, [A] becomes [A, Friend].
            if (ViewModel.Opponents.Count == 2)
                ViewModel.Opponents.Remove(1);
            ViewModel.Opponents.Add(opponentModel.ViewModel);
            // The displayed name and id come from the friend-list entry rather than from the
            // profile.
            opponentModel.ViewModel.Name = currentFriend.Name;
            opponentModel.ViewModel.Id = currentFriend.Uid;

            CheckOpponentsCount();
        }

        private void CheckOpponentsCount()
        {
            // Extra cards are removed from the front. Example: [A, Friend, C] becomes [Friend, C].
            // FriendsLoading is true only while the list is empty.
            while (ViewModel.Opponents.Count > 2)
                ViewModel.Opponents.Remove(0);
            ViewModel.FriendsLoading = ViewModel.Opponents.Count == 0;
        }

        [BindableMethod]
        public void Fight()
        {
            // Shows a message box naming the selected opponent.
            MessageBoxScreen.Show("Fight mock", "Fight with sportsman #" + ViewModel.Opponents.SelectedItem.Name, null, "OK", () => { }, () => { });
        }

        [BindableMethod]
        public void GoBack()
        {
            _gui.GoBack();
        }

        public void OnScreenEvent(ScreenEvent evt)
        {
            switch (evt)
            {
                case ScreenEvent.OnAfterHide:
                    break;
                case ScreenEvent.OnAfterShow:
                    // The first time the screen is shown, only the opponents tutorial info appears
                    // and the method stops there. On later shows, a player who is not logged in
                    // gets the Facebook PvP box once, because its flag is marked passed before the
                    // box appears.
                    if (!_sharedLogicCore.Context.TutorialModule.IsStepPassed(S.TutorialFlags.PvPOpponentsTutor))
                    {
                        _tutorialInfoDispatcher.DetectScreenAndShowInfo(true);
                        break;
                    }

                    if (!_sharedLogicCore.Context.TutorialModule.IsStepPassed(S.TutorialFlags.FacebookPvpScreen)
                        && !FacebookWrapper.IsLoggedIn)
                    {
                        _commandProcessor.ExecuteCommand(new S.CommandTutorInfoPassed() { Flag = S.TutorialFlags.FacebookPvpScreen }, null);
                        MessageBoxScreen.Show(
                     "facebook_pvp_caption",
                     "facebook_pvp_description",
                     "unlock_yes",
                     null,
                     null,
                     null,
                     null);
                    }
                    break;
            }
        }
    }
}
