/*
 * Handles the score screen's play-again and quit messages, which are subscribed in Start and
 * removed in OnDestroy. Play again resets the GameManager stats, destroys the UIRoot and UIManager
 * objects if they are found, and reloads through the Transition scene. Quit returns to the main
 * menu. Each choice logs an analytics event naming the chosen option.
 */
using UnityEngine;

public class ScoreMenu : MonoBehaviour {

	public UILabel DefeatCount;
	public UILabel CreditsCollected;
	public UILabel Score;
	public UILabel TotalCredits;
	
	// Use this for initialization
	void Start () {
		NUBroadcastMessenger<string>.AddListener( "MsgPlayAgain", new Callback<string>(HandlePlayAgain) );
		NUBroadcastMessenger<string>.AddListener( "MsgQuit", new Callback<string>(HandleQuit) );
	}
	
	public void HandlePlayAgain( string msg ) {
		GameObject.FindObjectOfType<GameManager>().ResetStats();
		
        GameObject uiRoot = GameObject.Find("UIRoot");
        if( uiRoot )
        {
            Destroy(uiRoot);
        }
        
        GameObject UIman = GameObject.Find("UIManager");
        if( UIman )
        {
            Destroy(UIman);
        }

		Application.LoadLevel("Transition");

		NUSingletonMonoBehaviour<Flurry>.Instance.LogEventWithValue("PlayAgainOrQuit", "PlayAgain");
	}
	public void HandleQuit( string msg ) 
	{
		Application.LoadLevel("MainMenu");

		NUSingletonMonoBehaviour<Flurry>.Instance.LogEventWithValue("PlayAgainOrQuit", "Quit");
	}
	void OnDestroy() 
	{
		NUBroadcastMessenger<string>.RemoveListener( "MsgPlayAgain", new Callback<string>(HandlePlayAgain) );
		NUBroadcastMessenger<string>.RemoveListener( "MsgQuit", new Callback<string>(HandleQuit) );
	}
}
