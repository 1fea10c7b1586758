// Replacement of the maker's framework (UnityDI): the behaviour base whose subclasses are built up by the container
// and then started (SafeStart) and updated (SafeUpdate) once their dependencies are in.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityDI
{
    public class InitableMonoBehaviour : MonoBehaviour
    {
        // Made but not yet initialized; the first Start of any of them initializes all that are active and ready,
        // lowest Priority first, so a subclass that declares its own Start (hiding this one) is initialized too. One
        // is ready once there is a container and every object it resolves by tag is there: a scene object waits
        // (trying again each frame) until start-up has made the tagged objects, and then starts with the rest.
        private static readonly List<InitableMonoBehaviour> Pending = new List<InitableMonoBehaviour>();

        /// <summary>True once built up and SafeStart has run.</summary>
        public bool Initialized { get; private set; }

        /// <summary>Lower values are initialized before the others waiting at the same time.</summary>
        public int Priority { get; set; }

        protected InitableMonoBehaviour()
        {
            Pending.Add(this);
        }

        protected virtual void Start()
        {
            InitPending();
        }

        protected virtual void Update()
        {
            if (Initialized)
                SafeUpdate();
        }

        // Runs after every Start of the frame: catches those whose own Start hid the one above.
        private void LateUpdate()
        {
            if (!Initialized)
                InitPending();
        }

        protected virtual void SafeStart()
        {
        }

        public virtual void SafeUpdate()
        {
        }

        private static bool IsReady(InitableMonoBehaviour behaviour)
        {
            return ContainerHolder.Container != null && !ContainerHolder.Container.AwaitsTagged(behaviour);
        }

        private static void InitPending()
        {
            Pending.RemoveAll(b => b == null);
            foreach (var behaviour in Pending.Where(b => b.enabled && b.gameObject.activeInHierarchy && IsReady(b)).OrderBy(b => b.Priority).ToArray())
            {
                Pending.Remove(behaviour);
                ContainerHolder.Container.BuildUp(behaviour);
                behaviour.SafeStart();
                behaviour.Initialized = true;
            }
        }
    }
}
