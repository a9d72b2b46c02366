using UnityEngine;

/*
 * AchievementsDisplay
 * 
 * The award banner: it registers itself with the AwardTracker, which turns
 * it on when an award is unlocked; it shows the award's name and picture for
 * displayTime seconds (of real time, so a paused game shows it too) and then
 * turns itself off.
 */
public class AchievementsDisplay : MonoBehaviour
{
	public UILabel awardName;
	public UI2DSprite awardPicture;
	public float displayTime = 3.0f;

	private float m_fHideTime;

	void Awake()
	{
		AwardTracker.Instance.banner = gameObject;
	}

	void Start()
	{
		if (m_fHideTime <= 0.0f)
		{
			gameObject.SetActive(false);
		}
	}

	public void UnlockAchievement(string text, string imageName)
	{
		awardName.text = text;
		awardPicture.sprite2D = Resources.Load<Sprite>("Textures/Awards/" + imageName);
		m_fHideTime = Time.realtimeSinceStartup + displayTime;
	}

	void Update()
	{
		if (Time.realtimeSinceStartup >= m_fHideTime)
		{
			m_fHideTime = 0.0f;
			gameObject.SetActive(false);
		}
	}
}
