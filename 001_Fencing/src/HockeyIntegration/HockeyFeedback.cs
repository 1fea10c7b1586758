/*
 * Opens the plugin's feedback form on Android by fetching the current Unity activity and passing
 * it, along with an app id string, to a static Java method.
 */
using UnityEngine;

namespace HockeyIntegration
{
	public class HockeyFeedback
	{
		public static void ShowFeedbackForm()
		{
			var unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			var unityActivity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
			var clazz = new AndroidJavaClass("net.hockeyapp.unity.HockeyUnityPlugin");
			clazz.CallStatic("startFeedbackForm", "YOUR_HOCKEYAPP_APP_ID", unityActivity);
		}
	}
}
