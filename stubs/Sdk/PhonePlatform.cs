// Stand-in for what the phone sign-in SDKs (Google Play Games, Amazon GameCircle) share: a Social
// platform with no account to sign in to, that keeps the achievement progress reported to it. Not
// the maker's code: written from the game's calls.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

// Public only because the SDK classes derive from it; its constructor is internal to these stand-ins.
public abstract class PhonePlatform : ISocialPlatform, ILocalUser
{
	readonly string m_name;
	readonly Dictionary<string, double> m_achievements = new Dictionary<string, double>();

	internal PhonePlatform(string name)
	{
		m_name = name;
	}

	// Forgets the kept platforms (and what they kept) between tests.
	internal static void Reset()
	{
		GooglePlayGames.PlayGamesPlatform.s_instance = null;
		GameCircleSocial.s_instance = null;
	}

	public ILocalUser localUser
	{
		get { return this; }
	}

	public string userName
	{
		get { return string.Empty; }
	}

	public string id
	{
		get { return string.Empty; }
	}

	public void Authenticate(Action<bool> callback)
	{
		Engine.Print("sign-in", m_name + ": refused, no account here");
		if (callback != null)
		{
			Engine.NextFrame(() => callback(false));
		}
	}

	public IAchievement CreateAchievement()
	{
		return new Achievement(this);
	}

	public void ReportProgress(string achievementID, double progress, Action<bool> callback)
	{
		double kept;
		if (!m_achievements.TryGetValue(achievementID, out kept) || progress > kept)
		{
			m_achievements[achievementID] = progress;
		}
		Engine.Print("achievement", achievementID + " " + progress + "%");
		if (callback != null)
		{
			callback(true);
		}
	}

	public void LoadAchievements(Action<IAchievement[]> callback)
	{
		List<IAchievement> list = new List<IAchievement>();
		foreach (KeyValuePair<string, double> entry in m_achievements)
		{
			Achievement a = new Achievement(this);
			a.id = entry.Key;
			a.percentCompleted = entry.Value;
			list.Add(a);
		}
		if (callback != null)
		{
			callback(list.ToArray());
		}
	}

	public void ShowAchievementsUI()
	{
		string ids = m_achievements.Count == 0 ? "none" : string.Join(", ", m_achievements.Keys);
		Engine.Print("achievements UI", m_name + ": " + ids);
	}

	class Achievement : IAchievement
	{
		readonly PhonePlatform m_platform;

		public Achievement(PhonePlatform platform)
		{
			m_platform = platform;
		}

		public string id { get; set; }

		public double percentCompleted { get; set; }

		public bool completed
		{
			get { return percentCompleted >= 100; }
		}

		public void ReportProgress(Action<bool> callback)
		{
			m_platform.ReportProgress(id, percentCompleted, callback);
		}
	}
}
