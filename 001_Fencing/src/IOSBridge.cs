/// <summary>
/// Static entry points with empty bodies. Every call returns at once, with no effect and no
/// callback, on every platform.
/// </summary>
public class IOSBridge
{
    public static void MRGSSendLocalNotification(string id, string title, long timestamp)
    {

    }

    /// <summary>
    /// The count is passed separately from the array, and nothing here checks that the two agree.
    /// </summary>
    public static void GetProducts(string[] productIds, int idsCount)
    {

    }


    public static void RestoreTransactions()
    {

    }


    public static void BuyProduct(string productId)
    {

    }


    public static void ClearNotifications()
    {

    }

    public static void RegisterUser(string userId)
    {

    }

    public static void AuthorizeUser(string userId)
    {

    }

    public static void SendFeedback(string email, string subject, string message)
    {

    }

    #region Analytics batch
    /// <summary>
    /// Adds metric to analytics batch.
    /// </summary>
    /// <param name="metricId">Metric identifier.</param>
    public static void AddMetric(int metricId)
    {

    }

    /// <summary>
    /// Adds metric to analytics batch.
    /// </summary>
    /// <param name="metricId">Metric identifier.</param>
    /// <param name="value">Metric value.</param>
    public static void AddMetric(int metricId, int value)
    {

    }

    /// <summary>
    /// Adds metric to analytics batch.
    /// </summary>
    /// <param name="metricId">Metric identifier.</param>
    /// <param name="value">Metric value.</param>
    public static void AddMetric(int metricId, int value, int level)
    {

    }

    /// <summary>
    /// Adds metric to analytics batch.
    /// </summary>
    /// <param name="metricId">Metric identifier.</param>
    /// <param name="value">Metric value.</param>
    /// <param name="level">Metric level.</param>
    /// <param name="objectId">Metric object identifier.</param>
    public static void AddMetric(int metricId, int value, int level, int objectId)
    {

    }
    #endregion Analytics batch
}
