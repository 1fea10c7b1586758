// Replacement of the maker's framework (PestelLib.UI): the layout component holding the slot transforms that items
// are placed at (set up in the prefab).
using System.Collections.Generic;
using UnityEngine;

namespace PestelLib.UI
{
    public class SlotItemAligner : MonoBehaviour
    {
        public List<Transform> Slots = new List<Transform>();
    }
}
