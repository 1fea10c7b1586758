/*
 * Listens to three shared-logic events. For each event it finds the matching definitions and
 * queues notifications with the NotificationManager. The constructor fills the Dependency field
 * through the container before it subscribes, so SharedLogicCore must already be registered.
 * Dispose removes the same three handlers, and a factory that is not disposed keeps receiving
 * events. Every lookup scans the definition lists again each time an event fires.
 */
using System;
using System.Linq;
using Assets.Scripts.Fencing.NotificationsSystem.Notifications;
using PestelLib.NotificationSystem;
using PestelLib.SharedLogic;
using UnityDI;

namespace Fencing
{
    /// <summary>
    /// Turns unlocks into queued notifications. An opened locker gives what it kept closed: styles,
    /// banners, menu entries, weapons, and the outfit parts of the player's gender (one notification
    /// for all of them); a property got gives the actions that need it; a style group levelled up
    /// gives its next style. Dispose unsubscribes.
    /// </summary>
    public class UnlockNotificationFactory : IDisposable
    {
        [Dependency] private SharedLogicCore _sharedLogicCore;
        private readonly NotificationManager _notificationManager;
        private readonly GameBBMediator _gameMediator;

        public UnlockNotificationFactory(NotificationManager notificationManager, GameBBMediator gameMediator)
        {
            // BuildUp comes first because the subscriptions below read _sharedLogicCore, and only
            // the container sets that field.
            ContainerHolder.Container.BuildUp(this);
            _notificationManager = notificationManager;
            _gameMediator = gameMediator;

            _sharedLogicCore.Context.LockerModule.OnLockerUnlocked += OnLockerUnlocked;
            _sharedLogicCore.Context.PropertyModule.OnGotProperty += OnGotProperty;
            _sharedLogicCore.Context.StyleModule.OnStyleLevelUp += OnStyleLevelUp;
        }

        private void OnLockerUnlocked(string lockerId)
        {
            var defs = _sharedLogicCore.Defs;
            // Each matching style, banner, menu button and weapon gets a notification of its own,
            // queued in that order. A locker that closes none of them queues nothing from these
            // loops.
            foreach (var style in defs.Styles.Where(x => x.LockerId == lockerId))
            {
                _notificationManager.AddNotification(new UnlockStyleNotification(style));
            }
            foreach (var banner in defs.Banners.Where(x => x.LockerId == lockerId))
            {
                _notificationManager.AddNotification(new UnlockBannerNotification(banner));
            }
            foreach (var menu in defs.MenuButtons.Where(x => x.LockerId == lockerId))
            {
                _notificationManager.AddNotification(new UnlockMenuNotification(menu.Id));
            }
            foreach (var weapon in defs.WeaponDefs.Where(x => x.LockerId == lockerId))
            {
                _notificationManager.AddNotification(new UnlockWeaponNotification(weapon.Id));
            }
            // Parts are merged: the first matching part creates the notification and later ones
            // are added to it. Ten parts behind one locker give one notification, and no part of
            // the player's gender gives none.
            UnlockCustomizationNotification parts = null;
            // The gender is read from the player at the moment of the unlock, so parts of the
            // other gender are skipped.
            foreach (var part in defs.CustomizationDefs.Where(x => x.LockerId == lockerId && x.Gender == _gameMediator.Player.GetGender()))
            {
                if (parts == null)
                {
                    parts = new UnlockCustomizationNotification(part);
                }
                else
                {
                    parts.AddCustomizationPart(part);
                }
            }
            if (parts != null)
            {
                _notificationManager.AddNotification(parts);
            }
        }

        private void OnGotProperty(string propertyId)
        {
            // Every action whose PropertyId equals the one just got is announced, with one
            // notification each.
            foreach (var action in _sharedLogicCore.Defs.ActionDefs.Where(x => x.PropertyId == propertyId))
            {
                _notificationManager.AddNotification(new UnlockActionNotification(action));
            }
        }

        private void OnStyleLevelUp(string styleId)
        {
            _notificationManager.AddNotification(new StyleLevelUpNotification(styleId));
        }

        public void Dispose()
        {
            _sharedLogicCore.Context.LockerModule.OnLockerUnlocked -= OnLockerUnlocked;
            _sharedLogicCore.Context.PropertyModule.OnGotProperty -= OnGotProperty;
            _sharedLogicCore.Context.StyleModule.OnStyleLevelUp -= OnStyleLevelUp;
        }
    }
}
