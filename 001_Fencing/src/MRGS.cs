/*
 * Unity component whose Awake renames its game object to MRGS and attaches an IOSBilling
 * component, exposed as Billing. Start creates an AndroidNotification, and sending and clearing
 * notifications are forwarded to it. Those calls therefore need Start to have run first. The
 * remaining notification and metric members do nothing.
 */
using Billing;
using Fencing;
using PestelLib.SharedLogic;
using UnityDI;
using UnityEngine;

public class MRGS : MonoBehaviour, INotifications
{
    [Dependency]
    PestelLib.SharedLogic.SharedLogicCore _sharedLogicCore;

    private AndroidNotification imp;

    public IOSBilling Billing { get; private set; }

    void Awake()
    {
        name = typeof(MRGS).Name;

        Billing = gameObject.AddComponent<IOSBilling>();
    }

    void Start()
    {
        imp = new AndroidNotification();
    }

    #region INotifications members

    public void clickOnNotification(string id)
    {

    }

    /// <summary>
    /// unixTimestamp is handed over as AndroidNotification's delay in seconds.
    /// </summary>
    public void SendNotification(int id, string text, long unixTimestamp)
    {
        imp.SendNotification(id, text, unixTimestamp);
    }

    public void ClearNotifications()
    {
        imp.ClearNotifications();
    }

    public PendingNotification[] GetScheduledNotifications()
    {
        return null;
    }

    public void SetNotificationsEnabled(bool isEnabled)
    {
    }
    #endregion

    #region Pestel vs Fencing metrics
    public void AddMetric(int metricId)
    {
    }

    public void AddMetric(int metricId, int value)
    {
    }

    public void AddMetric(int metricId, int value, int objectId)
    {
    }
    #endregion
}
