using UnityEngine;

// Declared with the members its callers use; issue 6 fills it.
public class AchievementsDisplay : MonoBehaviour
{
	public void UnlockAchievement(string text, string imageName)
	{
	}
}
