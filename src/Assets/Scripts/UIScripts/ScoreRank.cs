/*
 * Animates two bars comparing the best score (bar 0) and the current score (bar 1). Awake finds
 * the bars among the children and disables them, and the setters fill their values. DisplayScore
 * sets each bar's end height and speed, then enables the bars together or one at a time. In
 * sequential mode, each bar's OnDone enables the next, and after the last bar a new-record sound
 * plays if the current score beat the best.
 */
using UnityEngine;

public class ScoreRank : MonoBehaviour {
    private AnimateBar[] animateBars;
    public bool m_Sequental = true;
    
    private int barCtr;
    private bool m_bNewHighScore;
    
    void Awake()
    {
        animateBars = gameObject.GetComponentsInChildren<AnimateBar>();
        DisableBarChartAnimations();
    }
    
    private void DisableBarChartAnimations()
    {
        foreach (AnimateBar x in animateBars)
        {
            x.enabled = false;
        }
    }

    public void SetCurrentHighScore( int score ) {
        animateBars[1].Value = score;

		// Each threshold is checked on its own, so 80000 logs both HISCORE_1 and HISCORE_2.
		if( score > 50000 ) {
            NUSingletonMonoBehaviour<AwardTracker>.Instance.LogEvent( "HISCORE_1" );
		}
		if( score > 75000 ) {
            NUSingletonMonoBehaviour<AwardTracker>.Instance.LogEvent( "HISCORE_2" );
		}
		if( score > 100000 ) {
            NUSingletonMonoBehaviour<AwardTracker>.Instance.LogEvent( "HISCORE_3" );
		}
	}
    public void SetBestHighScore( int score ) {
        animateBars[0].Value = score;
    }
    public void DisplayScore() {
        // The new position of Best should always be less than the new position of Current
        float ratio = animateBars[0].Value / animateBars[1].Value;
        float BestPos = 167;
        float BestSpeed = 1;
        float CurrentPos = 0;
        float CurrentSpeed = 1;
        if( ratio < 1 ) {
            BestPos = Mathf.Max(Mathf.Min(359*ratio, 359), 0) - 192;
            CurrentPos = 167;
            // The smaller bar moves at 1−ratio and the larger at ratio, each floored at 0.3.
            BestSpeed = Mathf.Max(1-ratio, 0.3f);
            CurrentSpeed = Mathf.Max(ratio, 0.3f);
            m_bNewHighScore = true;
        }
        else {
            ratio = 1/ratio;
            CurrentPos = Mathf.Max(Mathf.Min(359*ratio, 359), 0) - 192;
            BestPos = 167;
            BestSpeed = Mathf.Max(ratio, 0.3f);
            CurrentSpeed = Mathf.Max(1-ratio, 0.3f);
        }
        animateBars[0].EndLocation.y = BestPos;
        animateBars[0].Speed = BestSpeed;
        animateBars[1].EndLocation.y = CurrentPos;
        animateBars[1].Speed = CurrentSpeed;

        barCtr = 0;
        if( m_Sequental ) {
            for (int i = 0; i < animateBars.Length; i++)
            {
                animateBars[i].OnDone += new OnBarAnimated(OnDone);                
            }

            animateBars[barCtr].enabled = true;
        }
        else {
            for(int i = 0; i < animateBars.Length; i++)
            {
                animateBars[i].enabled = true;
            }
        }
    }
    
    private bool OnDone()
    {
        barCtr++;
        if (barCtr < animateBars.Length)
        {
            animateBars[barCtr].enabled = true;
        }
        else if (m_bNewHighScore)
        {
            SoundManager.Instance.Play("Audio/SFX/sfxNewRecord");
        }
        return true;
    }
}
