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
		foreach( TriggerInfo tmp in triggerMessages ) {
			NUBroadcastMessenger<string>.AddListener( tmp.msg, new Callback<string>(Trigger));
		}
	}
	// Use this for initialization
	void Start () 
	{
	}
	
	private void Trigger(string msg) {
			// which message is this?
		TriggerInfo selectedInfo = null;
		foreach( TriggerInfo tmp in triggerMessages ) {
			if( tmp.msg == msg ) {
				selectedInfo = tmp;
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
		foreach( TriggerInfo tmp in triggerMessages ) {
			NUBroadcastMessenger<string>.RemoveListener(tmp.msg, new Callback<string>(Trigger));
		}
	}
}
