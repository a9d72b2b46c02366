/*
 * Wraps the Flurry Android agent: Initialize starts a session with the current activity and app
 * id, Complete ends it, and the two log methods send events by name. The public members are
 * instance methods on a singleton, while the JNI work sits in static helpers.
 */
using UnityEngine;

public class Flurry : NUSingletonMonoBehaviour<Flurry>
{
	private static void Flurry_Initialize(string appid)
	{
		AndroidJavaClass AnalyticsClass = new AndroidJavaClass("com.flurry.android.FlurryAgent");
		using(AndroidJavaClass UnityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using(AndroidJavaObject currentActivity = UnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				AnalyticsClass.CallStatic("onStartSession", currentActivity, appid);
			}
		}
	}

	private static void Flurry_Complete()
	{
		AndroidJavaClass AnalyticsClass = new AndroidJavaClass("com.flurry.android.FlurryAgent");
		using(AndroidJavaClass UnityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using(AndroidJavaObject currentActivity = UnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				AnalyticsClass.CallStatic("onEndSession", currentActivity);
			}
		}
	}

	private static void Flurry_LogEvent(string event_name)
	{
		AndroidJavaClass AnalyticsClass = new AndroidJavaClass( "com.flurry.android.FlurryAgent" );
		// logEvent takes no activity, so the UnityPlayer lookup is skipped here.
		AnalyticsClass.CallStatic("logEvent", event_name);
	}

	private static void Flurry_LogEventWithValue(string event_name, string value)
	{
		AndroidJavaClass AnalyticsClass = new AndroidJavaClass( "com.flurry.android.FlurryAgent" );
		// Builds a one-entry java.util.HashMap whose key is the event name itself and whose value
		// is the given string, then logs the event with that map.
		using (AndroidJavaObject eventParamMap = new AndroidJavaObject("java.util.HashMap"))
		{
			// put is looked up by its Object-to-Object signature and called through raw JNI with
			// two Java strings; disposing their wrappers afterwards does not remove them from the
			// map.
			System.IntPtr putMethodID = AndroidJNIHelper.GetMethodID(eventParamMap.GetRawClass(), "put", "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;");
			object[] args = new object[2];

			using (AndroidJavaObject keyObject = new AndroidJavaObject("java.lang.String", event_name))
			{
				using (AndroidJavaObject valObject = new AndroidJavaObject("java.lang.String", value))
				{
					args[0] = keyObject;
					args[1] = valObject;
					AndroidJNI.CallObjectMethod(eventParamMap.GetRawObject(), putMethodID, AndroidJNIHelper.CreateJNIArgArray(args));
				}
			}
			AnalyticsClass.CallStatic("logEvent", event_name, eventParamMap);
		}
	}

	public void Initialize(string appid)
	{
		Flurry_Initialize(appid);
	}

	public void LogEvent(string event_name)
	{
		Flurry_LogEvent(event_name);
	}
	
	public void LogEventWithValue(string event_name, string value)
	{
		Flurry_LogEventWithValue(event_name, value);
	}
	
	public void Complete()
	{
		Flurry_Complete();
	}
}
