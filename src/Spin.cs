using UnityEngine;

/// <summary>
/// Rotates around Y at speed degrees per second. Powerup eases toward 25 times that speed for 0.3
/// s, then eases back.
/// </summary>
public class Spin : MonoBehaviour {
	public float speed = -50;
		
	float curSpeed;
	float curDestSpeed;
	float lerpSpeed = 1;
	// Use this for initialization
	void Start () {
		curSpeed = speed;	
		curDestSpeed = speed;
	}
	
	// Update is called once per frame
	void Update () {
	
		// This moves a fixed fraction of the gap each frame. At 60 fps and lerpSpeed 10, that is
		// about a sixth of the remaining difference.
		if(curSpeed != curDestSpeed)
			curSpeed = Mathf.Lerp(curSpeed, curDestSpeed, lerpSpeed * Time.deltaTime);
		
		transform.Rotate(0, curSpeed * Time.deltaTime, 0);	
	}
	
	public void Powerup()
	{
		curDestSpeed = speed * 25;
		lerpSpeed = 10;
		Invoke("StopPowerup", 0.3f);
	}
	
	void StopPowerup()
	{
		curDestSpeed = speed;	
		lerpSpeed = 5;
	}
	
}
