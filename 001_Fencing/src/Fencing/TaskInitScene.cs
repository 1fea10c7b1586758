/*
 * Injects a long list of services into its own fields, which resolves each of them through the
 * container at this point in startup even though Run uses none of them afterwards. It then adds a
 * CameraStackNode to the object named "Main Camera" and marks it to activate on start, initializes
 * DOTween, and completes.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using PestelLib.ClientConfig;
using PestelLib.Localization;
using PestelLib.ObjectsPool;
using PestelLib.QualitySwitcher;
using PestelLib.TaskQueueLib;
using UnityDI;
using UnityEngine;

namespace Fencing
{
	public class TaskInitScene : Task
	{
		[Dependency]
		private LocalizationData _localization;
		[Dependency]
		private GameBBMediator _gameBbMediator;
		[Dependency]
		private MasterAudio _masterAudio;
		[Dependency]
		private ArenaEffectsController _effectsController;
		[Dependency]
		private CameraStack _stack;
		[Dependency]
		private ReplayCameraController _replayCameraController;
		[Dependency]
		private CommandProcessorEventHandler _commandProcessorEventHandler;
		[Dependency]
		private QualitySettingsManager _qualitySettingsManager;
		[Dependency]
		private PoolManager _poolManager;
		[Dependency]
		private CameraStack _cameraStack;
        /// <summary>
        /// These named fields must use exactly the names given to the energy models when they were
        /// registered in TaskInitDependencyInjection.
        /// </summary>
        [Dependency("StandardEnergy")]
        private ValbeVo.EnergyModel _energyModel;
        [Dependency("PVPEnergy")]
        private ValbeVo.PVPEnergyModel _PVPEnergyModel;
        [Dependency("MkEnergy")]
        private MkEnergyModel _MkEnergyModel;
        [Dependency("AdvertisementEnergy")]
        private AdvertisementEnergyModel _advertisementEnergyModel;
        [Dependency]
        private QuestStateStorage _questStateStorage;
		[Dependency]
		private QuestEventsProcessor _questEventsProcessor;
		[Dependency]
		private UIVolumeControl _uiVolumeControl;
		[Dependency]
		private AINames _aiNames;
		[Dependency]
		private MRGS _mrgs;
        [Dependency]
        private ConnectionChecker _connectionChecker;
		[Dependency]
		private IFencingStats _fencingStats;
		[Dependency]
		private PvpConnectionChecker _pvpConnectionChecker;

		public override void Run()
        {
			ContainerHolder.Container.BuildUp(this);
			
			// GameObject.Find returns null when no active object is named "Main Camera", and
			// AddComponent would then throw.
			var cameraStackNode = GameObject.Find("Main Camera").AddComponent<CameraStackNode>();
            cameraStackNode._activateOnStart = true;

            DOTween.Init();

            OnComplete(this);
		}
	}
}
