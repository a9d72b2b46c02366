// Stand-in for the Google Play Games plugin (GooglePlayGames.PlayGamesPlatform): the Social
// platform on Android, with no account here to sign in to. Not the maker's code: written from the
// game's calls.
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : PhonePlatform
	{
		internal static PlayGamesPlatform s_instance;
		public static bool DebugLogEnabled;

		PlayGamesPlatform() : base("Google Play Games")
		{
		}

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (s_instance == null)
				{
					s_instance = new PlayGamesPlatform();
				}
				return s_instance;
			}
		}

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			Engine.Print("sdk", "Google Play Games activated");
			return Instance;
		}
	}
}
