/*
 * Grants a daily bonus of 100 credits. On Start it compares today's date with the stored
 * LastPlayed value. If the dates differ or no value is stored, the award is paid half a second
 * later with a sound and a message dialog. Today's date is saved on every start.
 */
using UnityEngine;
using System;

public class DailyAward : MonoBehaviour 
{
	float m_fAwardDelay = 0;
	public UIMessageDlg messageDialog;
	private UIMessageDlg messageInstance;
	
	void Start()
	{
		DailyAwardCheck();
	}
	
	void DailyAwardCheck()
	{
		DateTime currentTime = DateTime.Today;
		string lastPlay = Globals.GetStats().GetValue("LastPlayed");
		DateTime lastTime = DateTime.Today;
		// An empty value leaves lastTime set to today, so the empty check on the next test is what
		// triggers the first award.
		if(lastPlay != string.Empty)
			lastTime = DateTime.Parse(lastPlay);
		
		// DateTime.Today carries no time of day. A last play on any earlier or later date counts
		// as a new day.
		if(currentTime != lastTime || lastPlay == string.Empty)
		{
			m_fAwardDelay = 0.5f;
		}
		// Saving on every start means a second launch on the same day finds a match and gets no
		// award.
		Globals.GetStats().SetValue("LastPlayed", currentTime.ToString());
		Globals.GetStats().Save();
	}
	
	void Update()
	{
		if(m_fAwardDelay > 0)
		{
			m_fAwardDelay-=Time.deltaTime;
			if(m_fAwardDelay <= 0)
			{
				int credits = 100;
				NUSingletonMonoBehaviour<InventoryManager>.Instance.AddCredits(credits);
				NUSingletonMonoBehaviour<SoundManager>.Instance.Play("Audio/SFX/sfxCoinAdd");
	        
	       
	    
                 messageInstance = (UIMessageDlg)(UIMessageDlg.Instantiate(messageDialog));
                messageInstance.enabled = true;
                messageInstance.SetText("Congratulations!\nYour daily play bonus is\n" + credits.ToString() + " credits.");
                // The dialog is parented under this object at its local origin with unit scale.
                messageInstance.transform.parent = this.gameObject.transform;
                messageInstance.transform.localPosition = new Vector3(0f, 0f, 0f);
                messageInstance.transform.localScale = new Vector3(1f, 1f, 1f);
            }		
        }

    }
}
