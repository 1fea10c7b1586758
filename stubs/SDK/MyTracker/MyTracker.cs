// Stand-in for the myTracker analytics SDK (Mycom.Tracker.Unity): events are written to the console; no attribution
// ever arrives.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Mycom.Tracker.Unity
{
    public enum GenderEnum
    {
        Male,
        Female
    }

    public class MyTrackerParams
    {
        public string CustomUserId { get; set; }
        public GenderEnum Gender { get; set; }
    }

    public class MyTrackerAttribution
    {
        public string Deeplink { get; set; }
    }

    public static class MyTracker
    {
        public static bool IsDebugMode { get; set; }
        public static MyTrackerParams MyTrackerParams { get; } = new MyTrackerParams();

        /// <summary>
        /// The tracker id is dropped and nothing is set up, so IsDebugMode and MyTrackerParams are
        /// only kept, never read; the SDK uses them in what it sends to its service.
        /// </summary>
        public static void Create(string trackerId)
        {
        }

        public static void Init()
        {
        }

        public static void SetAttributionListener(Action<MyTrackerAttribution> listener)
        {
        }

        public static void TrackEvent(string name, IDictionary<string, string> eventParams = null)
        {
            string parameters = eventParams == null ? "" : " " + string.Join(", ", eventParams.Select(p => p.Key + "=" + p.Value));
            Debug.Log("[MyTracker] " + name + parameters);
        }

        public static void TrackPurchaseEvent(Product product)
        {
            Debug.Log("[MyTracker] purchase " + product.definition.id);
        }
    }
}
