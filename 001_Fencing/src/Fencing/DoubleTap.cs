/*
 * Detects a double press in real time, so time scale does not affect it.
 */
using UnityEngine;

namespace Fencing
{
    public class DoubleTap
    {
        private float _pressTimestamp;
        private float _doubleClickDelay = 0.2f;

        private float TimeSinceLastPress
        {
            get { return Time.realtimeSinceStartup - _pressTimestamp; }
        }

        /// <summary>
        /// Both branches restamp, so presses at 5.0, 5.1 and 5.25 s make the last two return true,
        /// each being under 0.2 s after the one before.
        /// </summary>
        public bool OnPress()
        {
            if (TimeSinceLastPress < _doubleClickDelay)
            {
                _pressTimestamp = Time.realtimeSinceStartup;
                return true;
            }
            else
            {
                _pressTimestamp = Time.realtimeSinceStartup;
                return false;
            }
        }
    }
}
