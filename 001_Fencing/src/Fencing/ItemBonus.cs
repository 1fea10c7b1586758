/*
 * Holds evasion and piercing bonus values as two public floats.
 */
using UnityEngine;

namespace Fencing
{
    public class ItemBonus
    {
        public float EvasionBonus;
        public float PiercingBonus;
    }
}
