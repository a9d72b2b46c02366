// Stand-in for Unity's Social API (UnityEngine, UnityEngine.SocialPlatforms): Social forwards to
// the active platform, which the phone SDK stand-ins (Google Play Games, Amazon GameCircle)
// provide. Not Unity's code: written from the game's calls.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
		string userName { get; }
		string id { get; }
	}

	public interface IAchievement
	{
		string id { get; set; }
		double percentCompleted { get; set; }
		bool completed { get; }
		void ReportProgress(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		IAchievement CreateAchievement();
		void LoadAchievements(Action<IAchievement[]> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ShowAchievementsUI();
	}
}

namespace UnityEngine
{
	public static class Social
	{
		static ISocialPlatform s_active;

		// With no platform activated, Unity's own has no user and keeps nothing; so does this one.
		public static ISocialPlatform Active
		{
			get { return s_active ?? (s_active = new NoPlatform()); }
			set { s_active = value; }
		}

		public static ILocalUser localUser
		{
			get { return Active.localUser; }
		}

		public static IAchievement CreateAchievement()
		{
			return Active.CreateAchievement();
		}

		public static void LoadAchievements(Action<IAchievement[]> callback)
		{
			Active.LoadAchievements(callback);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Active.ReportProgress(achievementID, progress, callback);
		}

		public static void ShowAchievementsUI()
		{
			Active.ShowAchievementsUI();
		}

		class NoPlatform : ISocialPlatform, ILocalUser
		{
			public ILocalUser localUser
			{
				get { return this; }
			}

			public bool authenticated
			{
				get { return false; }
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
				callback(false);
			}

			public IAchievement CreateAchievement()
			{
				return null;
			}

			public void LoadAchievements(Action<IAchievement[]> callback)
			{
				callback(new IAchievement[0]);
			}

			public void ReportProgress(string achievementID, double progress, Action<bool> callback)
			{
				callback(false);
			}

			public void ShowAchievementsUI()
			{
			}
		}
	}
}
