/*
 * Keeps the object at full size for 1.5 seconds, then shrinks and spins it at 200 degrees per
 * second for 0.5 seconds before destroying it.
 */
using UnityEngine;

public class BrainBowl : MonoBehaviour 
{
	float lifetime = 1.5f;
	float deathtime = 0.5f;
	void Update()
	{
		if(lifetime > 0)
		{
			lifetime-=Time.deltaTime;
			
		}
		else
		{
			deathtime-=Time.deltaTime;
		}
		
		if(lifetime < 0)
		{
		    transform.localScale -= new Vector3(Time.deltaTime, Time.deltaTime, Time.deltaTime) ;
			transform.Rotate(transform.up, Time.deltaTime * 200);
		}
		
		if(deathtime < 0)
			Destroy(gameObject);
	}
}
