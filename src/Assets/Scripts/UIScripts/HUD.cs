/*
 * Drives the in-game overlay. Every frame it mirrors credits and score into labels, pulsing each
 * label with its TweenScale when the value changes, and refreshes the three powerup slots from the
 * GameManager. Start subscribes to the pause and powerup messages and to the player's health
 * callback, which lights the health bar and the pocket protector; OnDestroy removes all of these.
 * The GameManager and InventoryManager are looked up in Awake, so they are ready for Start.
 */
using UnityEngine;

public class HUD : MonoBehaviour {
	public UILabel Credits;
	public UILabel Score;
	public GameObject PauseMenu;
	public UIWidget[] Powerups;		// see Powerups for strings
	public UIWidget[] HealthBar;
	public GameObject[] PocketProtector;
	private int lastScore;
	private int lastCredits;
	
	private GameManager gm;
	private InventoryManager im;

	private const int MAX_POWERUPS = 3;

	// Use this for initialization
	void Awake () {
		gm = GameObject.FindObjectOfType<GameManager>();
		im = InventoryManager.Instance;
	}
	
	void Start () {
        NUBroadcastMessenger<string>.AddListener("MsgPause", new Callback<string>(TogglePause));
		NUBroadcastMessenger<string>.AddListener("MsgPowerup1", new Callback<string>(Powerup));
		NUBroadcastMessenger<string>.AddListener("MsgPowerup2", new Callback<string>(Powerup));
		NUBroadcastMessenger<string>.AddListener("MsgPowerup3", new Callback<string>(Powerup));

		// Hides the icon of every slot beyond the number of powerups carried; e.g. with 1 powerup,
		// slots 1 and 2 are hidden.
		for(int i = 0; i < MAX_POWERUPS; i++) {
			if(i >= gm.GetNumberofPowerups()) {
				UI2DSprite powerup = Powerups[i].transform.Find("Powerup_icon").GetComponent<UI2DSprite>();
				powerup.enabled = false;
			}
		}
		// Loads the small sprite for each carried powerup into its slot and resizes the widget to
		// fit that sprite.
		for(int i = 0; i < gm.GetNumberofPowerups(); i++) {
			UI2DSprite powerup = Powerups[i].transform.Find("Powerup_icon").GetComponent<UI2DSprite>();
			powerup.sprite2D = Resources.Load<Sprite>(im.GetSmallSpritePath(gm.GetPowerupAt(i)));
			powerup.MakePixelPerfect();
			powerup.MarkAsChanged();
		}
		PocketProtectorVisibility(false);
		gm.Player.AddOnHealthCallback(new PlayerHealthChangedCallback(OnHealthChanged));
    }
    
    public void TogglePause(string msg)
    {
        if (PauseMenu != null) 
        {
	        // The menu is activated below in either case; whether it is already active and visible
	        // decides if the shared pause time scale goes to 1 or to 0.
	        if( PauseMenu.activeSelf && PauseMenu.GetComponentInChildren<PauseMenu>().Visible ) {
				Globals.m_pauseTimeScale = 1.0f;
			}
			else {
				Globals.m_pauseTimeScale = 0.0f;
			}

           	// The mesenger seems to be only able to turn ON an inactive gameobject
			SoundManager.Instance.Play("Audio/SFX/sfxPauseOpen");
            PauseMenu.SetActive(true);
            NGUITools.SetActiveChildren(PauseMenu, true);
        }
    }
    public void Powerup( string msg ) 
    {
		// Each message maps to slot 0, 1 or 2, and a powerup is used only when the GameManager
		// reports that slot as enabled.
		if( msg == "MsgPowerup1" && gm.GetPowerupEnabledAt(0) )
			gm.UsePowerupAt(0);
		else if( msg == "MsgPowerup2" && gm.GetPowerupEnabledAt(1) )
			gm.UsePowerupAt(1);
		else if( msg == "MsgPowerup3" && gm.GetPowerupEnabledAt(2) )
			gm.UsePowerupAt(2);
    }
	public void UpdatePowerupStatus()
	{
		// For each slot, the icon is shown only while its count is above zero, and it is drawn at
		// full colour when enabled or in half grey when not.
		for(int pwrupIdx = 0; pwrupIdx < MAX_POWERUPS; pwrupIdx++) {
			if(gm.GetPowerupCountAt(pwrupIdx) <= 0) {
				UI2DSprite powerup = Powerups[pwrupIdx].transform.Find("Powerup_icon").GetComponent<UI2DSprite>();
				powerup.enabled = false;
			}
			else {
				UI2DSprite powerup = Powerups[pwrupIdx].transform.Find("Powerup_icon").GetComponent<UI2DSprite>();
				powerup.enabled = true;
			}

			if( gm.GetPowerupEnabledAt(pwrupIdx) ) {
				UI2DSprite iconSprite = Powerups[pwrupIdx].transform.Find("Powerup_icon").GetComponent<UI2DSprite>();
				iconSprite.color = new Color(1,1,1,1);	
			}
			else {
				UI2DSprite iconSprite = Powerups[pwrupIdx].transform.Find("Powerup_icon").GetComponent<UI2DSprite>();
				iconSprite.color = new Color(0.5f,0.5f,0.5f,1);	
			}
		}
	}
	private void UpdateHealthBar( int health, int shield )
	{
	}
	void Update () {
		Credits.text = InventoryManager.Instance.GetCredits().ToString();
		// Comparing against last frame's value restarts the scale tween only when the number
		// changes.
		if( lastCredits != InventoryManager.Instance.GetCredits() ) {
			Credits.GetComponent<TweenScale>().ResetToBeginning();
			Credits.GetComponent<TweenScale>().PlayForward();
		}
		lastCredits = InventoryManager.Instance.GetCredits();
		
		UpdatePowerupStatus();

		Score.text = gm.GetScore().ToString();
		if( lastScore != gm.GetScore() ) {
			Score.GetComponent<TweenScale>().ResetToBeginning();
			Score.GetComponent<TweenScale>().PlayForward();
		}
		lastScore = gm.GetScore();
	}
	
	void OnDestroy()
	{
        // A new delegate for the same instance method compares equal to the one added in Start, so
        // this removes it.
        gm.Player.OnPlayerHealthChanged -= new PlayerHealthChangedCallback(OnHealthChanged);

        NUBroadcastMessenger<string>.RemoveListener("MsgPause", new Callback<string>(TogglePause));
		NUBroadcastMessenger<string>.RemoveListener("MsgPowerup1", new Callback<string>(Powerup));
		NUBroadcastMessenger<string>.RemoveListener("MsgPowerup2", new Callback<string>(Powerup));
		NUBroadcastMessenger<string>.RemoveListener("MsgPowerup3", new Callback<string>(Powerup));
	}
	
	/// <summary>
	/// When shown, each non-null protector has its alpha reset to 0 and then fades to 1 over one
	/// second.
	/// </summary>
	private void PocketProtectorVisibility(bool visible) {
		if (PocketProtector.Length > 0) {
			for(int i = 0; i < PocketProtector.Length; i++) {
				if(PocketProtector[i] != null) {
					PocketProtector[i].SetActive(visible);
					if(visible) {
						TweenAlpha tweenAlpha = PocketProtector[i].GetComponent<TweenAlpha>();
						tweenAlpha.value = 0.0f;
						TweenAlpha.Begin(PocketProtector[i], 1.0f, 1.0f);
					}
				}
			}
		}
	}

	public void OnHealthChanged( int health, int shield )
	{
		for(int i = 0; i < MAX_POWERUPS; i++)
        {
            UISprite sprite = HealthBar[i].GetComponent<UISprite>();
            
	        // Slot i is lit when health exceeds i; e.g. health 2 lights slots 0 and 1 and darkens
	        // slot 2. Protector visibility is updated from the shield only when at least one slot
	        // is lit.
	        if( health > i ){
				PocketProtectorVisibility(shield > 0);
	            sprite.spriteName = "healthIndicator-ON";
			}
	        else
				sprite.spriteName = "healthIndicator-OFF";
		}
	}

}
