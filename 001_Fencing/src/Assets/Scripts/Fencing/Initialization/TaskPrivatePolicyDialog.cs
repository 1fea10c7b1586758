/*
 * Runs as a startup queue task that gates progress on the privacy policy. If the LisenceInfo
 * tutorial step is already passed, it logs the approval to the server and completes at once.
 * Otherwise it opens a message box whose accept button records the step through a command and only
 * then completes the task, so the queue waits on the player.
 */
using PestelLib.TaskQueueLib;
using PestelLib.UI;
using UnityDI;
using UnityEngine;
using Fencing;
using PestelLib.SharedLogicClient;
using PestelLib.ServerClientUtils;
using PestelLib.SharedLogic;

namespace Assets.Scripts.Fencing.Initialization
{
    public class TaskPrivatePolicyDialog : Task
    {
        [Dependency]
        private SharedLogicCore _sharedLogicCore;

        [Dependency]
        private RequestQueue _requestQueue;

        [Dependency]
        private PestelLib.UI.Gui _gui;

        [Dependency]
        private PestelLib.SharedLogicClient.CommandProcessor _commandProcessor;

        private GameObject _msgBox;

        public override void Run()
        {
            // The injected fields used below are null until this runs.
            ContainerHolder.Container.BuildUp(this);

            var needRequest = this.SendPolicyApprovalMessage();

            if (needRequest)
            {
                var temp = MessageBoxScreen.Show("MessageBoxScreen");
                temp.IsAutoHide = false;
                // AcceptPolicy closes the box itself through this stored object, since auto-hide
                // is turned off above.
                this._msgBox = temp.gameObject;

                temp.Setup(
                    "policy_message_box_caption",
                    "policy_message_box_desc",
                    "policy_more_info",
                    "policy_accept",
                    ShowMoreInfo,
                    AcceptPolicy,
                    null);            
            }

            else
            {
                // The step is already passed, so no dialog is shown and the task finishes within
                // Run.
                this.OnComplete(this);
            }
        }

        /// <summary>
        /// Returns true (dialog needed) only when the step is not yet passed. On a passed step it
        /// also sends AddPolicyLog as a side effect and ignores the response.
        /// </summary>
        private bool SendPolicyApprovalMessage()
        {
            bool tutorialStepPassed = this._sharedLogicCore.Context.TutorialModule.IsStepPassed(S.TutorialFlags.LisenceInfo);

            if (tutorialStepPassed)
            {
                this._requestQueue.SendRequest(
                    new S.Request
                    {
                        AddPolicyLog = new S.AddPolicyLog()
                    },
                    (response, collection) => { },
                    null);
            }

            return !tutorialStepPassed;
        }

        private void ShowMoreInfo()
        {
            Application.OpenURL("http://static.sportfed.example/uploads/privacy-policy.pdf");
        }

        private void AcceptPolicy()
        {
            this._gui.Close(_msgBox);

            // Marks the step passed, so later runs of this task take the no-dialog branch and send
            // the policy log instead.
            this._commandProcessor.ExecuteCommand(new S.CommandTutorInfoPassed() { Flag = S.TutorialFlags.LisenceInfo }, null);

            this.OnComplete(this);
        }
    }
}
