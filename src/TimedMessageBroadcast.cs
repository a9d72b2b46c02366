/*
 * Counts time down each frame and, when the countdown crosses zero, broadcasts message as both
 * event name and payload. No listener is required.
 */
using UnityEngine;

public class TimedMessageBroadcast : MonoBehaviour
{
	public string	message;
	public float	time;

	void Update()
	{
		if ( time >= 0 )
		{
			time -= Time.deltaTime;

			if ( time <= 0 )
			{
				if ( message != null && message != string.Empty )
				{
					NUBroadcastMessenger<string>.Broadcast(message,message,MessengerMode.DONT_REQUIRE_LISTENER);
				}
			}
		}

	}
}
