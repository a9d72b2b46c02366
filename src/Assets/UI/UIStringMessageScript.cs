/*
 * Broadcasts its message string when this object is clicked.
 */
using UnityEngine;

public class UIStringMessageScript : MonoBehaviour {
    public string message = string.Empty;
    public InventoryEventData MsgClick = new InventoryEventData();

    public void HandleOnClick(GameObject g)
    {
        // The message is both the event name and the payload, and listeners are optional.
        NUBroadcastMessenger<string>.Broadcast(message, message, MessengerMode.DONT_REQUIRE_LISTENER);
    }

    void Start()
    {
        UIEventListener.Get(this.gameObject).onClick += HandleOnClick;
    }
	
	void Update () {
	
	}
}
