/*
 * Static front for an about-us panel whose private hooks have empty or fixed bodies: colours are
 * dropped, Show has no effect, and IsVisible always returns false.
 */
using UnityEngine;

public class ParentSection : MonoBehaviour 
{
    private static bool AboutUs_Show()
	{
		return false;
	}
	private static bool AboutUs_IsVisible()
	{
		return false;
	}
	private static void AboutUs_SetColors(float textColorR,
	                                      float textColorG,
	                                      float textColorB,
	                                      float textColorA,
	                                      float BGColorR,
	                                      float BGColorG,
	                                      float BGColorB,
	                                      float BGColorA)
	{
	}
	
	public static void Initialize(Vector4 textColour, Vector4 backgroundColour)
	{
		// Vector4 components x, y, z, w are passed as red, green, blue and alpha.
		AboutUs_SetColors(textColour.x, textColour.y, textColour.z, textColour.w, backgroundColour.x, backgroundColour.y, backgroundColour.z, backgroundColour.w);
	}
	
	public static void Show()
	{
		// The false returned by AboutUs_Show is discarded.
		AboutUs_Show();
	}
	
	public static bool IsVisible()
	{
		return AboutUs_IsVisible();
	}
}
