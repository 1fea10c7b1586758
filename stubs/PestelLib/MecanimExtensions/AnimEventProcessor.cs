// Replacement of the maker's framework (PestelLib.MecanimExtensions): the component that holds the animation events
// that reached a model and are still waiting to be handled.
using System.Collections.Generic;
using UnityEngine;

namespace PestelLib.MecanimExtensions
{
    public class AnimEventProcessor : MonoBehaviour
    {
        private readonly List<string> _pending = new List<string>();

        /// <summary>Drops the waiting events of that name.</summary>
        public void RemoveEvents(string name)
        {
            _pending.RemoveAll(e => e == name);
        }
    }
}
