/*
 * Contract for components that receive named custom events together with a world-space origin
 * point. Implementers register and unregister themselves, answer whether they subscribe to an
 * event name, check their events and list their event groups.
 */
using System.Collections.Generic;
using UnityEngine;
// ReSharper disable RedundantNameQualifier

namespace DarkTonic.MasterAudio {
    public interface ICustomEventReceiver {
        void CheckForIllegalCustomEvents();
        void ReceiveEvent(string customEventName, Vector3 originPoint);
        bool SubscribesToEvent(string customEventName);
        void RegisterReceiver();
        void UnregisterReceiver();
        IList<AudioEventGroup> GetAllEvents();
    }
}
