/*
 * Tracks each player's progress toward awards. A shared award table lists the events each award
 * needs and how many of each, and a per-player store counts the events logged so far. LogEvent
 * raises the matching counts, and an award is earned once every count equals its requirement.
 * Earning one reports it to the social platform, shows a banner and logs an analytics event.
 * SetPlayer or Initialize has to run before the other methods, since they read the stores it
 * opens; Update saves changed counts on a 20-second timer.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;

public class AwardTracker : NUSingletonMonoBehaviour<AwardTracker> {
	private string m_name = "default";
	/// <summary>
	/// Set when LogEventForAward earns an award; NewAwards reads and clears it.
	/// </summary>
	bool m_bNewAward;
	private float m_fTimeSinceNameCheck = 0.0f;
	private GameObject m_awardsObject;
	private GameData m_awards;
	private GameObject m_eventsObject;
	private GameData m_events;
	
	/// <summary>
	/// Marks counts changed since the last save; Update writes them once m_fSaveTime passes 20
	/// seconds.
	/// </summary>
	private bool m_bSaveRequired = false;
	private float m_fSaveTime = 0f;
	private GameObject m_Banner;

	public GameObject banner {
		set {
			m_Banner = value;
		}
	}
	
	public AwardTracker () {
	}

	// Use this for initialization
	public void Start () {
		
	}

	/// <summary>
	/// Builds two GameData stores on new objects: the award table under a fixed name and the
	/// player's counts under a name built from m_name, which is why SetPlayer sets the name first.
	/// A player store with no items is seeded with each award's keys, each value looked up in the
	/// award table by key alone, and then saved.
	/// </summary>
	public void Initialize() {
		// rather than just using PlayerPrefs, giving ourselves a little more flexibility to,
		// eg backup etc.
		m_awardsObject = new GameObject ();
		m_awardsObject.name = "Awards";
		m_awardsObject.AddComponent<GameData> ();
		m_awards = m_awardsObject.GetComponent<GameData> ();
		m_awards.Open ("awards_android", true);
		m_eventsObject = new GameObject();
		m_eventsObject.name = m_name + "_award_tracking";
		m_eventsObject.AddComponent<GameData> ();
		m_events = m_eventsObject.GetComponent<GameData> ();
		m_events.Open (m_name + "_award_tracking");


		// Loaded achievements are passed to ProcessLoadedAchievements, which reads both stores
		// opened above.
		Social.LoadAchievements(ProcessLoadedAchievements);

		// If this is a new account, load up the account with awards.
		if (m_events.GetNumberOfItems () <= 0) {
			for (int i = 0; i < m_awards.GetNumberOfItems (); i++) {
				string awardName = m_awards.GetItemAt (i);
				if (m_events.GetNumberOfKeys (awardName) <= 0) {
					// new list, add it.
					for (int ii = 0; ii < m_awards.GetNumberOfKeys (awardName); ii++) {
						string awardKey = m_awards.GetKeyAt (awardName, ii);
						m_events.SetValue (awardName, awardKey, m_awards.GetValue (awardKey));
					}
				}
			}
			m_events.Save ();
		}
	}

	/// <summary>
	/// Syncs in both directions. Achievements the platform lists as completed but local counts
	/// don't satisfy are filled in locally. Awards complete locally but not listed as completed are
	/// reported at 100 percent, skipping the item named default.
	/// </summary>
	void ProcessLoadedAchievements (IAchievement[] achievements)
	{
		// See if any unlocked achievements require creation on local side
		foreach (IAchievement achievement in achievements)
		{
			if (achievement.completed) {
				if (CheckAward(achievement.id) == false) {
					// Some achievements can be awarded for logging in.
					TriggerAwardLocally(achievement.id);
				}
			}
		}

		// Make sure they're stored back to server again
		for (int j = 0; j < m_awards.GetNumberOfItems (); j++)
		{
			bool found = false;
			string awardName = m_awards.GetItemAt (j);
			if (awardName != "default") {
				bool bAchieved = CheckAward(awardName);
				if (bAchieved) {
					// we're allowed to report progress as we have loaded
					// all of the achievements
					foreach (IAchievement achievement in achievements) {
						if (achievement.id == awardName && achievement.completed) {
							found = true;
							break;
						}
					}
					if (!found) {
						IAchievement ach = Social.CreateAchievement ();
						ach.id = awardName;
						ach.percentCompleted = 100;
						ach.ReportProgress (result => { });
					}
				}
			}
		}
	}

	/// <summary>
	/// Sets every event count of the award to its requirement, which makes CheckAward true for it.
	/// </summary>
	void TriggerAwardLocally(string awardName) {
		int req = 0;
		for (int j = 0; j < m_awards.GetNumberOfKeys (awardName); j++) {
			string eventName = m_awards.GetKeyAt (awardName, j);
			req = m_awards.GetValueAsInt (awardName, eventName);
			m_events.SetValue (awardName, eventName, req.ToString ());
		}

	}

	public void SetPlayer(string name) {
		// disallow an empty name.
		if (name == string.Empty) {
			m_name = "default";
		} else {
			m_name = name;
		}

		Initialize ();

		// record the day played.
		RecordPlay();
	}
	 
	// monitor if player is returning at consecutive days
	public void RecordPlay() 
	{
		// Both dates are midnights, so playing yesterday gives exactly one day and adds one to
		// DaysInRow. Two or more days reset the streak to 1, and the same day gives zero and
		// changes nothing.
		System.DateTime dtNow = System.DateTime.Today;
		System.TimeSpan difference;
		string strLastPlayed = m_events.GetValue ("LastDayPlayed");
		if (strLastPlayed != string.Empty) {
			System.DateTime dtLastPlayed = System.DateTime.Parse (strLastPlayed);
			difference = dtNow - dtLastPlayed;
		} else {
			// A first play starts a streak of 1 and stores today, leaving the difference at zero
			// so the checks below change nothing.
			difference = System.TimeSpan.FromDays (0.0);
			m_events.SetValue("DaysInRow", "1");
			m_events.SetValue ("LastDayPlayed", dtNow.ToString());
		}

		int consecutive = m_events.GetValueAsInt ("DaysInRow");
		if ((difference >= System.TimeSpan.FromDays(1.0)) && (difference < System.TimeSpan.FromDays(2.0))){
			m_events.SetValue("DaysInRow", (consecutive + 1).ToString());
			m_events.SetValue ("LastDayPlayed", dtNow.ToString());
		} else if (difference >= System.TimeSpan.FromDays (2.0)) {
			m_events.SetValue("DaysInRow", "1");
			m_events.SetValue ("LastDayPlayed", dtNow.ToString());
		}
		m_events.Save ();

		consecutive = m_events.GetValueAsInt ("DaysInRow");
		// These fire on every call while the streak sits at 2 or 5, but LogEventForAward never
		// lets a count pass its requirement.
		if (consecutive == 2) {
			LogEvent ("TWODAYS");
		} else if (consecutive == 5) {
			LogEvent ("FIVEDAYS");
		}

		LogEvent ("PLAY");
	}

	public void LogEvent (string eventName) {
		LogEvent (eventName, 1);
	}
	 
	/// <summary>
	/// Adds count toward every award except the one named default that lists eventName among its
	/// keys.
	/// </summary>
	public void LogEvent (string eventName, int count) {
		for (int i = 0; i < m_awards.GetNumberOfItems (); i++) {
			string awardName = m_awards.GetItemAt (i);
			if (awardName != "default") {
				for (int j = 0; j < m_awards.GetNumberOfKeys (awardName); j++) {
					string nextEvent = m_awards.GetKeyAt (awardName, j);
					if (nextEvent == eventName) {
						if (LogEventForAward (awardName, eventName, count)) {
							// found a new award.
						}
					}

				}
			}
		}
	}

	// returns true if an award was just earned.
	bool LogEventForAward (string awardName, string eventname, int count) {
		bool bearnedAward = false;
		// Counts are clamped to the requirement so that CheckAward's exact comparison can be met:
		// required 5, achieved 4 and count 3 give 7, clamped to 5. Counts already at the
		// requirement are skipped, so an award is earned once.
		int required = m_awards.GetValueAsInt (awardName, eventname);
		int achieved = m_events.GetValueAsInt (awardName, eventname);
		if (achieved < required) {
			achieved += count;
			achieved = Mathf.Min (achieved, required);
			m_events.SetValue (awardName, eventname, achieved.ToString());
			m_bSaveRequired = true;
			if (CheckAward(awardName)) {
				m_bNewAward = true;
				IAchievement ach = Social.CreateAchievement();
				ach.id = awardName;
				ach.percentCompleted = 100;
				ach.ReportProgress(result => { });


				OnAwardUnlocked(awardName);
				// Earning an award is itself an event, so awards keyed on ACHIEVEMENT can unlock
				// in turn through this same path.
				LogEvent("ACHIEVEMENT");
				bearnedAward = true;
			}
		}
		return bearnedAward;
	}

	/// <summary>
	/// True when every event count of the award equals its requirement; an award with no keys in
	/// the table counts as earned.
	/// </summary>
	public bool CheckAward(string awardName) {
		for (int j = 0; j < m_awards.GetNumberOfKeys (awardName); j++) {
			string eventName = m_awards.GetKeyAt (awardName, j);
			int achieved = m_events.GetValueAsInt (awardName, eventName);
			int requirement = m_awards.GetValueAsInt (awardName, eventName);
			if (achieved != requirement) {
				return false;
			}
		}
		return true;
	}

	public void ForceSaveEvents() {
		m_events.Save ();
		m_bSaveRequired = false;
		m_fSaveTime = 0f;
	}

	/// <summary>
	/// Returns whether an award was earned since the last call and clears the flag.
	/// </summary>
	public bool NewAwards() {
		bool bReturnFlag = m_bNewAward;
		m_bNewAward = false;
		return bReturnFlag;
	}

	public void OnAwardUnlocked(string awardName) {
		// Display text sits in the award table under the award name plus _NAME; the award name
		// doubles as the banner image name.
		string text = m_awards.GetValue (awardName + "_NAME");
		TriggerBanner (text, awardName);
		NUSingletonMonoBehaviour<Flurry>.Instance.LogEventWithValue ("Achievement", awardName);
	}

	private void TriggerBanner(string text, string imageName) {
		// Does nothing until a banner is assigned through the banner property; that object needs
		// an AchievementsDisplay component.
		if (m_Banner) {
			m_Banner.SetActive(true);
			AchievementsDisplay banner = m_Banner.GetComponent<AchievementsDisplay>();
			banner.UnlockAchievement (text, imageName);
		}
	}

	public void Update() {
		// The timer keeps counting while nothing is pending, so a change made after a quiet spell
		// can be written on the very next frame.
		if (m_bSaveRequired && m_fSaveTime > 20f) {
			m_events.Save ();
			m_bSaveRequired = false;
			m_fSaveTime = 0f;
		}

		// Time.deltaTime reads zero when the time scale is zero, so the fixed step keeps the save
		// timer moving.
		if (Time.deltaTime == 0) {
			m_fSaveTime += Time.fixedDeltaTime;
		} else {
			m_fSaveTime += Time.deltaTime;
		}

		m_fTimeSinceNameCheck += Time.deltaTime;
		if (m_fTimeSinceNameCheck > 1.0f) {
			m_fTimeSinceNameCheck = 0f;
			string playerName=null;
			if (playerName!=null && m_name != playerName) {
				SetPlayer(playerName);
			}
		}
	}

}
