/*
 * Creates a new DI container, publishes it through ContainerHolder, and fills it with every
 * service the game resolves later. Registrations come in several kinds: scene singletons, lookups
 * by Unity tag (including a Player set and an Opponent set of components), named energy models,
 * one eagerly built instance, and lazy factories for plain objects. Each factory builds its object
 * on first resolve, injects it through the global container and caches it in a static field. This
 * task must run before any task that calls BuildUp or Resolve.
 */
using System;
using PestelLib.ClientConfig;
using PestelLib.Localization;
using PestelLib.ServerClientUtils;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogicClient;
using PestelLib.TaskQueueLib;

namespace Fencing
{
	public class TaskInitDependencyInjection : Task
	{
		/// <summary>
		/// These statics outlive any single container, so once a factory has built its object, a
		/// container made by a later Run returns that same instance.
		/// </summary>
		private static CommandProcessorEventHandler _commandProcessorEventHandler;
		private static RequestQueue _requestQueue;
		private static LocalizationData _localizationData;
		private static AINames _aiNames;
		private static Config config = null;

		public override void Run ()
		{
			var container = new UnityDI.Container ();
			// The container is published before anything is registered because the factory lambdas
			// resolve through ContainerHolder.Container rather than the local variable.
			UnityDI.ContainerHolder.Container = container;
			container.RegisterUnitySingleton<DefinitionsComponent> ();
			// Definitions are not stored. Each resolve goes through the DefinitionsComponent
			// singleton and returns its current Defs.
			container.RegisterCustom<Definitions> (() => UnityDI.ContainerHolder.Container.Resolve<DefinitionsComponent> ().Defs);

			container.RegisterUnityTag<UnityEngine.EventSystems.EventSystem> ("EventSystem");
			container.RegisterUnityTag<ArenaEffectsController> ("ArenaEffectsController");
			container.RegisterUnityTag<ArenaStartPosController> ("ArenaStartPosController");
			container.RegisterUnityTag<BattleEffectsController> ("BattleEffectsController");
			container.RegisterUnityTag<CutsceneController> ("CutsceneController");
			container.RegisterUnityTag<FightingCameraSelector> ("FightingCameraSelector");
			container.RegisterUnityTag<ArenaTrackPreset> ("ArenaTrackPreset");
			container.RegisterUnityTag<Initializer> ("Initializer");
			container.RegisterUnityTag<BlurOptimized> ("BlurOptimized");
			container.RegisterUnityTag<TrainingBBMediator> ("TrainingBBMediator");
			container.RegisterUnitySingleton<AISettingsPresetHolder> ();
			container.RegisterUnitySingleton<BattleActionsSequencePreset> ();
			container.RegisterUnitySingleton<FadeEffect>();
			container.RegisterUnitySingleton<Fencing.AttackMovesData.MovesAnimationDataContainer> ();
			container.RegisterUnitySingleton<AdsManager> ();

			container.RegisterUnitySingleton<PestelLib.UI.Gui>();

			container.RegisterUnityTag<CustomizationFlags>("Flags");
			// The same component types are registered twice, with "Player" and "Opponent" tags.
			// TaskMakePlayers sets these tags on the two sportsmen it creates.
			container.RegisterUnityTag<Player>("Player", "Player");
			container.RegisterUnityTag<AISportsman>("Player", "Player");
			container.RegisterUnityTag<SportsmanCustomizationBase> ("Player", "Player");
			container.RegisterUnityTag<PlayerAttack> ("Player", "Player");
			container.RegisterUnityTag<SportsmanConstructor> ("Player", "Player");
			container.RegisterUnityTag<UnityEngine.Transform> ("Player", "Player");
			container.RegisterUnityTag<Damager> ("Player", "Player");
			container.RegisterUnityTag<MovesAnimationDataDispatcher> ("Player", "Player");

			container.RegisterUnityTag<AISportsman> ("Opponent", "Opponent");
			container.RegisterUnityTag<SportsmanCustomizationAI> ("Opponent", "Opponent");
			container.RegisterUnityTag<SportsmanConstructor> ("Opponent", "Opponent");
			container.RegisterUnityTag<UnityEngine.Transform> ("Opponent", "Opponent");
			container.RegisterUnityTag<PlayerAttack> ("Opponent", "Opponent");
			container.RegisterUnityTag<Damager> ("Opponent", "Opponent");
			container.RegisterUnityTag<MovesAnimationDataDispatcher> ("Opponent", "Opponent");

			container.RegisterUnitySingleton<NotificationSettings> ();
			container.RegisterUnitySingleton<Money> ();
            // These energy models are registered under names, so consumers must ask for the same
            // name, as TaskInitScene does with [Dependency("StandardEnergy")] and the others.
            container.RegisterUnitySingleton<ValbeVo.EnergyModel>("StandardEnergy");
			container.RegisterUnitySingleton<ValbeVo.PVPEnergyModel>("PVPEnergy");
            container.RegisterUnitySingleton<MkEnergyModel>("MkEnergy");
            container.RegisterUnitySingleton<AdvertisementEnergyModel>("AdvertisementEnergy");
            container.RegisterUnitySingleton<ValbeVo.Rating> ();
			container.RegisterUnitySingleton<GameBBMediator> ();
			container.RegisterUnitySingleton<BattleSettings> ();
			
			container.RegisterUnityTag<UnityEngine.Transform> ("HudLabels");
			container.RegisterUnityTag<DynamicCamera> ("MainCamera");
			container.RegisterUnityTag<UnityEngine.Camera> ("MainCamera");
			container.RegisterUnityTag<IntroCamera> ("IntroCamera");
			container.RegisterUnitySingleton<SportsmenRoom> ();
			container.RegisterUnitySingleton<UiData.SwipeInput> ();
			container.RegisterUnitySingleton<CameraStack> ();
			container.RegisterUnitySingleton<CommandProcessor> ();
			container.RegisterUnitySingleton<PestelLib.Replay.ReplayManager> ();
			container.RegisterUnitySingleton<ReplayCameraController> ();
			container.RegisterUnitySingleton<GamePause> ();
			container.RegisterUnitySingleton<PestelLib.Replay.ReplayableEventsQueue> ();
			container.RegisterUnitySingleton<PestelLib.Utils.UpdateProvider> ();
			container.RegisterUnitySingleton<PestelLib.Utils.UnityEventsProvider> ();
			// The projector is registered as a resource under the name "ShadowProjector" rather
			// than as a tagged scene object.
			container.RegisterUnityResource<UnityEngine.Projector> ("ShadowProjector");
			container.RegisterUnitySingleton<DarkTonic.MasterAudio.MasterAudio> ();
			container.RegisterUnitySingleton<PestelLib.ServerClientUtils.SharedTime> ();
			container.RegisterUnitySingleton<FencingNotificationManager> ();
			container.RegisterUnitySingleton<FacebookIntegration.FacebookApiRequestQueue> ();
			container.RegisterUnitySingleton<CustomButtonManager> ();
			container.RegisterUnitySingleton<FacebookFriendProfileHolder> ();
			container.RegisterUnitySingleton<FacebookIntegration.FacebookLogin> ();

			container.RegisterUnitySingleton<PlayGamesIntegration.PlayGamesController>();
			container.RegisterUnitySingleton<QuestStateStorage> ();
			container.RegisterUnitySingleton<FixtureListDataContainer> ();
			container.RegisterUnitySingleton<CityGrid> ();
			container.RegisterUnitySingleton<QuestEventsProcessor> ();
			container.RegisterUnitySingleton<AILogicHolder> ();

			container.RegisterUnitySingleton<PestelLib.QualitySwitcher.QualitySettingsManager>();
			container.RegisterUnitySingleton<PestelLib.ObjectsPool.PoolManager>();
			container.RegisterUnitySingleton<TutorialInfoDispatcher>();
			container.RegisterUnitySingleton<ActionTutorialNotificationController>();
			container.RegisterUnitySingleton<CustomizationDataStorage>();
			container.RegisterUnitySingleton<UIVolumeControl> ();
			container.RegisterUnitySingleton<AchievementsHolder> ();
			container.RegisterUnitySingleton<MRGS> ();
            container.RegisterUnitySingleton<PushNotificationsTracker>();

            // IBilling has no instance of its own. Each resolve returns the Billing property of
            // the MRGS singleton.
            container.RegisterCustom<Billing.IBilling>(() => UnityDI.ContainerHolder.Container.Resolve<MRGS>().Billing);

            container.RegisterUnitySingleton<SyncBlocker> ();
            container.RegisterUnitySingleton<NetworkState> ();
            container.RegisterUnitySingleton<PvpConnectionChecker>();
			// Unlike the lazy factories below, this service is created right away and the
			// container only hands out the instance.
			var actionQueueService = new ActionQueueService();
			container.RegisterInstance(actionQueueService);
			container.RegisterUnitySingleton<MyTrackerFencingStats>();
			// Requests for the IFencingStats interface are served by the FencingStats singleton,
			// which is how TaskInitScene gets it.
			container.RegisterUnitySingleton<IFencingStats, FencingStats>();

		    SharedConfig sharedConfig = new SharedConfig();
            // The Config is built on first resolve with a fixed config name. It is injected after
            // construction and then cached in the static field for every later resolve.
            container.RegisterCustom (() => {
                if (config == null) {
                    string configName = "configAndroidRelease";
                    config = new Config (configName);
                    UnityDI.ContainerHolder.Container.BuildUp (config);
                }
                return config;
            });
			// Each factory's registered type is inferred from its lambda's return type, so the
			// static field's type decides what type it serves.
			container.RegisterCustom (() => {
				if (_commandProcessorEventHandler == null) {
					_commandProcessorEventHandler = new CommandProcessorEventHandler ();
					UnityDI.ContainerHolder.Container.BuildUp (_commandProcessorEventHandler);
				}
				return _commandProcessorEventHandler;
			});
			// Every consumer shares this one RequestQueue, which is why handlers added by
			// TaskInitRequestQueue and TaskInitPlayerState fire for each other's requests.
			container.RegisterCustom(() => {
				if(_requestQueue == null) {
					_requestQueue = new RequestQueue();
					UnityDI.ContainerHolder.Container.BuildUp (_requestQueue);
				}
				return _requestQueue;
			});
			container.RegisterCustom (() => {
				if (_localizationData == null) {
					_localizationData = new LocalizationData ();
					UnityDI.ContainerHolder.Container.BuildUp(_localizationData);
				}
				return _localizationData;
			});
			container.RegisterCustom (() => {
				if (_aiNames == null) {
					_aiNames = new AINames ();
					UnityDI.ContainerHolder.Container.BuildUp(_aiNames);
				}
				return _aiNames;
			});
            OnComplete(this);
		}
	}
}
