namespace Fencing
{
    /// <summary>
    /// A local notification waiting to be shown, as INotifications.GetScheduledNotifications lists
    /// them; every implementation in the client lists none.
    /// </summary>
    public class PendingNotification
    {
    }
}
