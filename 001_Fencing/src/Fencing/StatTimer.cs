/*
 * Measures the real time elapsed since construction, rounded to whole seconds.
 */
using UnityEngine;

namespace Fencing
{
	public class StatTimer
	{
		float _startTimestamp;

		public StatTimer()
		{
			_startTimestamp = Time.realtimeSinceStartup;
		}

		public int TimeSinceStart
		{
			get
			{
				return Mathf.RoundToInt(Time.realtimeSinceStartup - _startTimestamp);
			}
		}
	}
}
