namespace Analytics
{
	// Specify level of debug output in logcat
	public enum LogLevel
	{
		/// <summary>
		/// Values start at 2 to match Android log priority numbers, so keep them exactly as they
		/// are.
		/// </summary>
		VERBOSE = 2,
		DEBUG   = 3,
		INFO    = 4,
		WARN    = 5,
		ERROR   = 6,
		ASSERT  = 7,
	};
}
