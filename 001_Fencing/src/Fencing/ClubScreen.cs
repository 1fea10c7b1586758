/*
 * Drives the club screen. It fills mission slots from the club module's missions. It builds a
 * friend list from Facebook friends, editor test data and AI opponents unlocked by passed campaign
 * levels. Each frame it hands the marked friends' sportsman states to every assigned mission.
 * Awake binds the view model, Start injects dependencies and subscribes to login events, and each
 * ScreenShown event rebuilds slots and friends. _friendModels and _missionSlots are the working
 * lists behind _viewModel.Friends and _viewModel.Slots; mission remove, start and finish events
 * feed back into a full slot rebuild or an occupied-state refresh, and the state changes shown
 * here are sent as _commandProcessor commands.
 */
using System.Collections;
using System.Collections.Generic;
using S;
using UnityEngine;
using System.Linq;
using Debug = UnityEngine.Debug;
using PestelLib.ClientConfig;
using PestelLib.FencingSerialization;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Modules;
using PestelLib.ServerClientUtils;
using PestelLib.SharedLogicClient;
using DG.Tweening;
using PestelLib.ServerShared;
using PestelLib.SharedLogic.Defs;
using PestelLib.UI;
using UnityDI;
using UnityEngine.UI;
using FacebookIntegration;
using Facebook.Unity;

namespace Fencing
{
    public class ClubScreen : MonoBehaviour , IScreen
    {
        /// <summary>
        /// Created in Awake and bound to the UI root; holds the Friends and Slots collections the
        /// view shows.
        /// </summary>
        private ClubContext _viewModel;

        [Dependency]
        private RequestQueue _requestQueue;
        [Dependency]
        private Gui _gui;
        [Dependency]
        private FacebookApiRequestQueue _fbApi;
        [Dependency]
        private Config _config;
        [Dependency]
        private SharedLogicCore _sharedLogicCore;
        [Dependency]
        private Definitions _definitions;
        [Dependency]
        private FencingNotificationManager _fencingNotificationManager;       
        [Dependency]
        private FacebookLogin _facebookLogin;
        [Dependency]
        private CommandProcessor _commandProcessor;
        [Dependency]
        private TutorialInfoDispatcher _tutorialInfoDispatcher;

        /// <summary>
        /// Taken from the shared logic context in Start and read by LoadMissions, so LoadMissions
        /// cannot run before Start has set it.
        /// </summary>
        private ClubModule _clubModule;
        /// <summary>
        /// Holds one entry per ClubMissionSlots definition after LoadMissions; LoadMissions only
        /// appends, so every caller clears this list first or the slots would be doubled.
        /// </summary>
        private List<ClubMissionSlotModel> _missionSlots = new List<ClubMissionSlotModel>(); 
        /// <summary>
        /// Every known friend, including ones whose server profile has not arrived yet; a Facebook
        /// friend reaches _viewModel.Friends only in ApplyFriendState, while AI and editor test
        /// friends are shown at once.
        /// </summary>
        private List<FriendModel> _friendModels = new List<FriendModel>();
        private string _currentRequest;
        /// <summary>
        /// Locker of the menu button with Id "Club", read by IsMenuLocked.
        /// </summary>
        private string _lockerId;
        
        private void Awake()
        {
            // Built here with only this screen as its model, because the [Dependency] fields are
            // not injected until Start.
            _viewModel = new ClubContext(this);
            GetComponent<UiData.UIRootContext>().SetContext(_viewModel); 
        }

        private void Start()
        {
            // Injects the [Dependency] fields; every line after this needs them.
            ContainerHolder.Container.BuildUp(this);
            // First throws if no menu button has the Id "Club".
            _lockerId = _definitions.MenuButtons.First(x => x.Id == "Club").LockerId;
            _clubModule = _sharedLogicCore.Context.ClubModule;
            // Both handlers are removed again in OnDestroy so they do not outlive the screen.
            _facebookLogin.OnLogin += SetLoggedIn;
            _facebookLogin.OnLogout += OnLogout;
            
            LoadMissions();
        }
        
        /// <summary>
        /// True while the club's locker is locked; while it is, the friend-count achievement check
        /// is skipped.
        /// </summary>
        private bool IsMenuLocked
        {
            get
            {
                return _sharedLogicCore.Context.LockerModule.IsLocked(_lockerId);
            }
        }   
        
        private void OnEnable()
        {
            // Started by its name as a string, so renaming UpdateScrollbar stops it without a
            // compile error; it only waits for the end of the frame.
            StartCoroutine("UpdateScrollbar");
        }

        public void OnScreenEvent(ScreenEvent evt)
        {
            switch (evt)
            {
                case ScreenEvent.ScreenShown:
                    // Each showing starts from empty lists so friends and slots do not pile up;
                    // _missionSlots is cleared here because LoadMissions only appends.
                    _viewModel.Friends.Clear();
                    _friendModels.Clear();
                    _missionSlots.Clear();

                    LoadMissions();

                    // Editor-only test friends: with local state two fixed players, otherwise the
                    // list OnDebugFriendsReceived builds.
                    if (Application.isEditor)
                    {
                        if (_config.UseLocalState)
                        {
                            //Add two default friend to a list
                            var sportsmanState = FencingSerializer.Clone(_sharedLogicCore.Context.Queries.DebugSportsmanState);
                            // The clone is changed so the first test player differs from the
                            // second, which uses the debug state itself.
                            sportsmanState.Experience = 1000;
                            sportsmanState.UserId++;
                            _friendModels.Add(new FriendModel("100000000000001", "Test player1", sportsmanState));
                            _viewModel.Friends.Add(_friendModels[0].ViewModel);
                            
                            _friendModels.Add(new FriendModel("100000000000002", "Test player2", _sharedLogicCore.Context.Queries.DebugSportsmanState));
                            _viewModel.Friends.Add(_friendModels[1].ViewModel);
                        }
                        else
                        {
                            OnDebugFriendsReceived();
                        }
                    }
                    
                    _viewModel.LoggedIn = FacebookWrapper.IsLoggedIn;                    
                    // Logged out, only AI friends are shown; logged in, the friend request is
                    // asynchronous and its handler adds AI friends as well. In the editor path AI
                    // friends may be generated twice, but AddAiFriends skips ids already present.
                    if (!FacebookWrapper.IsLoggedIn)
                    {
                        GenerateAiFriends();
                    }
                    else
                    {
                        RequestFriendList();
                    }
                    
                    UpdateOccupiedFriends();
                    
                    // Shown once: the command marks the tutorial step passed before the message
                    // box opens, so later showings skip it.
                    if (!_sharedLogicCore.Context.TutorialModule.IsStepPassed(TutorialFlags.FacebookClubScreen) && !FacebookWrapper.IsLoggedIn)
                    {
                        _commandProcessor.ExecuteCommand(new CommandTutorInfoPassed {Flag = TutorialFlags.FacebookClubScreen}, null);
                        MessageBoxScreen.Show("facebook_club_caption", "facebook_club_description", "unlock_yes", null, null, null, null, "MessageBoxScreen");
                    }
                    _tutorialInfoDispatcher.DetectScreenAndShowInfo(true);

                    if (!_sharedLogicCore.Context.PlayerIdentity.IsMenuVisited("Club"))
                    {
                        _commandProcessor.ExecuteCommand(new CommandSetMenuVisited {MenuId = "Club"}, null);
                    }

                    // Runs with the count shown now; profile replies arriving later call it again
                    // through ApplyFriendState.
                    TryCheckManyFriendsAchievment();
                    break;
            }
        }

        private void TryCheckManyFriendsAchievment()
        {
            if (!IsMenuLocked)
            {
                // Counts displayed friends only, so Facebook friends still waiting for a profile
                // are not counted yet.
                _commandProcessor.ExecuteCommand(new CommandCheckClubFriendsCount {FriendCount = _viewModel.Friends.Count}, null);
            }
        }

        private void OnLogout()
        {
            _viewModel.Friends.Clear();
            _friendModels.Clear();
            // Shared logic drops missions that use friends, then OnMissionRemoved rebuilds the
            // slots; passing null works because that handler never reads its parameter.
            _commandProcessor.ExecuteCommand(new CommandClubRemoveMissionsWithFriends(), null);

            OnMissionRemoved(null);
        }

        private void RequestFriendList()
        {
            // Results arrive in OnFriendsReceived; the error callback does nothing, so on failure
            // the list stays as it was.
            _fbApi.Execute("/me/friends/", OnFriendsReceived, s => {/*no action needed*/});
        }        

        private void LoadMissions()
        {
            _viewModel.Slots.Clear();
            
            // update missions after loading them from the storage 
            _commandProcessor.ExecuteCommand(new CommandClubUpdateAvailableMissions(), null);

            // Sorted by Id so each mission lands in the same slot on every rebuild.
            var missions = _clubModule.GetMissionsClone().OrderBy(x => x.Id).ToList();

            // Slots come from definitions and missions fill them by index. With 3 slot definitions
            // and 2 missions, slots 0 and 1 get missions and slot 2 stays empty; missions beyond
            // the slot count are not shown.
            for (var i = 0; i < _definitions.ClubMissionSlots.Count; i++)
            {
                var slotDef = _definitions.ClubMissionSlots[i];
                var slotModel = new ClubMissionSlotModel(_sharedLogicCore, slotDef, _viewModel.Slots);

                if (i < missions.Count)
                {
                    var missionModel = new ClubMissionModel(missions[i]);
                    // These subscriptions are undone in CleanUp before the slots are rebuilt.
                    missionModel.OnRemove += OnMissionRemoved;
                    missionModel.OnStartMission += UpdateOccupiedFriends;
                    missionModel.OnFinishedMission += UpdateOccupiedFriends;
                    slotModel.AssignMission(missionModel);
                }

                _missionSlots.Add(slotModel); 
            }
            
            // hack to make opened the first tab on start
            _viewModel.Slots.SelectItem(0);
        }
        
        private void OnMissionRemoved(ClubMissionModel model)
        {
            // Unsubscribes the old mission models first, so a replaced model can no longer trigger
            // a rebuild.
            CleanUp();
            _missionSlots.Clear();
            LoadMissions();
            UpdateOccupiedFriends();
        }

        private void Update()
        {
            // Rebuilt every frame: the sportsman states of marked friends, one shared list handed
            // to every assigned mission.
            var allFriends = _friendModels.Where(x => x.Marked == true)
                .ToList()
                .ConvertAll(x => x.SportsmanState);

            foreach (var missionSlotModel in _missionSlots)
            {
                if(missionSlotModel.Mission == null)
                    continue;
                
                missionSlotModel.Mission.Update();
                missionSlotModel.Mission.Friends = allFriends;
            }

            if (Input.GetKeyDown(KeyCode.Escape) && _gui.AnyVisibleDialog == false)
            {
                GoBack();
            }
        }

        private void OnDestroy()
        {
            _facebookLogin.OnLogin -= SetLoggedIn;
            _facebookLogin.OnLogout -= OnLogout;
            CleanUp();
        }

        private void UpdateOccupiedFriends()
        {
            foreach (var friendModel in _friendModels)
            {
                // Refreshes each friend's occupied flag after missions start, finish or are
                // rebuilt, then lets the notification manager show its notifications.
                friendModel.UpdateOccupiedState();
            }

            _fencingNotificationManager.ShowNotifications();
        }

        private void CleanUp()
        {
            foreach (var missionSlotModel in _missionSlots)
            {
                if(missionSlotModel.Mission == null)
                    continue;
                
                missionSlotModel.Mission.OnRemove -= OnMissionRemoved;
                missionSlotModel.Mission.OnStartMission -= UpdateOccupiedFriends;
                missionSlotModel.Mission.OnFinishedMission -= UpdateOccupiedFriends;
            }
        }

        private void OnFriendsReceived(IDictionary<string, object> dictionary)
        {
            _viewModel.Friends.Clear();
            _friendModels.Clear();
            // The Graph API reply lists friends under "data", each entry a dictionary with "id"
            // and "name".
            var friends = (IList)dictionary["data"];
            foreach (Dictionary<string, object> friend in friends)
            {
                var friendModel = new FriendModel(friend["id"].ToString(), friend["name"].ToString(), null);
                // Duplicate ids in the reply are skipped.
                if (!_friendModels.Any(x => x.Uid == friendModel.Uid))
                {
                    AddFriendModel(friendModel);
                }               
            }

            // AI friends are appended after the real friends in _friendModels.
            GenerateAiFriends();
            UpdateOccupiedFriends();
            StartCoroutine("UpdateScrollbar");
        }

        private void AddFriendModel(FriendModel friendModel)
        {
            _friendModels.Add(friendModel);
            if (!_config.UseLocalState)
            {
                var uid = friendModel.Uid;
                // Sends one server request per friend; OnFriendProfileReceived matches each reply
                // back by its Facebook id.
                _requestQueue.SendRequest(new Request() {GetProfileByFacebookIdRequest = new GetProfileByFacebookIdRequest() {FacebookId = uid}},
                    OnFriendProfileReceived
                );
            }
            else
            {
                // With local state every friend receives the same debug state straight away.
                ApplyFriendState(_sharedLogicCore.Context.Queries.DebugSportsmanState, friendModel.Uid);
            }
        }

        [BindableMethod]
        public void OnDebugFriendsReceived()
        {
            _viewModel.Friends.Clear();
            _friendModels.Clear();
            //debug friends
            Dictionary<string, string> dict = new Dictionary<string, string>()
            {
                {"100000000000003", "Alex Sample"},
                {"100000000000004", "Dana Example"},
                {"100000000000005", "Chris Placeholder"},
                {"100000000000002", "Sam Testerson"},
                {"100000000000006", "Robin Mock"},
            };
            foreach (var pair in dict)
            {
                var friendModel = new FriendModel(pair.Key, pair.Value, null);
                AddFriendModel(friendModel);
            }
            
            GenerateAiFriends();
            UpdateOccupiedFriends();
            StartCoroutine("UpdateScrollbar");
        }

        private void GenerateAiFriends()
        {
            // Each campaign level passed with event type KarateArcher unlocks one AI friend, keyed
            // by the level id.
            var levelStates = _sharedLogicCore.Context.CampaignModule.LevelStatesClone;
            var levelStateViews = levelStates.ConvertAll(x => new CampaignLevelState(x));

            foreach (var campaignLevelState in levelStateViews)
            {
                if (campaignLevelState.EventState == EventState.Passed && campaignLevelState.Def.EventType == CampaignEventType.KarateArcher)
                {
                    AddAiFriends(campaignLevelState.Def);
                }
            }
        }

        private void AddAiFriends(CampaignLevelDef levelDef)
        {
            // Skips levels already present, so repeated calls do not duplicate AI friends.
            if (_friendModels.Any(x => x.Uid == levelDef.Id))
                return;

            var sportsmanState = AiSportsmanStateGenerator.CreateByLevel(levelDef, _sharedLogicCore, _definitions);
            var friendModel = new FriendModel(levelDef.Id, sportsmanState.Name, null);
            _friendModels.Add(friendModel);
            _viewModel.Friends.Add(friendModel.ViewModel);
            // SportsmanState is what Update later passes to missions once this friend is marked.
            friendModel.SportsmanState = sportsmanState;
        }

        private void OnFriendProfileReceived(Response resp, DataCollection container)
        {
            // The reply carries a serialized profile, which is deserialized a second time into a
            // SportsmanState.
            var profileInfo = CommonSerializer.Deserialize<GetProfileByFacebookIdResponse>(container.Data);
            ApplyFriendState(FencingSerializer.Deserialize<SportsmanState>(profileInfo.Profile), profileInfo.FacebookId);
        }

        private void ApplyFriendState(SportsmanState sportsmanState, string facebookId)
        {
            // Gives the state to every friend whose Uid matches and shows it; a reply for an id no
            // longer in the list, for example after the list was cleared, changes nothing.
            foreach (var friendModel in _friendModels)
            {
                if (friendModel.Uid == facebookId)
                {
                    sportsmanState.FacebookId = facebookId;
                    friendModel.SportsmanState = sportsmanState;
                    _viewModel.Friends.Add(friendModel.ViewModel);
                }
            }
            
            TryCheckManyFriendsAchievment();
        }

        [BindableMethod]
        public void FBLogin()
        {
            if (!FacebookWrapper.IsLoggedIn)
            {
                // Both callbacks are empty; a successful login arrives through OnLogin, which
                // calls SetLoggedIn.
                _facebookLogin.FBLogin(() => { }, () => { });  
            }
        }

        private void SetLoggedIn()
        {
            RequestFriendList();
            _viewModel.LoggedIn = FacebookWrapper.IsLoggedIn;
        }   
        
        [BindableMethod]
        public void GoBack()
        {
            _gui.GoBack();
        }

        [BindableMethod]
        public void Invite()
        {
            _facebookLogin.Invite
            (
                delegate (IAppRequestResult result)
                {
                    // Only an invite that was not cancelled and has no error is reported to shared
                    // logic.
                    if (!result.Cancelled &&
                        string.IsNullOrEmpty(result.Error))
                    {
                        _commandProcessor.ExecuteCommand(new CommandInviteFriendToClub(), null);
                    }
                }
            );
        }

        public IEnumerator UpdateScrollbar()
        {
            yield return new WaitForEndOfFrame();
        }
    }
}
