/*
 * Wraps a caption, a description and two action strings as a queued notification shown on the
 * coach hint screen, and stores the same four strings in the container it serializes to. The base
 * Execute calls the empty SetData, then this class's own screen factory and setup, so the base
 * caption and button fields go unused here.
 */
using System;
using PestelLib.Localization;
using UnityEngine;

namespace Assets.Scripts.Fencing.NotificationsSystem.Notifications
{
    public class MessageBoxNotification : global::Fencing.FencingNotificationBase
    {
        private readonly string _caption;
        private readonly string _description;
        private readonly string _aAction;
        private readonly string _bAction;

        public MessageBoxNotification(string caption, string description, string aAction, string bAction)
        {
            _caption = caption;
            _description = description;
            _aAction = aAction;
            _bAction = bAction;
        }

        /// <summary>
        /// Empty because every value is set in the constructor and read straight from the private
        /// fields.
        /// </summary>
        protected override void SetData()
        {
        }

        protected override global::Fencing.MessageBoxScreen CreateMessageBoxScreen()
        {
            return global::Fencing.MessageBoxScreen.Show("CoachHintScreen");
        }

        protected override void SetupMessageBoxScreen(global::Fencing.MessageBoxScreen msgBox, Action onExecuted)
        {
            var msgWindow = msgBox.gameObject;
            // Only the last callback is given: it closes the window captured above through the
            // injected GUI, then reports completion.
            msgBox.Setup(_caption, _description, _aAction, _bAction, null, null, () =>
            {
                _gui.Close(msgWindow);
                onExecuted();
            });
        }

        /// <summary>
        /// The queue rebuilds a notification of this type from exactly these four container fields.
        /// </summary>
        public override object Serialize()
        {
            var container = new S.NotificationContainer
            {
                CommandMessgeBoxNotification = new S.CommandMessgeBoxNotification()
                {
                    Caption = _caption,
                    Description = _description,
                    AAction = _aAction,
                    BAction = _bAction
                }
            };

            return container;
        }
    }
}
