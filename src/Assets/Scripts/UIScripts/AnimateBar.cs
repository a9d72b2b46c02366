/*
 * Grows a score bar and its label from zero to Value while sliding the bar from its start position
 * to EndLocation. Progress is driven by DateTime, so it ignores the game time scale. A looping
 * sound rises in pitch from 1 to 1.5 as progress goes. When the count reaches Value, the bar calls
 * OnDone, drops the callback if it returns true, stops the sound and disables itself.
 */
using UnityEngine;
using System;

public delegate bool OnBarAnimated();
public class AnimateBar : MonoBehaviour {
	public GameObject Label;
	public float Value = 10000.0f;
	public float Speed = 1.0f;
	public OnBarAnimated OnDone;
	public Vector2 EndLocation = new Vector2();
	private UILabel label;
	private float currentValue;
	private float lerpVal;
	private Vector2 StartLocation;
	private DateTime m_lastTime;
	
	// Use this for initialization
	void Awake () {
		currentValue = 0.0f;
		if (StartLocation == Vector2.zero)
		{
			StartLocation = transform.localPosition;
		}
		transform.localPosition = StartLocation;
	}
	void Start() {
		m_lastTime = DateTime.Now;
		
		SoundManager.Instance.StartLoop("Audio/SFX/sfxScoreBar");
	}
	void Update () {
		if( label == null )
			label = Label.GetComponent<UILabel>();
		
		DateTime now = DateTime.Now;
		TimeSpan ts = now.Subtract(m_lastTime);
		m_lastTime = DateTime.Now;
		
		// Lerp clamps lerpVal to 1, so at Speed 0.5 the bar finishes after two seconds.
		lerpVal += (float)ts.TotalSeconds * Speed;
		currentValue = Mathf.Lerp( 0, Value, lerpVal );
		
		SoundManager.Instance.SetLoopPitch("Audio/SFX/sfxScoreBar", Mathf.Lerp(1,1.5f,lerpVal) );
		
		transform.localPosition = Vector2.Lerp(StartLocation, EndLocation, lerpVal);
		if( label != null )
			label.text = currentValue.ToString("0");
		if( currentValue == Value )	{
			if(OnDone != null){
				bool done = OnDone();
				if( done )
					OnDone = null;
			}
			SoundManager.Instance.StopLoop("Audio/SFX/sfxScoreBar");
			this.enabled = false;
		}
	}
	
	void OnDestroy() {
		SoundManager.Instance.StopLoop("Audio/SFX/sfxScoreBar");
	}
}
