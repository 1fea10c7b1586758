using System;
using UnityEngine;

namespace UiData
{
    /// <summary>
    /// Gives the bindings below it the context their paths start from. The nearest one up the
    /// hierarchy serves a binding; bindings notice a new context on their own.
    /// </summary>
    [Serializable]
    public class UIDataContext : MonoBehaviour
    {
        protected IContext _context;

        public IContext Context
        {
            get { return _context; }
        }
    }
}
