/*
 * Sets up the main menu. Awake initializes the more-games service, picks the achievements and
 * parent button looks for the running platform, and initializes the babygate and the parent
 * section with their colours. Start hides the movie button before the first play and subscribes to
 * menu messages. The more-games and parents handlers run coroutines that open the babygate and
 * wait for it to close. The play handler shows the promo video only on the first play and records
 * that play in the saved stats.
 */
using UnityEngine;
using System.Collections;

public class MainMenuManager : MonoBehaviour
{
    void Awake()
    {
        MoreGames.Initialize("http://moregames.example/?key=YOUR_MOREGAMES_KEY");
        // Initialize babygate and parental control/parents' section.
        Vector4 okButtonColor = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
        Vector4 cancelButtonColor = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
        Vector4 backgroundColor = new Vector4(0.0f, 0.0f, 0.0f, 1.0f);

		SetupGameCenterIcon();
		SetupParentIcon();
        Babygate.Initialize(okButtonColor, cancelButtonColor);
        ParentSection.Initialize(okButtonColor, backgroundColor);
    }

    void Start()
	{
		SetupPlayMovieIcon();
		
        NUBroadcastMessenger<string>.AddListener("MsgMoreGames", new Callback<string>(MoreGamesHandler));
        NUBroadcastMessenger<string>.AddListener("MsgParents", new Callback<string>(ParentsHandler));
		NUBroadcastMessenger<string>.AddListener("MsgCharacterSelect", new Callback<string>(PlayHandler));
    }

    public void MoreGamesHandler( string msg )
    {
        StartCoroutine("MoreGamesSequence");
    }

    public void ParentsHandler( string msg )
    {
        StartCoroutine("ParentsSequence");
    }
	public void PlayHandler( string msg )
	{
		// FirstPlay reads 0 until the flag below is saved, so the video auto-plays once, and the
		// movie button hidden at Start is then revealed.
		if( Globals.GetStats().GetValueAsInt("FirstPlay") == 0 ) {
			VideoPlayer.Instance.Play("Promo.mp4");

			Transform childTransform = transform.Find("MovieButton");
			if( childTransform ) {
				childTransform.gameObject.SetActive(true);
			}
		}
		Globals.GetStats().SetValue("FirstPlay", "1");
		Globals.GetStats().Save();
	}

    IEnumerator MoreGamesSequence()
    {
        Babygate.Show();
        yield return new WaitForSeconds(0.1f);

        // Polls in 0.1-second steps rather than every frame until the babygate is dismissed.
        while (Babygate.IsVisible())
        {
            yield return new WaitForSeconds(0.1f);
        }

        Iddiction.Xplode.PresentPromotion("StartPage", delegate() {
                XplodeNotification();
                });
    }

    public void XplodeNotification()
    {
    }
    
    IEnumerator ParentsSequence()
    {
        Babygate.Show();
        yield return new WaitForSeconds(0.1f);

        while (Babygate.IsVisible())
        {
            yield return new WaitForSeconds(0.1f);
        }

        // Only a passed gate opens the parent section.
        if (Babygate.Passed())
        {
            ParentSection.Show();
        }
    }

	private void SetupGameCenterIcon() {
		Transform childTransform = transform.Find("GameCenterButton");
		if( childTransform ) {
			UISprite sprite = childTransform.GetComponent<UISprite>();

			// On Android, Globals.g_bGameCircle chooses between the two Android sprites.
			if(Application.platform == RuntimePlatform.Android)
			{
				if(Globals.g_bGameCircle)
				{
					sprite.spriteName = "gameCircle";
				}
				else
				{
					sprite.spriteName = "androidAchievement";
				}
			}
			else if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				float versionf = -1.0f;
				// Strips the OS prefix and keeps the major version; e.g. "iPhone OS 7.1" becomes
				// "7.1", dotIndex is 1, and the parsed value is 7. If parsing fails, versionf
				// becomes 0 and the default sprite stays.
				string curVersion = SystemInfo.operatingSystem.Replace( "iPhone OS ", string.Empty );
				int dotIndex = curVersion.IndexOf('.');
				float.TryParse( dotIndex > 0 ? curVersion.Substring(0, dotIndex) : curVersion, out versionf );
				
				if( versionf >= 7.0f ) {
					sprite.spriteName = "gameCenter7";
					sprite.MakePixelPerfect();
				}
			}
			
			sprite.MarkAsChanged();
		}
	}
	
	private void SetupParentIcon() {
		if(Application.platform == RuntimePlatform.Android)
		{
			Transform childTransform = transform.Find("ParentButton");
			if( childTransform ) {
				childTransform.gameObject.SetActive(false);
			}
		}
	}

	private void SetupPlayMovieIcon() {
		if( Globals.GetStats().GetValueAsInt("FirstPlay") == 0) {

			Transform childTransform = transform.Find("MovieButton");
			if( childTransform ) {
				childTransform.gameObject.SetActive(false);
			}
		}
	}

    void OnDestroy()
    {
        NUBroadcastMessenger<string>.RemoveListener("MsgMoreGames", new Callback<string>(MoreGamesHandler));
        NUBroadcastMessenger<string>.RemoveListener("MsgParents", new Callback<string>(ParentsHandler));
		NUBroadcastMessenger<string>.RemoveListener("MsgCharacterSelect", new Callback<string>(PlayHandler));
    }
}
