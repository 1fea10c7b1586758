/*
 * Starts a Flurry session with two configured keys, with JNI helper debugging off, and forwards
 * named events to Flurry.
 */
namespace Fencing
{
	public static class FlurryUtils
	{
		public static void Init()
		{
			UnityEngine.AndroidJNIHelper.debug = false;
			Analytics.MonoSingleton<Analytics.Flurry>.Instance.StartSession("<FLURRY_API_KEY_1>", "<FLURRY_API_KEY_2>");
		}

		public static void LogEvent(string eventName)
		{
			Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent(eventName);
		}
	}
}
