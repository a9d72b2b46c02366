/*
 * Starts the Parse Android SDK with an application id and client key, then registers the
 * UnityPlayer class as the default push callback; TrackEvent calls an empty hook.
 */
using UnityEngine;

public class Parse : NUSingletonMonoBehaviour<Parse>
{
	private static void Parse_Initialize(string ApplicationId, string ClientKey)
	{
		AndroidJavaClass ParseClass = new AndroidJavaClass("com.parse.Parse");
		AndroidJavaClass PushClass = new AndroidJavaClass("com.parse.PushService");
		
		using(AndroidJavaClass UnityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using(AndroidJavaObject currentActivity = UnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{	
				ParseClass.CallStatic("initialize", currentActivity, ApplicationId, ClientKey);
				// Push setup runs after initialize and receives the application context, fetched
				// from the activity, together with the UnityPlayer class object.
				AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
				PushClass.CallStatic("setDefaultPushCallback", context, UnityPlayerClass );
			}
		}
	}

	private static void Parse_TrackEvent(string eventName)
	{
	}

	public void TrackEvent(string eventName)
	{
		Parse_TrackEvent(eventName);
	}
	
	public void Initialize(string ApplicationId, string ClientKey)
	{
		Parse_Initialize(ApplicationId, ClientKey);
	}
}
