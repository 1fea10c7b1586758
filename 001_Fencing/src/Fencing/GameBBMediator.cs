using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using PestelLib.ClientConfig;
using PestelLib.Localization;
using PestelLib.Log.Sources;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogicBase;
using PestelLib.UI;
using PestelLib.Replay;
using P = PestelLib.SharedLogic;
using PestelLib.SharedLogicClient;
using S;
using UiData;
using UnityEngine.SceneManagement;
using UnityDI;
using DarkTonic.MasterAudio;
using UnityEngine.EventSystems;
#if UNITY_EDITOR
using UnityEditor;
#endif

namespace Fencing
{
    [RequireComponent(typeof(GameBBMediatorFSMHolder))]
    public class GameBBMediator : InitableMonoBehaviour
    {
		[DependencyAttribute]
		SharedLogicCore _sharedLogicCore;

		[DependencyAttribute]
		ReplayManager _replayManager;

		[DependencyAttribute]
		Gui _Gui;

		[DependencyAttribute ("Player")]
		Player _player;

		[DependencyAttribute ("Opponent")]
		AISportsman _opponent;

		[DependencyAttribute]
		Money _money;

		[DependencyAttribute ("StandardEnergy")]
		ValbeVo.EnergyModel _energyModel;

		[DependencyAttribute ("PVPEnergy")]
		ValbeVo.PVPEnergyModel _pvpEnergyModel;

		[DependencyAttribute ("MkEnergy")]
		MkEnergyModel _mkEnergyModel;

		[DependencyAttribute]
		CommandProcessor _commandProcessor;

		[DependencyAttribute]
		IntroCamera _introCamera;

		[DependencyAttribute]
		FencingNotificationManager _notificationManager;

		[DependencyAttribute]
		Initializer _initializer;

		[DependencyAttribute]
		SportsmenRoom _sportsmenRoom;

		[DependencyAttribute]
		CityGrid _cityGrid;

		[DependencyAttribute]
		QuestEventsProcessor _questEventsProcessor;

		[DependencyAttribute]
		private ActionTutorialNotificationController _actionTutorialNotificationController;

	    [DependencyAttribute] 
		FadeEffect _fadeEffect;

        [DependencyAttribute]
	    private GamePause _gamePause;

		[DependencyAttribute]
		private UiData.SwipeInput _swipeInput;

        [DependencyAttribute]
	    private IFencingStats _fencingStats;

		[DependencyAttribute]
	    Config _config;

		[DependencyAttribute]
		EventSystem _eventSystem;

		[DependencyAttribute]
		LocalizationData _localization;

		OutroCamera _outroCamera;
		
		GameBBMediatorFSMHolder _fsm;
		RoundLogicBase _roundLogic;

		BattleInputContainerScreen _playerInputScreen;

        private static Log _battleEventsLog;
		public static Log BattleEventsLog { get { return _battleEventsLog; }}
		
		public S.CampaignEventType BattleMode { get; private set; }

		public event Action OnBattlePrepare = () => { };
		public event Action OnRoundPrepare = () => { };
		public event Action OnRoundStarted = () => { };
		public event Action OnRoundFinish = () => { };
		public event Action OnBattleEnd = () => { };

		public event Action ToBattle = () => { };
		public event Action BattlePrepared = () => { };
		public event Action<GameMode> OnFinishedBattle = x => { };
		public event Action RoundPrepared = () => { };
		public event Action EndOfRound = () => { };
		public event Action OnBattleResult = () => { };
		public event Action OnChangeLevel = () => { };
		public event Action OnReturnFromBattle = () => { };
		public event Action ExitBattle = () => { };
		public event Action RestartBattle = () => { };
		public event Action OnFirstBattleTutorialDone = () => { };
        public event Action OnPrepareToCleanUpBattle = () => { };
		public event Action ToTraining = () => { };
		public event Action ToMainMenu = () => { };
		public event Action OnBattleCleanedUp = () => { };

		public Action OnLoadingScreenClose = () => { };
		public Action OnLoadingScreenOpen = () => { };
		public Action<string, NotificationMessageType, EloRatingGameResult, string> OnMessageEvent = (w, x, y, z) => { };

	    public int CurrentOpponentUid { get; set; }

        public GameMode CurrentGameMode { get; set; }

        public string StandarLevelId { get; set; }

        public string CurrentLevelId
        {
			get
			{
				return _currentLevelId;
			} 
			set
			{
				if (_currentLevelId == value)
				{
					return;
				}
				_currentLevelId = value;

				_currentLevelState = new CampaignLevelState(_sharedLogicCore.Context.CampaignModule.LevelStatesClone.FirstOrDefault(x => x.Id == CurrentLevelId));

				OnChangeLevel();
			} 
		}

		public CampaignLevelState CurrentLevel { get { return _currentLevelState; } }
		public bool IsInFight { get { return _fsm.Fsm.state == GameBBMediatorFSM.FsmState.Fight; } }

		public bool IsInArena
		{
			get
			{ 
				return _fsm.Fsm.state == GameBBMediatorFSM.FsmState.Fight 
					|| _fsm.Fsm.state == GameBBMediatorFSM.FsmState.PrepareForBattle
					|| _fsm.Fsm.state == GameBBMediatorFSM.FsmState.StartRound
					|| _fsm.Fsm.state == GameBBMediatorFSM.FsmState.Fight
					|| _fsm.Fsm.state == GameBBMediatorFSM.FsmState.RoundEnd
					|| _fsm.Fsm.state == GameBBMediatorFSM.FsmState.BattleResult;
			}
		}

	    public bool IsInPVPFight
	    {
			get { return IsInFight && CurrentLevel != null && CurrentLevel.Def != null && CurrentLevel.Def.CampaignSection == CampaignSection.CampaignSectionPVP; }
	    }

	    public bool IsInTraining { get { return false; } }
		
		public bool IsInMenu { get { return _fsm.enabled && (_fsm.Fsm.state == GameBBMediatorFSM.FsmState.Menu
	                                          || _fsm.Fsm.state == GameBBMediatorFSM.FsmState.Init
	                                          || _fsm.Fsm.state == GameBBMediatorFSM.FsmState.InitMainMenu
	                                          || _fsm.Fsm.state == GameBBMediatorFSM.FsmState.CleanUpBattle); } }
		public bool IsPve { get { return CurrentLevel.Def.CampaignSection == CampaignSection.CampaignSectionEvents || 
										 CurrentLevel.Def.CampaignSection == CampaignSection.CampaignSectionLadder; } }

		public bool IsMaxPoints { get { return RoundLogic != null && (RoundLogic.IsMaxPoints || RoundLogic.RemainTime <= 0f); } }
	    public bool IsRoundEnded { 
			get { return _fsm.Fsm.IsRoundEnded; }
			set { _fsm.Fsm.IsRoundEnded = value; }
		}

	    public RoundLogicBase RoundLogic { get { return _roundLogic; } }

        private void Awake()
        {
            _fsm = GetComponent<GameBBMediatorFSMHolder>();
            _fsm.enabled = false;
            
            _battleEventsLog = new Log("BattleEvents");
        }

		private void Start()
		{
            if(_sharedLogicCore.Context.CampaignModule.OnPostBattleMessage != null)
                _sharedLogicCore.Context.CampaignModule.OnPostBattleMessage += PostBattleMessage;
        }

	    protected override void SafeStart()
	    {
		    _initializer.OnInitComplete = () => _fsm.enabled = true;
			Player.Init();
			Opponent.Init();
		    Screen.sleepTimeout = SleepTimeout.NeverSleep;
	    }

		public void Initialize()
		{
		}

		public void ShowMainMenu()
        {
			Resources.UnloadUnusedAssets();
            if (!_sharedLogicCore.Context.TutorialModule.IsStepPassed(TutorialFlags.FirstFight))
			{
				_fencingStats.OnTutorialPhaseBegin();
				_Gui.Hide<PlayerStatsScreen>();

				BasePlayerInitialize();
				StartTutorialIntro();
				_cityGrid.SetVisible(false);
            }
            else
			{
			    _Gui.Close<AppLoadingScreen>();
                if (_tutorialTracker == null)
                {
                    _tutorialTracker = new TutorialInfoTracker();
                }
				_Gui.Show<MainMenuScreen>(GuiScreenType.AdditionalBackground);
			}
			_fencingStats.MenuPhaseBegin();
		}

		private void BasePlayerInitialize()
		{
		    IEnumerable<CustomizationDef> customizationDefs = _sharedLogicCore.Defs.CustomizationDefs.Where(x => x.Default && x.Gender == _player.GetGender());
		    foreach (CustomizationDef customizationDef in customizationDefs)
		    {
		        _commandProcessor.ExecuteCommand(new CommandChangeCustomization
		        {
		            Id = customizationDef.Id,
                    Part = customizationDef.Part
		        }, null);
		    }

            _commandProcessor.ExecuteCommand(new CommandRegistration
			{
                Name = _localization.Get("default_player_name"),
                Country = "fie"
            }, null);
		}

        public void EnteredMenu()
        {
            MasterAudio.PlaySound("MainMenuAmbient");
            MasterAudio.FadeSoundGroupToVolume("MainMenuAmbient", 1.0f, 1.0f);
        }

		public void PrepareForBattle()
		{
			InitRoundLogic();
			RoundLogic.PrepareForBattle();
			_Gui.Show<IntroScreen>(GuiScreenType.Battle).SetTouchStatus(CommonUtils.CanSkipIntro(BattleMode));
			
			OnBattlePrepare();

			_introCamera = ContainerHolder.Container.Resolve<IntroCamera>();
			_introCamera.OnEnd += OnIntroEnd;
			_introCamera.Play();
		}

		public void StartRound()
		{
			OnRoundPrepare();

			_player.OnPositionSetted += OnPlayerPositionSetted;
		    
		    RoundLogic.OnRoundPrepared += OnRoundPrepared;

            List<MessageEventDef> availableMessageEvents;
            if (RoundLogic.RoundIdx == 0 
                && _sharedLogicCore.Context.CampaignModule.HasUnreceivedMessageEvents(CurrentLevelId, MessageEventTriggerType.FirstRoundInEvent, out availableMessageEvents))
            {
                AddEventMessages(availableMessageEvents, NotificationMessageType.PreRound,
                    EloRatingGameResult.GameResultLoose, null);
            }
            else
            {
                RoundLogic.PrepareForNewRound();
            }
            
			IsRoundEnded = false;
		}

	    public void AddEventMessages(List<MessageEventDef> availableMessageEvents, NotificationMessageType notificationMessageType, EloRatingGameResult gameResult, string args = null, bool showNotifications = true)
	    {
            for (int i = 0; i < availableMessageEvents.Count; i++)
            {
                NotificationMessageType messageType = notificationMessageType;
                if (i < availableMessageEvents.Count - 1)
                {
                    messageType = NotificationMessageType.Default;
                }
                OnMessageEvent(availableMessageEvents[i].Id, messageType, gameResult, args);
            }
            if(showNotifications)
                _notificationManager.ShowNotifications();
	    }

	    public void OnFirstRoundMessageSkipped()
	    {
			RoundLogic.PrepareForNewRound();
	    }

	    private void OnPlayerPositionSetted()
	    {
	        _player.OnPositionSetted -= OnPlayerPositionSetted;
			ShowControls();
        }

		public void Fight()
		{
			Player.RoundStarted();
			Opponent.RoundStarted();
		}

		public void RoundEnd()
        {
            _roundLogic.StopRound();
			EloRatingGameResult result = RoundLogic.GetResultCode();

            _fsm.Fsm.IsMaxPoints = IsMaxPoints;
            if (IsMaxPoints)
            {
					if (RoundLogic.ReplayAvailable && RoundLogic.RemainTime > 0f && result == EloRatingGameResult.GameResultWin)
					{
						_replayManager.DelayedReplay(1f);
						_replayManager.OnReplayEnd += OnReplayEnd;
						_roundLogic.StopGame();
					}
					else
					{
                        ShowRoundResultScreen();
                    }
                _Gui.Close<HUDScreen>();
                if(result == EloRatingGameResult.GameResultWin)
                    _fencingStats.OnWin(_roundLogic.GetPlayerPoints(), _roundLogic.GetOpponentPoints(), _opponent.OriginalBehaviourPreset.Id);
                else
                    _fencingStats.OnLoose(_roundLogic.GetPlayerPoints(), _roundLogic.GetOpponentPoints(), _opponent.OriginalBehaviourPreset.Id);

                _fencingStats.CampaignEventNotWin(CurrentLevel.Id, RoundLogic, IsPve, CurrentLevel.EventState);
            }
            else
            {
                ShowRoundResultScreen();
            }
		}

		private void OnReplayEnd()
		{
			_replayManager.OnReplayEnd -= OnReplayEnd;

			FinishRound();

		    if (RoundLogic != null && !RoundLogic.IsTutorial())
		    {
				ResetSportsmenPositions();
			}

			if (RoundLogic is TutorialRoundFightBasics)
			{
				CleanUpAndExitFromBattle();
			}
		}

		private void ResetSportsmenPositions()
		{
			_opponent.ResetPosition();
			_player.ResetPosition();
		}

		private void ShowRoundResultScreen()
        {
            StartCoroutine(AwaitFinishRound());
        }

        private IEnumerator AwaitFinishRound()
        {
            if (_roundLogic.IsEndedByTimeout)
            {
                yield return new WaitForSeconds(2f);
            }
            else
            {
                yield return new WaitForSeconds(1.0f);
            }

            FinishRound();
        }

		public void BattleResult()
		{
			if (RoundLogic.IsTutorial())
			{
				RoundLogic.BattleFinished();
				OnBattleResult();
				CleanUpAndExitFromBattle();
				return;
			}

			CutsceneController cutsceneController = ContainerHolder.Container.Resolve<CutsceneController>();
			if (CurrentLevel.Def.CampaignSection == CampaignSection.CampaignSectionEvents || CurrentLevel.Def.CampaignSection == CampaignSection.CampaignSectionLadder)
			{
				if (CurrentLevel.Def.EventType == CampaignEventType.Volt
				    && RoundLogic.GetResultCode() == EloRatingGameResult.GameResultWin && CurrentLevel.Def.CampaignSection != CampaignSection.Tournament)
				{
					if (CurrentLevel.Def.Tier == CampaignTier.CampaignTierA)
					{
						_fencingStats.FirstBossFightWin(_sharedLogicCore.Context.PlayerStatisticsModule.TryBossWin);
					}
					else if (CurrentLevel.Def.Tier == CampaignTier.CampaignTierB)
					{
						_fencingStats.SecondBossFightWin(_sharedLogicCore.Context.PlayerStatisticsModule.TryBossWin);
					}
				}
            }

			if (CurrentLevel.Def.Tier == CampaignTier.CampaignTierB
			    && RoundLogic.GetResultCode() == EloRatingGameResult.GameResultWin)
			{
				_fencingStats.TierBFight();
			}

            if (RoundLogic.GetResultCode() != EloRatingGameResult.GameResultWin || cutsceneController == null)
			{
				_outroCamera = ContainerHolder.Container.Resolve<FightingCameraSelector>().OutroCamera;
				_outroCamera.Play();

				if (CurrentLevel.Def.CampaignSection == CampaignSection.CampaignSectionPVP)
				{
					RewardPVPScreen rewardScreen = _Gui.Show<RewardPVPScreen>(GuiScreenType.Battle);
					rewardScreen.Init();
				}
				else
				{
					RewardPVEScreen rewardScreen = _Gui.Show<RewardPVEScreen>(GuiScreenType.Battle);
					rewardScreen.Init();
				}
			}

		    RoundLogic.BattleFinished();
            _Gui.ClearSemiBattleScreenIfExists();
			OnBattleResult();
			
			if (RoundLogic.GetResultCode() == EloRatingGameResult.GameResultWin && cutsceneController != null)
			{
				cutsceneController.Play();
            }
		}

		private int OnRegistrationDate()
		{
			DateTime now = DateTime.Now;

			DateTime dateReg = new DateTime(_sharedLogicCore.Context.PlayerStatisticsModule.DateRegistration);

			long diffTicks = now.Ticks - dateReg.Ticks;

			return new DateTime(diffTicks).Day - 1;
		}

		public void CleanUpBattle()
		{
			DoCleanUpBattle();
		}

		private void DoCleanUpBattle()
		{
			_fadeEffect.OnFadeComplete -= DoCleanUpBattle;
			RoundLogic.OnRoundPrepared -= OnRoundPrepared;
            OnPrepareToCleanUpBattle();
			EloRatingGameResult result = CleanUp();

		    if (_gamePause.IsPaused)
            {
                _gamePause.TogglePause();
            }

			_Gui.Hide<BattleInputContainerScreen>();
			_Gui.Hide<HUDScreen>();
			_Gui.Hide<FadeNonUIScreen>();
			_Gui.Hide<StartBattleScreen>();
			_Gui.Hide<StartRoundScreen>();

			_playerInputScreen = null;
			
			_player.OnPositionSetted -= OnPlayerPositionSetted;

			_eventSystem.enabled = true;
		    ProcessPostBattleArenaCleanup(result); 
            switch (CurrentGameMode)
			{
				case GameMode.PvpFacebook:
					_Gui.Show<PvpScreen>(GuiScreenType.AdditionalBackground);
					_cityGrid.SetVisible(true);
					break;
				case GameMode.MkTower:
					_Gui.Show<LeaderboardScreen>(GuiScreenType.AdditionalBackground);
					_cityGrid.SetVisible(true);
					break;
				case GameMode.Campaign:
					if (CurrentLevel.MultiStaged && !CurrentLevel.IsLastStage && result == EloRatingGameResult.GameResultWin)
					{
						_Gui.Show<FixtureListScreen>(GuiScreenType.AdditionalBackground);
					}
					else
					{
						_Gui.Show<CampaignMMXScreen>(GuiScreenType.AdditionalBackground);
					}
					_cityGrid.SetVisible(true);
					break;
				case GameMode.PvpTournament:
					_Gui.Show<PvpTournamentScreen>(GuiScreenType.AdditionalBackground);
					_cityGrid.SetVisible(true);
					break;
				case GameMode.BasicTutorial:
				    _Gui.Show<TutorialLoadingScreen>(GuiScreenType.Battle);
					break;
				case GameMode.LearnAction:
					StylesGroupsScreen stylesGroupsScreen = _Gui.Show<StylesGroupsScreen>(GuiScreenType.AdditionalBackground);
					stylesGroupsScreen.ShowInfo();
					break;
                case GameMode.FeatureTutorial:
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

        private void ProcessPostBattleArenaCleanup(EloRatingGameResult result)
        {
            if (_outroCamera != null)
            {
                _outroCamera.Stop();
            }
            Destroy(GameObject.FindGameObjectWithTag("Arena"));
            SceneManager.UnloadScene(CurrentLevel.Def.UnityScene);
            Resources.UnloadUnusedAssets();

            _cityGrid.SetCameraEnabled(true);
            OnBattleCleanedUp();
            OnReturnFromBattle();
            OnFinishedBattle(CurrentGameMode);
            _player.CleanUpAfterBattle();
            _opponent.CleanUpAfterBattle();

            _fencingStats.FightPhaseEnd();
            _fencingStats.MenuPhaseBegin();
			_fadeEffect.FadeOut(0.25f);

			_swipeInput.Reset();

            if (CurrentGameMode == GameMode.FeatureTutorial)
            {
                if (result == EloRatingGameResult.GameResultWin)
                {
                    StartCoroutine(StartStandartBattle());
                }
                else
                {
                    _Gui.Show<CampaignMMXScreen>(GuiScreenType.AdditionalBackground);
                    _cityGrid.SetVisible(true);
                }
            }
            if (BattleMode == CampaignEventType.CampaignEventTypeTutorialIntro)
            {
                _Gui.Get<TutorialLoadingScreen>().SetLoading();
                StartTutorialFightBasics();
            }
        }

		public void PostBattleMessage(EloRatingGameResult result)
        {
            List<MessageEventDef> availableMessageEvents;

            MessageEventTriggerType triggerType = result == EloRatingGameResult.GameResultWin
                ? MessageEventTriggerType.WonCampaignEvent
                : MessageEventTriggerType.LostCampaignEvent;

            if (_sharedLogicCore.Context.CampaignModule.HasUnreceivedMessageEvents(CurrentLevelId, triggerType,  out availableMessageEvents))
            {
                AddEventMessages(availableMessageEvents, NotificationMessageType.AfterBattle, result, null);
			}
            else
            {
                ProcessPostBattleMessages(result);
            }
        }

		public void ProcessPostBattleMessages(EloRatingGameResult result)
		{
			if (CurrentGameMode == GameMode.FeatureTutorial)
			{
				if (result == EloRatingGameResult.GameResultWin)
				{
					StartCoroutine(StartStandartBattle());
				}
				else
				{
					_Gui.Show<CampaignMMXScreen>(GuiScreenType.AdditionalBackground);
					_cityGrid.SetVisible(true);
				}
			}
			if (BattleMode == CampaignEventType.CampaignEventTypeTutorialIntro)
			{
				_Gui.Get<TutorialLoadingScreen>().SetLoading();
				StartTutorialFightBasics();
			}
		}
		
		IEnumerator StartStandartBattle()
		{
			if (StandarLevelId == null)
			{
				_Gui.Show<CampaignMMXScreen>(GuiScreenType.AdditionalBackground);
				_cityGrid.SetVisible(true);
				yield break;
			}

			yield return new WaitForSeconds(0.1f);

			CampaignMMXEventModel evtModel = new CampaignMMXEventModel(
				new CampaignLevelState(
					_sharedLogicCore.Context.CampaignModule
						.LevelStatesClone
						.First(x => x.Id == StandarLevelId)), 
							new List<CampaignLevelState>(),
				new CampaignMMXTier());

			StandarLevelId = null;
			evtModel.StartFight();
		}

		public float RoundTime
		{
			get { return _roundLogic != null ? _roundLogic.RemainTime : 0f; }
		}

		public Player Player
		{
			get { return _player; }
		}

		public AISportsman Opponent
		{
			get { return _opponent; }
		}

        public void FinishBattle()
        {
            CleanUpAndExitFromBattle();
        }

        public void CleanUpAndExitFromBattle()
        {
            ExitBattle();
            _Gui.ClearSemiBattleScreenIfExists();
        }

		private EloRatingGameResult CleanUp()
		{
			_Gui.Hide<PlayerStatsScreen>();
			EloRatingGameResult result = RoundLogic.GetResultCode();
			
			RoundLogic.OnRoundFinished -= OnRoundFinished;
			RoundLogic.Dispose();
			_roundLogic = null;

            _player.BattleEnd();
            _opponent.BattleEnd();

			OnBattleEnd();
			return result; 
		}
		
		public void SetBattleMode(S.CampaignEventType mode)
		{
			BattleMode = mode;
		}
		
		private void ShowControls()
		{
			if (_playerInputScreen == null)
			{
				_playerInputScreen = _Gui.Show<BattleInputContainerScreen>();
			}
			else
			{
				_playerInputScreen.SetSuspend(false);
			}
		}

		private void OnIntroEnd()
		{
			_introCamera.OnEnd -= OnIntroEnd;
			_Gui.Close<IntroScreen>();
			
			HUDScreen hudScreen = _Gui.Show<HUDScreen>(GuiScreenType.Screen, false);
			hudScreen.Init(RoundLogic, this);

			BattlePrepared();
			FrameCount = 0;
		}

		private void OnRoundPrepared()
		{
			BattleEventsLog.Message("Round started");
			RoundLogic.OnRoundPrepared -= OnRoundPrepared;
			OnRoundStarted();
			RoundPrepared();
			_roundLogic.StartRound();
		}

		private void OnRoundFinished()
		{
			OnRoundFinish();
			_playerInputScreen.SetSuspend(true);
			IsRoundEnded = true;
		}

		private void FinishRound()
		{
			BattleEventsLog.Dump();
			RoundLogic.EndRound();
			EndOfRound();
		}
		
		private void LoadScene(string sceneName, Action OnLoadDone, bool useVsScreen)
		{
            OnLoadingScreenOpen();
            SceneLoader.LoadScene(sceneName, () =>
            {
                OnLoadDone();
                OnLoadingScreenClose();
            }, useVsScreen);
		}
		
		public void StartTutorialIntro()
		{
		    CurrentLevelId = "tutorial_fight_intro";
			CurrentGameMode = GameMode.BasicTutorial;
			SetBattleMode(S.CampaignEventType.CampaignEventTypeTutorialIntro);
			
			_opponent.SetGender(PlayerChar.Man);
			_opponent.ViewModel.Name = AINames.Localize(CurrentLevel.Def.SportsmanName, _sharedLogicCore.Context.PlayerIdentity.HomeCountry);
			_opponent.SetBehaviourById(CurrentLevel.Def.AiBehaviourPreset);
			_opponent.GetComponent<SportsmanCustomizationAI>().UpdateView();
			_opponent.UpdateOpenedActions();

			_player.GetComponent<SportsmanCustomization>().UpdateView();
			
			StartBattle();
		}
		
		public void StartTutorialFightBasics()
		{
		    CurrentLevelId = "tutorial_fight_combined";
			CurrentGameMode = GameMode.BasicTutorial;
			SetBattleMode(S.CampaignEventType.CampaignEventTypeTutorialBasics);
			
			_opponent.SetGender(PlayerChar.Man);
			_opponent.ViewModel.Name = AINames.Localize(CurrentLevel.Def.SportsmanName, _sharedLogicCore.Context.PlayerIdentity.HomeCountry);
			_opponent.SetBehaviourById(CurrentLevel.Def.AiBehaviourPreset);
			_opponent.GetComponent<SportsmanCustomizationAI>().UpdateView();
			_opponent.UpdateOpenedActions();

			_player.GetComponent<SportsmanCustomization>().UpdateView();
			
			
			StartBattle();
		}

		public void StartFeatureTutorial(string scene)
		{
			if (string.IsNullOrEmpty(scene))
			{
				MessageBoxScreen.Show(
					"wip_label",
					"no_tutorial_for_move_available",
					"common_yes",
					null,
					() => { },
					null,
					() => { });
				return;
			}

			CurrentLevelId = scene;
			CurrentGameMode = GameMode.FeatureTutorial;
			SetBattleMode(_sharedLogicCore.Defs.LevelDefs.First(x => x.Id == scene).EventType);
			
			_opponent.SetGender(PlayerChar.Man);
			_opponent.ViewModel.Name = AINames.Localize(CurrentLevel.Def.SportsmanName, _sharedLogicCore.Context.PlayerIdentity.HomeCountry);
			_opponent.SetBehaviourById(CurrentLevel.Def.AiBehaviourPreset);
			_opponent.GetComponent<SportsmanCustomizationAI>().UpdateView();
			_opponent.UpdateOpenedActions();

			_player.GetComponent<SportsmanCustomization>().UpdateView();
			
			StartBattle();
		}

		public void StartMoveTutorial(string scene)
		{
			if (string.IsNullOrEmpty(scene))
			{
				MessageBoxScreen.Show(
					"wip_label",
					"no_tutorial_for_move_available",
					"common_yes",
					null,
					() => { },
					null,
					() => { });
				return;
			}

			CurrentLevelId = scene;
			CurrentGameMode = GameMode.LearnAction;
			SetBattleMode(_sharedLogicCore.Defs.LevelDefs.First(x => x.Id == scene).EventType);
			
			_opponent.SetGender(PlayerChar.Man);
			_opponent.ViewModel.Name = AINames.Localize(CurrentLevel.Def.SportsmanName, _sharedLogicCore.Context.PlayerIdentity.HomeCountry);
			_opponent.SetBehaviourById(CurrentLevel.Def.AiBehaviourPreset);
			_opponent.GetComponent<SportsmanCustomizationAI>().UpdateView();
			_opponent.UpdateOpenedActions();

			_player.GetComponent<SportsmanCustomization>().UpdateView();
			
			StartBattle();
		}

		public void StartFakePvP()
		{
			SetBattleMode(S.CampaignEventType.CampaignEventTypeRegular);

			_opponent.SetGender(PlayerChar.Man);
			_opponent.ViewModel.Name = CurrentLevel.Def.SportsmanName;
			_opponent.SetBehaviourById(CurrentLevel.Def.AiBehaviourPreset);
			_opponent.GetComponent<SportsmanCustomizationAI>().UpdateView();
			_opponent.UpdateOpenedActions();

			_player.GetComponent<SportsmanCustomization>().UpdateView();

			StartBattle();
		}
		
		public void StartMkBattle()
		{
			CurrentLevelId = _sharedLogicCore.Context.MkTowerModule.CurrentLevelId;
			CampaignLevelDef levelDef = _sharedLogicCore.Defs.LevelDefs.First(x => x.Id == CurrentLevelId);

			CurrentGameMode = GameMode.MkTower;
			SetBattleMode(levelDef.EventType);

			_opponent.SetGender(_player.GetGender());
			_opponent.ViewModel.Name = AINames.Localize(levelDef.SportsmanName, levelDef, _sharedLogicCore.Context.PlayerIdentity.HomeCountry);
			_opponent.SetBehaviourById(levelDef.AiBehaviourPreset);
			_opponent.GetComponent<SportsmanCustomizationAI>().UpdateView();
			_opponent.UpdateOpenedActions();

			StartBattle();
		}

		public void StartBattle()
		{
			_fencingStats.MenuPhaseEnd();
			_fencingStats.FightPhaseBegin();
			if (CurrentLevel.Def.CampaignSection == CampaignSection.CampaignSectionPVP)
			{
				if (!_pvpEnergyModel.CheckEnergy(CurrentLevel.Def.EnergyCost))
				{
					return;
				}
			}
			else if (CurrentLevel.Def.CampaignSection == CampaignSection.CampaignSectionMkTower)
			{
				if (!_mkEnergyModel.CheckEnergy(CurrentLevel.Def.EnergyCost))
				{
					return;
				}
			}
			else if (!_energyModel.CheckEnergy(CurrentLevel.Def.EnergyCost))
			{
				return;
			}

			if (Input.GetKey(KeyCode.LeftShift))
			{
				BattleMode = CampaignEventType.CampaignEventTypeDebug;
			}

            MasterAudio.FadeSoundGroupToVolume("MainMenuAmbient", 0, 0.3f, () => MasterAudio.StopAllOfSound("MainMenuAmbient"));

			if (CommonUtils.HasLoadingScreen(BattleMode))
			{
				MasterAudio.PlaySound("FightButton");
			}
			else
			{
				_cityGrid.SetCameraEnabled(false);
			}

		    LoadScene(CurrentLevel.Def.UnityScene, () =>
		    {
				if (!CommonUtils.HasLoadingScreen(BattleMode))
				{
					_Gui.Close<AppLoadingScreen>();
				}

				_cityGrid.SetVisible(false);
				bool noEnergyCost = CurrentLevel.Def.CampaignSection == CampaignSection.CampaignSectionMkTower;
				bool simpleEnergyType = CurrentLevel.Def.CampaignSection != CampaignSection.CampaignSectionPVP;
				_Gui.Hide<PlayerStatsScreen>();
				// The screens a fight starts from are hidden while it is on; its end shows them anew.
				_Gui.Hide<PvpScreen>(false);
				_Gui.Hide<CampaignMMXScreen>(false);
				_Gui.Hide<FixtureListScreen>(false);
				_Gui.Hide<PvpTournamentScreen>(false);
				_Gui.Hide<StylesGroupsScreen>(false);
		        ToBattle();

                if (!noEnergyCost)
				{
					if (simpleEnergyType)
					{
						_commandProcessor.ExecuteCommand(new CommandEnergySpend
						{
							Amount = CurrentLevel.Def.EnergyCost,
							EnergyType = EnergyType.EnergyTypeStandard
						}, null);
					}
					else
						_commandProcessor.ExecuteCommand(new CommandEnergySpend
						{
							Amount = CurrentLevel.Def.EnergyCost,
							EnergyType = EnergyType.EnergyTypePVP
						}, null);
				}

                _playerInputScreen = _Gui.Show<BattleInputContainerScreen>();
				_playerInputScreen.SetSuspend(true);
			}, CommonUtils.HasLoadingScreen(BattleMode));
		    _fencingStats.StartFightCampaignEvent(CurrentLevel.Id, CurrentLevel.EventState, IsPve);
		}
		
		private void InitRoundLogic()
		{
			switch (BattleMode)
			{
				case S.CampaignEventType.CampaignEventTypeRegular:
				case S.CampaignEventType.Volt:
					_roundLogic = new StandardRound(BattleMode);
					break;
				case S.CampaignEventType.CampaignEventTypeSabre:
					_roundLogic = new SabreRound(BattleMode);
					break;
				case S.CampaignEventType.CampaignEventTypeOneTouch:
					_roundLogic = new OneTouchRound(BattleMode);
					break;
				case S.CampaignEventType.CampaignEventTypeNonStop:
					_roundLogic = new NonStopRound(BattleMode);
					break;
				case S.CampaignEventType.CampaignEventTypeInfiniteHits:
					_roundLogic = new InfiniteHitsRound(BattleMode);
					break;
				case S.CampaignEventType.CampaignEventTypeSlideTap:
					_roundLogic = new SlideTapRound(BattleMode);
					break;
				case S.CampaignEventType.CampaignEventTypeDebug:
					_roundLogic = new DebugNoOpponentRound(BattleMode);
					break;
				case S.CampaignEventType.CampaignEventTypeTutorialDoublet:
					_roundLogic = new TutorialRoundDoublet(BattleMode);
					break;
				case S.CampaignEventType.CampaignEventTypeTutorialFeint:
					_roundLogic = new TutorialRoundFeint(BattleMode);
					break;
				case S.CampaignEventType.CampaignEventTypeTutorialVolt:
					_roundLogic = new TutorialRoundVolt(BattleMode);
					break;
				case S.CampaignEventType.CampaignEventTypeTutorialCounterTemp:
					_roundLogic = new TutorialRoundCounterTemp(BattleMode);
					break;
				case S.CampaignEventType.CampaignEventTypeTutorialRiposte:
					_roundLogic = new TutorialRoundRiposte(BattleMode);
					break;
				case S.CampaignEventType.CampaignEventTypeTutorialBeat:
					_roundLogic = new TutorialRoundBeat(BattleMode);
					break;
				case S.CampaignEventType.CampaignEventTypeTutorialBasics:
					_roundLogic = new TutorialRoundFightBasics(BattleMode);
					break;
				case S.CampaignEventType.CampaignEventTypeTutorialIntro:
					_roundLogic = new TutorialRoundIntro(BattleMode);
					break;
				case S.CampaignEventType.CampaignEventTypeTutorialFirstBattle:
					_roundLogic = new FirstBattleRound(BattleMode);
					break;
				case S.CampaignEventType.Boss:
					_roundLogic = new StandardRound(BattleMode);
					break;
                case S.CampaignEventType.CampaignEventTypeTutorialJab:
					_roundLogic = new TutorialRoundJab(BattleMode);
					break;
                case S.CampaignEventType.CampaignEventTypeTutorialLunge:
					_roundLogic = new TutorialRoundLunge(BattleMode);
					break;
                case S.CampaignEventType.CampaignEventTypeTutorialParry:
					_roundLogic = new TutorialRoundParry(BattleMode);
					break;
                case S.CampaignEventType.CampaignEventTypeTutorialFocus:
					_roundLogic = new TutorialRoundFocus(BattleMode);
					break;
                
				default:
					throw new ArgumentOutOfRangeException();
			}

			_roundLogic.OnRoundFinished += OnRoundFinished;
		}
		
		public void StartTraining()
		{
			LoadScene("TrainingHall_01", () =>
			                                       {
				                                       ToTraining();
													   ToMainMenu();
			                                       }, true);
		}
		
		private void OnDestroy()
		{
            BattleEventsLog.Dump();
		    if (_sharedLogicCore.Context.CampaignModule.OnPostBattleMessage != null)
                _sharedLogicCore.Context.CampaignModule.OnPostBattleMessage -= PostBattleMessage;

			if (_tutorialTracker != null)
			{
				_tutorialTracker.Dispose();
			}
		}
		
		public int FrameCount;

	    private TutorialInfoTracker _tutorialTracker;

		private void Update()
		{
			FrameCount++;
		}

        public bool RestartLevel()
        {
            if (!_energyModel.CheckEnergy(CurrentLevel.Def.EnergyCost))
            {
                return false;
            }

            _commandProcessor.ExecuteCommand(new CommandEnergySpend
            {
                Amount = CurrentLevel.Def.EnergyCost,
                EnergyType = EnergyType.EnergyTypeStandard
            }, null);
            _fadeEffect.OnFadeComplete += DoRestartLevel;
            _fadeEffect.FadeIn(0.50f);
            _fencingStats.StartFightCampaignEvent(CurrentLevel.Id, CurrentLevel.EventState, IsPve);
            return true;
        }

        private void DoRestartLevel()
        {
            _fadeEffect.OnFadeComplete -= DoRestartLevel;
            _fadeEffect.FadeOut(0.50f);
            
            CleanUp();

            RestartBattle();

            _playerInputScreen.InputScreen.UpdateInput();
        }

        public void SetFirstBattleTutorialDone()
        {
            OnFirstBattleTutorialDone();
            _Gui.Show<CampaignMMXScreen>(GuiScreenType.AdditionalBackground);
            _commandProcessor.ExecuteCommand(new CommandTutorInfoPassed
            {
                Flag = TutorialFlags.FirstFight
            }, null);

            _tutorialTracker = new TutorialInfoTracker();
            _cityGrid.AddCurrentCity();
            _cityGrid.SetVisible(true);
            _cityGrid.SetCitySky();
        }

        private void OnApplicationPause(bool pauseStatus)
		{
			if (!pauseStatus)
			{
                if (IsInFight && !_gamePause.IsPaused && !IsInPVPFight)
				{
					_gamePause.TogglePause();
					_Gui.Show<GamePauseScreen>(GuiScreenType.InGame);
				}
			}
		}

	    private CampaignLevelState _currentLevelState;
	    private string _currentLevelId;
	    private float _displayDPI;
	    private bool _isDebugMode;
    }
}
