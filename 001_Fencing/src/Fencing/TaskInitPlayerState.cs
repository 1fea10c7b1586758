/*
 * Chooses the player state the game starts with and turns it into the shared logic core. The local
 * save is read from disk, checked against a CRC stored in PlayerPrefs, and replaced by the backup
 * or by a default state when needed. In offline mode, or after a connection problem, the local
 * state is used as it is. Otherwise the local bytes go to the server in an init request, and the
 * returned state is reconciled with the local one using command serial numbers and counts of
 * passed levels, possibly by asking the player. The chosen state is registered in the container,
 * and completion is reported after a short coroutine delay.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using PestelLib.ClientConfig;
using PestelLib.FencingSerialization;
using PestelLib.Localization;
using PestelLib.ServerClientUtils;
using PestelLib.ServerShared;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogicBase;
using PestelLib.TaskQueueLib;
using PestelLib.UI;
using PestelLib.Utils;
using S;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public class TaskInitPlayerState : Task
    {
        /// <summary>
        /// If the "SaveVersion" value in PlayerPrefs differs from this number, SaveFileExist is
        /// false and the save on disk is ignored in favour of a default state.
        /// </summary>
        public const int SaveVersion = 45;

        [Dependency]
        private NetworkState _networkState;
        [Dependency]
        private DefinitionsComponent _defs;
        [Dependency]
        private Config _config;
        [Dependency]
        private RequestQueue _requestQueue;
        [Dependency]
        private UpdateProvider _updateProvider;
        [Dependency]
        private UnityEventsProvider _unityEventsProvider;
        [Dependency]
        private Gui _gui;
        [Dependency]
        private LocalizationData _localizationData;

        public static string SavePathBak
        {
            get
            {
                return SavePath + ".bak";
            }
        }

        private WWW _loader;
        private MessageBoxScreen _errorWindow;
        private SportsmanState localState;
        private byte[] remoteStateBytes;
        private SportsmanState remoteState;
        private SportsmanState actualState;
        private byte [] _localStateBytes;

        public override void Run()
        {
            ContainerHolder.Container.BuildUp(this);
            LoadLocalState();
            // The handler is attached before the init request goes out, so a connection problem
            // falls back to the local state. SendOnComplete removes it again.
            _requestQueue.OnConnectionProblem += OnConnectionProblem;
            if (_networkState.OfflineMode)
            {
                actualState = localState;
                InitSharedLogic();
            }
            else
            {
                LoadRemoteState();
            }
        }

        private void OnConnectionProblem(Response response, Exception exception)
        {
            actualState = localState;
            InitSharedLogic();
        }

        private void LoadLocalState()
        {
            if (SaveFileExist)
            {
                _localStateBytes = File.ReadAllBytes(SavePath);
                uint calculatedCrc = Crc32.Compute(_localStateBytes);
                // A stored CRC of 0 counts as "no checksum recorded", so the comparison below is
                // skipped.
                uint savedCrc = (uint)PlayerPrefsCached.GetInt("SaveCRC");

                // The backup is read only when a CRC was recorded, does not match, and the .bak
                // file exists. Otherwise the current bytes are deserialized as they are.
                if (savedCrc != 0 && calculatedCrc != savedCrc && File.Exists(SavePathBak))
                {
                    Debug.LogError(string.Format("Save corrupted: loaded CRC {0}; player prefs CRC {1}", calculatedCrc, savedCrc));
                    _localStateBytes = File.ReadAllBytes(SavePathBak);
                }

                localState = FencingSerializer.Deserialize<SportsmanState>(_localStateBytes);
            }
            else
            {
                // With no usable save, every PlayerPrefs key is wiped (including SaveCRC and
                // SaveVersion), and a default state is built with -1 as its second argument.
                PlayerPrefs.DeleteAll();
                localState = DefaultState.CreateDefaultState(_defs.Defs, -1);
            }
        }

        private void LoadRemoteState()
        {
            SendInitRequest();
        }

        private void SendInitRequest()
        {
            // When no save was loaded, _localStateBytes is still null and is sent that way.
            _requestQueue.SendRequest(
                new Request
                {
                    InitRequest = new InitRequest
                    {
                        State = _localStateBytes
                    }
                },
                OnRemoteStateLoaded
            );
        }

        /// <summary>
        /// Equal serial numbers mean the server state is taken. Different serials with equal
        /// passed-level counts go to the higher serial. A higher local serial forces local. A
        /// higher remote serial with a different count asks the player. For example, local serial
        /// 10 with 3 passed levels against remote serial 12 with 5 passed shows the dialog filled
        /// with 5 and 3.
        /// </summary>
        private void OnRemoteStateLoaded(Response r, DataCollection container)
        {
            remoteStateBytes = container.Data;
            remoteState = FencingSerializer.Deserialize<SportsmanState>(remoteStateBytes);

            long calculatedLocal = CalculateStateValue(localState);
            long calculatedRemote = CalculateStateValue(remoteState);

            if (localState.CommandSerialNumber == remoteState.CommandSerialNumber)
            {
                actualState = remoteState;
				InitSharedLogic();
                return;
            }

            if (localState.CommandSerialNumber != remoteState.CommandSerialNumber
                && calculatedLocal == calculatedRemote)
            {
                if (localState.CommandSerialNumber > remoteState.CommandSerialNumber)
                {
                    ForceLocalState();
                }
                else
                {
                    ForceRemoteState();
                }
                return;
            }

            if (localState.CommandSerialNumber > remoteState.CommandSerialNumber)
            {
                ForceLocalState();
                return;
            }

            if (localState.CommandSerialNumber < remoteState.CommandSerialNumber)
            {
                // The remote count is passed before the local one, so the localized text must use
                // its placeholders in that order.
                var descriptionKey = string.Format(_localizationData.Get("init_progress_replace_description"), calculatedRemote,
                            calculatedLocal);
                MessageBoxScreen.Show(
                    "init_progress_replace_caption",
                    descriptionKey,
                    "init_progress_replace_force_remote",
                    "init_progress_replace_force_local",
                    ForceRemoteState,
                    ForceLocalState
                );
            }
        }

        /// <summary>
        /// The progress value is the number of levels whose EventState is Passed. It is shown to
        /// the player and used as a tie check in reconciliation.
        /// </summary>
        public static long CalculateStateValue(SportsmanState sportsmanState)
        {
            return sportsmanState.Levels.Count(x => x.EventState == EventState.Passed);
        }

        private void InitSharedLogic()
        {
            MakeSharedLogic(actualState);
            // Completion is deferred to a coroutine on the update provider rather than reported
            // synchronously.
            _updateProvider.StartCoroutine(SendOnComplete());
        }

        private void ForceLocalState()
        {
            actualState = localState;
            // The replace request's callback does nothing, and initialization continues without
            // waiting for the server's answer.
            _requestQueue.SendRequest(
                new Request
                {
                    ReplaceStateRequest = new ReplaceStateRequest
                    {
                        State = FencingSerializer.Serialize(actualState)
                    }
                },
                (
                    resp,
                    data
                ) => { }
            );
            InitSharedLogic();
        }

        private void ForceRemoteState()
        {
            actualState = remoteState;
            // The remote bytes overwrite the local save file before shared logic is built from
            // them.
            File.WriteAllBytes(SavePath, remoteStateBytes);
            InitSharedLogic();
        }

        public static bool SaveFileExist
        {
            get
            {
                return
                    PlayerPrefsCached.GetInt("SaveVersion") == SaveVersion
                    && File.Exists(SavePath);
            }
        }

        public static string SavePath
        {
            get
            {
                string savePath = Application.persistentDataPath + "/saveRealtime.bin";
                return savePath;
            }
        }

        private void MakeSharedLogic(SportsmanState state)
        {
            // The optimized definition collections are filled before SharedLogicCore is built over
            // the definitions.
            _defs.Defs.PopulateOptimizedCollections();

            var sharedLogic = new SharedLogicCore(state, _defs.Defs);
            sharedLogic.OnLogMessage += m => { };
            // The core is registered both as itself and as ISharedLogic, so either type resolves
            // to the same object. TaskInitRequestQueue resolves it as SharedLogicCore.
            ContainerHolder.Container.RegisterInstance(sharedLogic);
            ContainerHolder.Container.RegisterInstance<ISharedLogic>(sharedLogic);
        }

        private IEnumerator SendOnComplete()
        {
            // Waits 0.1 seconds, then closes the error window if one is set.
            yield return new WaitForSeconds(0.1f);
            if (_errorWindow != null)
            {
                _gui.Close(_errorWindow.gameObject);
            }
            // Unsubscribing stops later connection problems from resetting the state after
            // startup.
            _requestQueue.OnConnectionProblem -= OnConnectionProblem;
            OnComplete(this);
        }
    }
}
