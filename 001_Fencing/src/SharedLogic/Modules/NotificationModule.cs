using System.Collections.Generic;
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

        private void Add(NotificationContainer notification)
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
    }
}
