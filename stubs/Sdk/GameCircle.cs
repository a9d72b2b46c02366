// Stand-in for Amazon's GameCircle plugin (GameCircleSocial): the Social platform on Amazon
// devices, with no account here to sign in to. Not the maker's code: written from the game's calls.
public class GameCircleSocial : PhonePlatform
{
	internal static GameCircleSocial s_instance;

	GameCircleSocial() : base("Amazon GameCircle")
	{
	}

	public static GameCircleSocial Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new GameCircleSocial();
			}
			return s_instance;
		}
	}
}
