/*
 * Holds an inspector-assigned list of slot transforms and has no behaviour.
 */
using System.Collections.Generic;
using PestelLib.Utils;
using UnityEngine;

namespace Fencing
{
    public class CityGridSlots : MonoBehaviour
    {
        public List<Transform> Slots;
    }
}
