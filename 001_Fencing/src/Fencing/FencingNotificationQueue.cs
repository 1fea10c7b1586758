/*
 * Keeps pending notifications in the shared logic notification module and decides which one to
 * show on the current top screen. Adding serializes a notification into a container and runs it as
 * a command. Fetching walks the stored containers in order, rebuilds each into a notification
 * object and applies the boss-fight and style rules and the per-screen settings. It removes the
 * chosen entry by index through a command before returning it, and entries that do not fit the
 * current screen stay stored for a later call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Fencing.NotificationsSystem.Notifications;
using PestelLib;
using PestelLib.NotificationSystem;
using PestelLib.SharedLogic;
using PestelLib.SharedLogicClient;
using PestelLib.UI;
using S;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public class FencingNotificationQueue :  NotificationsQueue
    {
        private SharedLogicCore _sharedLogicCore;
        private CommandProcessor _commandProcessor;
        private NotificationSettings _notificationSettings;

        public FencingNotificationQueue(SharedLogicCore sharedLogicCore, CommandProcessor commandProcessor, NotificationSettings notificationSettings)
        {
            _sharedLogicCore = sharedLogicCore;
            _commandProcessor = commandProcessor;
            _notificationSettings = notificationSettings;
        }

        /// <summary>
        /// Nothing is kept locally: the serialized container goes to the command processor, and
        /// GetNotification reads the stored list back later.
        /// </summary>
        public override void AddNotification(INotificationBase notification)
        {
            _commandProcessor.ExecuteCommand(notification.Serialize());
        }

        public override INotificationBase GetNotification()
        {
            // find top screen
            var topScreen = UnityDI.ContainerHolder.Container.Resolve<Gui>().TopScreen;
            
            // The GUI is resolved on each call. With no top screen, nothing is returned and
            // nothing is removed.
            if (topScreen == null) return null;

            var notificationsData = _sharedLogicCore.Context.NotificationModule.GetNotifications();
            // Screens are matched by the runtime type name of the top screen, which is compared
            // with the names in the notification settings.
            var notification = GetFirstValidNotification(notificationsData, topScreen.GetType().Name);

            return notification;
        }

        /// <summary>
        /// Returns the first stored entry that yields a notification allowed on screenName and
        /// removes it at index i. When no entry qualifies it returns null, and the only entries
        /// removed are dropped entries for the current style.
        /// </summary>
        private INotificationBase GetFirstValidNotification(List<NotificationContainer> noficationContainer, string screenName)
        {
            for (int i = 0; i < noficationContainer.Count; i++)
            {
                // Entries are rebuilt in list order, so earlier entries are offered first.
                INotificationBase notification = GetNotification(noficationContainer[i]);
                // Containers that yield no notification are skipped and left in the list. This
                // covers quest and menu entries while a boss fight is available; an open-new-style
                // entry goes on to its own branch below when there is none.
                if (notification == null && (noficationContainer[i].CommanOpenNewStyle == null
                    || _sharedLogicCore.Context.CampaignModule.IsBossFightAvailable))
                {
                    continue;
                }

                // While a boss fight is available the style handling is skipped, and a non-null
                // notification goes straight to the screen filters.
                if (!_sharedLogicCore.Context.CampaignModule.IsBossFightAvailable)
                {
                    // An open-new-style entry for the style that is already current is dropped,
                    // and the entry that moves up into slot i is re-checked. An entry for any
                    // other style is removed and returned as a style-unlock notification straight
                    // away, without the screen filtering below.
                    while (noficationContainer[i].CommanOpenNewStyle != null)
                    {
                        bool haveNewStyles = false;
                        if (_sharedLogicCore.Context.StyleModule.CurrentStyle == noficationContainer[i].CommanOpenNewStyle.StyleId)
                        {
                            // Removal goes through a command, like every change to the stored
                            // list.
                            _commandProcessor.ExecuteCommand(new CommandRemoveNotificationToIndex { index = i });

                            if (i >= noficationContainer.Count)
                            {
                                return null;
                            }

                            haveNewStyles = true;
                            notification = GetNotification(noficationContainer[i]);
                        }

                        if (!haveNewStyles)
                        {
                            CommanOpenNewStyle data = noficationContainer[i].CommanOpenNewStyle;
                            _commandProcessor.ExecuteCommand(new CommandRemoveNotificationToIndex { index = i });
                            return new UnlockStyleNotification(data.StyleId);
                        }
                    }
                    // The entry that moved up after a dropped one yields no notification: it is skipped.
                    if (notification == null)
                    {
                        continue;
                    }
                }

                // A custom preset for the notification's type name overrides the general screen
                // list. Only the first matching preset counts, and the notification is shown only
                // on that preset's screens and skipped on all others.
                bool hasApropriatePreset = false;
                foreach (var preset in _notificationSettings.CustomPresets)
                {
                    if (preset.NotificationName == notification.GetType().Name)
                    {
                        foreach (var presetScreen in preset.Screens)
                        {
                            if (presetScreen == screenName)
                            {
                                _commandProcessor.ExecuteCommand(new CommandRemoveNotificationToIndex { index = i });
                                return notification;
                            }
                        }
                        hasApropriatePreset = true;
                        break;
                    }
                }
                // Example: a preset for QuestCompletedNotification lists only ClubScreen. On
                // CampaignMMXScreen the quest entry is skipped and stays stored; on ClubScreen it
                // is removed and returned.
                if (hasApropriatePreset) continue;

                // Without a preset, any screen in the general settings list accepts the
                // notification.
                foreach (var screen in _notificationSettings.Screens)
                {
                    if (screenName == screen)
                    {
                        _commandProcessor.ExecuteCommand(new CommandRemoveNotificationToIndex { index = i });
                        return notification;
                    }
                }

            }

            return null;
        }

        /// <summary>
        /// Rebuilds a notification from whichever command field is set in the container. The first
        /// eight checks are independent ifs, so when several of those fields are set the last match
        /// wins. From the banner check on, an else-if chain takes only one branch.
        /// </summary>
        private INotificationBase GetNotification(NotificationContainer noficationContainer)
        {
            INotificationBase notification = null;

            if (noficationContainer.CommandCustomizationUnlockNotification != null)
            {
                var data = noficationContainer.CommandCustomizationUnlockNotification;
                notification = new UnlockCustomizationNotification(data);
            }

            if (noficationContainer.CommandMoveUnlockNotification != null)
            {
                var data = noficationContainer.CommandMoveUnlockNotification;
                notification = new UnlockActionNotification(data.actionName, data.slotName);
            }

            if (noficationContainer.CommandWeaponUnlockNotification != null)
            {
                var data = noficationContainer.CommandWeaponUnlockNotification;
                notification = new UnlockWeaponNotification(data.weaponId);
            }

            if (noficationContainer.CommandPvpPrizeNotification != null)
            {
                var data = noficationContainer.CommandPvpPrizeNotification;
                notification = new PvpPrizeNotification(data.PvpTournamentStepId);
            }

            if (noficationContainer.CommandPvpNewTournamentNotification != null)
            {
                var data = noficationContainer.CommandPvpNewTournamentNotification;
                notification = new PvpChangeTournamentNotification(data.TournamentId);
            }

            if (noficationContainer.CommandStyleLevelUpNotification != null)
            {
                var data = noficationContainer.CommandStyleLevelUpNotification;
                notification = new StyleLevelUpNotification(data.StyleId);
            }

            if (noficationContainer.CommandClubMissionCompletedNotification != null)
            {
                var data = noficationContainer.CommandClubMissionCompletedNotification;
                notification = new ClubMissionCompletedNotification(data.MissionId);
            }

            if (noficationContainer.CommandClubGiveRevenue != null)
            {
                var data = noficationContainer.CommandClubGiveRevenue;
                notification = new ClubGiveRevenueNotification(data.MissionId, data.RevenueId);
            }

            // Banner is checked before tower, message box and message event, and the first of
            // these that is set is used.
            if (noficationContainer.CommandOpenNewBanner != null)
            {
                var data = noficationContainer.CommandOpenNewBanner;
                notification = new UnlockBannerNotification(data.BannerId);
            }

            else if(noficationContainer.CommandMkTowerNotification != null)
            {
                var data = noficationContainer.CommandMkTowerNotification;
                notification = new MkTowerNotification(data.TowerMessage);
            }

            else if (noficationContainer.CommandMessgeBoxNotification != null)
            {
                var data = noficationContainer.CommandMessgeBoxNotification;
                notification = new MessageBoxNotification(data.Caption, data.Description, data.AAction, data.BAction);
            }
            else if (noficationContainer.CommandMessageBoxEventNotification != null)
            {
                var data = noficationContainer.CommandMessageBoxEventNotification;
                notification = new MessageEventNotification(data.MessageId,data.NotificationMessageType, data.GameResult, data.ModelId);
            }

            else if (!_sharedLogicCore.Context.CampaignModule.IsBossFightAvailable)
            {
                // Quest and menu unlock entries yield null while a boss fight is available, so
                // GetFirstValidNotification skips them and they stay stored.
                if (noficationContainer.CommandQuestNotification != null)
                {
                    var data = noficationContainer.CommandQuestNotification;
                    notification = new QuestCompletedNotification(data.QuestId);
                }

                else if (noficationContainer.CommandMenuUnlockNotification != null)
                {
                    var data = noficationContainer.CommandMenuUnlockNotification;
                    notification = new UnlockMenuNotification(data.menuId);
                }
            }


            // The open-new-style field has no branch here, so such an entry returns null unless
            // another field is set; GetFirstValidNotification handles it separately.
            return notification;
        }
    }
}
