/*
 * Plays soundPath whenever the TriggerMessage broadcast arrives, subscribing on Awake and
 * unsubscribing on destroy.
 */
using UnityEngine;

public class TriggeredSound : MonoBehaviour
{
	public string TriggerMessage;
	public string soundPath;

	void Awake()
	{
		NUBroadcastMessenger<string>.AddListener(TriggerMessage,new Callback<string>(Trigger) );
	}

	public void Trigger( string message )
	{
        SoundManager.Instance.Play(soundPath);
	}

	void OnDestroy()
	{
		// A new delegate for the same method on the same instance compares equal, so it matches
		// the one added.
		NUBroadcastMessenger<string>.RemoveListener(TriggerMessage,new Callback<string>(Trigger) );
	}
}
