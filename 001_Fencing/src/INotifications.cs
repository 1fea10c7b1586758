/// <summary>
/// Sends notifications by id at a Unix timestamp, lists the scheduled ones, clears them and toggles
/// delivery.
/// </summary>
public interface INotifications
{
    void SendNotification(int id, string text, long unixTimestamp);

    void ClearNotifications();

    Fencing.PendingNotification[] GetScheduledNotifications();

    void SetNotificationsEnabled(bool isEnabled);
}
