/*
 * Presents a gate UI as static calls, but every private hook has an empty body or a fixed result:
 * colours are discarded, Show has no visible effect, and Passed and IsVisible always return false.
 */
using UnityEngine;

public class Babygate : MonoBehaviour 
{
	private static void Babygate_SetColors(float textColorR,
		                                      float textColorG,
		                                      float textColorB,
		                                      float textColorA,
		                                      float directionTextColorR,
		                                      float directionTextColorG,
		                                      float directionTextColorB,
		                                      float directionTextColorA)
	{
	}


	private static bool Babygate_Show(int actionId)
	{
		return true;
	}

	private static bool Babygate_Passed()
	{
		return false;
	}
	private static bool Babygate_IsVisible()
	{
		return false;
	}

	public static void Initialize(Vector4 textColour, Vector4 directionTextColour)
	{
		// Each Vector4 maps x, y, z, w to red, green, blue and alpha.
		Babygate_SetColors(textColour.x, textColour.y, textColour.z, textColour.w, directionTextColour.x, directionTextColour.y, directionTextColour.z, directionTextColour.w);
	}
	
	public static void Show()
	{
		// The true returned by Babygate_Show is dropped.
		Babygate_Show(0);
	}
	
	public static bool Passed()
	{
		return Babygate_Passed();
	}
	public static bool IsVisible()
	{
		return Babygate_IsVisible();
	}
}
