/*
 * Counts a UILabel up from 0 to Value after a delay, measured with DateTime so the game time scale
 * has no effect. The counting sound loop starts when the delay runs out. When the count reaches
 * Value, the sound stops, OnDone is called and dropped if it returns true, and the component
 * destroys itself.
 */
using UnityEngine;
using System;

public delegate bool OnLabelValueDone();
public class ScoreNumber : MonoBehaviour
{
    public float delay = 0.15f;
    public float Speed = 1.0f;
	public float Value = 999.0f;
    public OnLabelValueDone OnDone;
	private float currentValue;
    private UILabel uiLabel;
	private float lerpVal;
	private DateTime m_lastTime;
    
    void Awake()
    {
        currentValue = 0.0f;
    }

	void Start()
	{
		m_lastTime = DateTime.Now;
	}
    
    void Update()
    {

        // The delay is reduced by real elapsed time each frame, and frames still inside it return
        // early.
        if (delay > 0)
        {
            delay -= (float)DateTime.Now.Subtract(m_lastTime).TotalSeconds;
            m_lastTime = DateTime.Now;

            if (delay <= 0)
            {
                SoundManager.Instance.StartLoop("Audio/SFX/sfxPointCount");
            }
            else
            {
                return;
            }
        }

        if (uiLabel == null)
        {
            uiLabel = this.GetComponent<UILabel>();
        }
        
        DateTime now = DateTime.Now;
		TimeSpan ts = now.Subtract(m_lastTime);
		m_lastTime = DateTime.Now;
		
		// With Speed 1 the count reaches Value one second after the delay ends, because Lerp
		// clamps lerpVal past 1.
		lerpVal += (float)ts.TotalSeconds * Speed;
        currentValue = Mathf.Lerp(0, Value, lerpVal);

		if( uiLabel != null )
			uiLabel.text = currentValue.ToString("0");
		if( currentValue >= Value ) {
			if(OnDone != null){
				bool done = OnDone();
				if( done )
					OnDone = null;
			}
			
			SoundManager.Instance.StopLoop("Audio/SFX/sfxPointCount");
			
			Destroy(this);
		}
    }
    
    void OnDestroy()
    {
        SoundManager.Instance.StopLoop("Audio/SFX/sfxPointCount");
    }
}
