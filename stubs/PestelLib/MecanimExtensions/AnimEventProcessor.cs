// Replacement of the maker's framework (PestelLib.MecanimExtensions): the component on a sportsman model that
// animation-clip events reach before they are handled.
using UnityEngine;

namespace PestelLib.MecanimExtensions
{
    public class AnimEventProcessor : MonoBehaviour
    {
        /// <summary>
        /// Drops the waiting events of that name. The engine stand-in's clips send no events, so none ever wait
        /// here and there is nothing to drop.
        /// </summary>
        public void RemoveEvents(string name)
        {
        }
    }
}
