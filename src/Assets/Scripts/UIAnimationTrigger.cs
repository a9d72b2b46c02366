/*
 * Fires Animator triggers in response to broadcast messages. Awake subscribes Trigger to each
 * configured message, Trigger sets the matching entry's trigger name on this object's Animator,
 * and OnDestroy unsubscribes.
 */
using UnityEngine;

public class UIAnimationTrigger : MonoBehaviour {
	[System.Serializable]
	public class TriggerInfo {
		public string msg;
		public string triggerName;
	}
	
	public TriggerInfo[] triggerMessages;
	
	void Awake() {
		// register all callbacks
		foreach( TriggerInfo info in triggerMessages ) {
			NUBroadcastMessenger<string>.AddListener( info.msg, new Callback<string>(Trigger));
		}
	}
	// Use this for initialization
	void Start () 
	{
	}
	
	private void Trigger(string msg) {
			// which message is this?
		TriggerInfo selectedInfo = null;
		foreach( TriggerInfo info in triggerMessages ) {
			if( info.msg == msg ) {
				selectedInfo = info;
				// Stops at the first match, so that entry wins if messages repeat.
				break;
			}
		}
		
		Animator animator = gameObject.GetComponent<Animator>();
		animator.SetTrigger(selectedInfo.triggerName);
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void OnDestroy()	
	{
		foreach( TriggerInfo info in triggerMessages ) {
			NUBroadcastMessenger<string>.RemoveListener(info.msg, new Callback<string>(Trigger));
		}
	}
}
