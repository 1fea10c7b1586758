/*
 * Hooks a failure handler onto the shared request queue during startup and then completes at once,
 * so the handler stays attached for requests sent later. Each failed response is routed by its
 * response code to one of three dialogs: a generic no-response error that carries the exception
 * text, a critical hash-mismatch error, or a wrong-version prompt that opens the store page. The
 * hash-mismatch path also rebuilds the current state as JSON, sets the standard timescale to zero
 * and reads the command log.
 */
using System;
using Fencing;
using PestelLib.ClientConfig;
using PestelLib.Localization;
using PestelLib.SharedLogicClient;
using PestelLib.TaskQueueLib;
using UnityDI;
using PestelLib.ServerClientUtils;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogic;
using PestelLib.Utils;
using PestelLib.FencingSerialization;
using Newtonsoft.Json;
using S;

namespace Assets.Scripts.Fencing.Initialization
{
    public class TaskInitRequestQueue : Task
    {
        [Dependency]
        private RequestQueue _requestQueue;
        [Dependency]
        private LocalizationData _localization;
        [Dependency]
        private Config _config;

        public override void Run()
        {
            ContainerHolder.Container.BuildUp(this);
            // The handler is attached before OnComplete, so requests sent by later tasks such as
            // the player state load already report failures here.
            _requestQueue.OnFailed += OnFailedRequest;
            OnComplete(this);
        }

        private void OnFailedRequest(Response response, Exception exception)
        {
            // Response codes other than these three fall through and show nothing.
            switch (response.ResponseCode)
            {
                case ResponseCode.NoResponse:
                    ShowNoResponse(exception);
                    break;
                case ResponseCode.HashCheckMismatch:
                    HashCheckMismatch(exception);
                    break;
                case ResponseCode.WrongVersion:
                    ShowOldVersionDialog();
                    break;
            }
        }

        private void ShowNoResponse(Exception exception)
        {
            var window = MessageBoxScreen.ShowError("system_error_caption", "system_error_no_server_response");
            // The localized caption and text come from keys, and the raw exception message is
            // added below them as extra detail.
            window.SetComplexDescription(exception.Message);
        }

        private void HashCheckMismatch(Exception exception)
        {
            MessageBoxScreen.ShowError("system_error_critical", exception.Message);

            var sharedLogic = ContainerHolder.Container.Resolve<SharedLogicCore>();
            var ss = FencingSerializer.Deserialize<SportsmanState>(sharedLogic.SerializedState);
            string stateJson = JsonConvert.SerializeObject(ss);

            // A zero timescale for the standard time type freezes time-driven logic while the
            // critical error is shown.
            TimeSwitcher.SetTimescale(TimeSwitcher.TimeType.Standard, 0.0f);
            CommandProcessor processor = ContainerHolder.Container.Resolve<CommandProcessor>();
            string log = processor.GetCommandLog();
        }

        private void ShowOldVersionDialog()
        {
            // iOS gets its own description key and every other platform gets the Android text, but
            // both dialogs open the same market URI.
            if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
                MessageBoxScreen.ShowError("system_error_wrong_version_caption", "system_error_wrong_version_ios", "system_error_wrong_version_update", null, () =>
                {
                    UnityEngine.Application.OpenURL(GameReferences.MarketUri);
                });
            else
                MessageBoxScreen.ShowError("system_error_wrong_version_caption", "system_error_wrong_version_android", "system_error_wrong_version_update", null, () =>
                {
                    UnityEngine.Application.OpenURL(GameReferences.MarketUri);
                });
        }
    }
}
