/*
 * A root data context that holds an IContext supplied through SetContext or, failing that, the
 * defaultContext assigned in the inspector.
 */
using System;
using UnityEngine;

namespace UiData
{
    [AddComponentMenu("NData/Root Context")]
    [Serializable]
    public class UIRootContext : UIDataContext
    {
        public MonoBehaviourContext defaultContext;

        private void Awake()
        {
            // A context set before Awake runs is kept; defaultContext only fills an empty slot.
            if (defaultContext != null && _context == null)
            {
                SetContext(defaultContext);
            }
        }

        public void SetContext(IContext context)
        {
            _context = context;
        }
    }
}
