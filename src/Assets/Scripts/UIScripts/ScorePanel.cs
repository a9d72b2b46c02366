/*
 * Reveals the score labels one after another. DrawNumber adds a ScoreNumber to the label at
 * labelCtr, carrying its score. That counter's OnDone advances labelCtr and draws the next label,
 * and NotifyComplete is called once after the last. The four setters fill Scores slots 0 to 3.
 */
using UnityEngine;

public class ScorePanel : MonoBehaviour {
	public GameObject[] Labels;
	public int[] Scores;
	private uint labelCtr;
    private bool m_bFirst = true;
	public NotifyComplete NotifyComplete;
	// Use this for initialization
	void Start () {
		SoundManager.Instance.Play("Audio/SFX/sfxSwish");
		labelCtr = 0;
	}
	
	public void IntroSound()
	{
	}

	public void SetDefeatCount( int count ) {
		Scores[0] = count;
	}
	public void SetCreditsCollectedCount( int credits ) {
		Scores[1] = credits;
	}
	public void SetScore( int score ) {
		Scores[2] = score;
	}
	public void SetTotalCredits( int credits ) {
		Scores[3] = credits;
	}
	
	public void DrawNumber() {
		
		if( labelCtr >= Labels.Length ) {
			return;
		}
		
		if( Labels.Length != Scores.Length ) {
			Debug.LogError("The scores and labels should match lengths.");
			Debug.DebugBreak();
			return;
		}
		
		ScoreNumber num = Labels[labelCtr].AddComponent<ScoreNumber>();
        if( m_bFirst )
            num.delay = 0.75f;
		num.Value = Scores[labelCtr];
		num.OnDone += new OnLabelValueDone(OnDone);
        m_bFirst = false;
	}
	
	private bool OnDone() {
		labelCtr++;
		if( labelCtr == Labels.Length && NotifyComplete != null ) {
			NotifyComplete();
		}
		DrawNumber();
		return true;
	}
}
