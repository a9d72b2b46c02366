// Stand-in for the MobileAppTracking plugin (MATBinding): install and event measurement, each
// call printed since there is no tracking server here. Not the maker's code: written from the
// game's calls.
using UnityEngine;

public static class MATBinding
{
	public static void Init(string advertiserId, string conversionKey)
	{
		Engine.Print("mat", "Init " + advertiserId + " " + conversionKey);
	}

	public static void MeasureSession()
	{
		Engine.Print("mat", "MeasureSession");
	}

	public static void MeasureAction(string eventName)
	{
		Engine.Print("mat", "MeasureAction " + eventName);
	}
}
