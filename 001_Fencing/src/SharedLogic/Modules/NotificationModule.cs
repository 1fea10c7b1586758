using System.Collections.Generic;
using System.Linq;
using S;

namespace PestelLib.SharedLogic.Modules
{
    /// <summary>The queue of notifications kept in the profile until the client shows them.</summary>
    public class NotificationModule : SharedLogicModule
    {
        public NotificationModule(SharedLogicCore core) : base(core)
        {
            Handle<NotificationContainer>(Add);
            Handle<CommandRemoveNotificationToIndex>(Remove);
        }

        /// <summary>The live queue: removing an entry by command shortens this same list.</summary>
        public List<NotificationContainer> GetNotifications()
        {
            return State.ActiveNotifications;
        }

        public void Add(NotificationContainer notification)
        {
            State.ActiveNotifications.Add(notification);
        }

        private void Remove(CommandRemoveNotificationToIndex command)
        {
            if (command.index < 0 || command.index >= State.ActiveNotifications.Count)
            {
                Refuse("CommandRemoveNotificationToIndex", "no notification " + command.index);
                return;
            }
            State.ActiveNotifications.RemoveAt(command.index);
        }

        /// <summary>Tells the player what an opened locker gives: a style, banner, menu, weapon or outfit.</summary>
        internal void OnLockerUnlocked(string lockerId)
        {
            foreach (var style in Defs.Styles.Where(x => x.LockerId == lockerId))
            {
                Add(new NotificationContainer { CommanOpenNewStyle = new CommanOpenNewStyle { StyleId = style.Id } });
            }
            foreach (var banner in Defs.Banners.Where(x => x.LockerId == lockerId))
            {
                Add(new NotificationContainer { CommandOpenNewBanner = new CommandOpenNewBanner { BannerId = banner.Id } });
            }
            foreach (var menu in Defs.MenuButtons.Where(x => x.LockerId == lockerId))
            {
                Add(new NotificationContainer { CommandMenuUnlockNotification = new CommandMenuUnlockNotification { menuId = menu.Id } });
            }
            foreach (var weapon in Defs.WeaponDefs.Where(x => x.LockerId == lockerId))
            {
                Add(new NotificationContainer { CommandWeaponUnlockNotification = new CommandWeaponUnlockNotification { weaponId = weapon.Id } });
            }
            var parts = Defs.CustomizationDefs.Where(x => x.LockerId == lockerId && x.Gender == State.Character).ToList();
            if (parts.Count > 0)
            {
                var unlock = new CommandCustomizationUnlockNotification();
                unlock.slot.AddRange(parts.Select(x => x.Part));
                unlock.customizationId.AddRange(parts.Select(x => x.Id));
                Add(new NotificationContainer { CommandCustomizationUnlockNotification = unlock });
            }
        }
    }
}
