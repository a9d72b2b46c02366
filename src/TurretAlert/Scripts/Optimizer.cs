using UnityEngine;

/*
 * Optimizer
 * 
 * Measures the frame rate over each second of frames, and the share of a
 * frame spent drawing (nothing is drawn here, so it stays 0); GameManager
 * turns projectors off and on from them.
 */
public class Optimizer : MonoBehaviour
{
	public float m_fps = 30.0f;
	public float renderPercentage = 0.0f;
	public float sampleTime = 1.0f;

	private float m_fTime;
	private int m_iFrames;

	void Update()
	{
		m_iFrames++;
		m_fTime += Time.unscaledDeltaTime;
		if (m_fTime >= sampleTime)
		{
			m_fps = m_iFrames / m_fTime;
			m_iFrames = 0;
			m_fTime = 0.0f;
		}
	}
}
