/*
 * Turns this object toward target_obj each frame using a Slerp factor of 30 times deltaTime. At 60
 * fps that closes half the remaining angle per frame. The object snaps once the factor reaches 1.
 */
using UnityEngine;



public class Target : MonoBehaviour
{
	public Transform target_obj = null;
	private float Rotate_speed = 30.0f;
	
	void Update()
	{
		Vector3 toTarget = (target_obj.position - transform.position);
		
		Quaternion rotation = Quaternion.LookRotation(toTarget);
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Rotate_speed * Time.deltaTime);
		
		// Used for in-editor raycast debugging
		Debug.DrawRay(transform.position, toTarget, Color.green);
		
	}
}
