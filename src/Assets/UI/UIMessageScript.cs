/*
 * Broadcasts a shared InventoryEventData under "button_click" each time this object is clicked.
 */
using UnityEngine;

public class UIMessageScript : MonoBehaviour {
    public string message = string.Empty;
    public InventoryEventData MsgClick = new InventoryEventData();

    public void HandleOnClick(GameObject g)
    {
        NUBroadcastMessenger<InventoryEventData>.Broadcast("button_click", MsgClick);
    }

	void Start () {
        // Copied once here, so later edits to message never reach MsgClick.
        MsgClick.message = message;
        UIEventListener.Get(this.gameObject).onClick += HandleOnClick;
	}
	
	void Update () {
	    
	}
}
