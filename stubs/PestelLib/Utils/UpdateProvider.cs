// Replacement of the maker's framework (PestelLib.Utils): UpdateProvider, the frame events and coroutines for plain
// classes (its StartCoroutine is MonoBehaviour's), and UnityEventsProvider, the object the container makes for the
// application's events.
using System;
using UnityEngine;

namespace PestelLib.Utils
{
    public class UpdateProvider : MonoBehaviour
    {
        /// <summary>Raised every frame.</summary>
        public event Action OnUpdate;

        private void Update()
        {
            OnUpdate?.Invoke();
        }
    }

    public class UnityEventsProvider : MonoBehaviour
    {
    }
}
