using System.Collections.Generic;
using UnityEngine;

namespace PestelLib.UI
{
    /// <summary>
    /// A row of slots (its children, in order) that items are laid out into; the screens scroll to
    /// a slot by its index.
    /// </summary>
    public class SlotItemAligner : MonoBehaviour
    {
        public List<Transform> Slots
        {
            get
            {
                var slots = new List<Transform>();
                for (var i = 0; i < transform.childCount; i++)
                {
                    slots.Add(transform.GetChild(i));
                }
                return slots;
            }
        }
    }
}
