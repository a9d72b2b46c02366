/*
 * Bridges to the Apptentive Android SDK through Unity's JNI wrappers: each call fetches
 * UnityPlayer.currentActivity and passes it to a static Java method, onStart for Initialize and
 * engage for Engage.
 */
using UnityEngine;

public class Apptentive : NUSingletonMonoBehaviour<Apptentive>
{
	private static void Apptentive_Initialize(string app_api_key)
	{
		AndroidJavaClass AnalyticsClass = new AndroidJavaClass("com.apptentive.android.sdk.Apptentive");
		using(AndroidJavaClass UnityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			// The using blocks dispose the UnityPlayer and activity wrappers once the Java call
			// returns.
			using(AndroidJavaObject currentActivity = UnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				AnalyticsClass.CallStatic("onStart", new object[] { currentActivity });
			}
		}
	}

	private static void Apptentive_Engage(string event_name)
	{
		AndroidJavaClass AnalyticsClass = new AndroidJavaClass("com.apptentive.android.sdk.Apptentive");
		using(AndroidJavaClass UnityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using(AndroidJavaObject currentActivity = UnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				// The boolean that engage returns is not passed back to callers.
				AnalyticsClass.CallStatic<bool>("engage", new object[] { currentActivity, event_name });
			}
		}
	}

	public static void Initialize(string appid)
	{
		Apptentive_Initialize(appid);
	}

	public static void Engage(string event_name)
	{
		Apptentive_Engage(event_name);
	}
}
