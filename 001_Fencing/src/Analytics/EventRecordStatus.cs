namespace Analytics
{
	// Status of an event record call
	public enum EventRecordStatus
	{
		// Unknown error
		Failed                    = 0,

		// Event succesfully recorded
		Recorded                  = 1,

		// Unique event descriptions count exceeded.
		UniqueCountExceeded       = 2,

		// Parameters per event count exceeded.
		ParamsCountExceeded       = 3,

		// Logging throttle exceeded.
		LogCountExceeded          = 4,

		// Logging not started.
		LoggingDelayed            = 5

	}

}
