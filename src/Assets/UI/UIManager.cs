using UnityEngine;
using System;

/*
 * UIManager
 * 
 * This class provides an event handler that will
 * pass through the UIWidget onclick events for widgets you 
 * specify in the Unity editor. The message that is broadcast
 * is the message set for the widget.
 */
public class UIManager : MonoBehaviour {

    /// <summary>
    /// One entry per widget, configured in the editor. Its message is broadcast both as the event
    /// name and as the payload.
    /// </summary>
    [Serializable]
    public class WidgetMessage
    {
        public UIWidget widget;                     // UI widget event will be attached
        public eUICallback eventType;               // UIWidget event to capture
        public string message;                      // message to send
    };

    public enum eUICallback {
        OnClick,
        OnSelect,
        OnDoubleClick,
    };

    public WidgetMessage[] widgetMessages;          // set up in the Unity editor
	
	// Initialize our event handler callbacks
	void Start () {
        
        // for each widget create an event handler
        foreach(WidgetMessage widgetMessage in widgetMessages) {
            // Null entries and entries without a widget are skipped, so partly filled editor
            // arrays do not throw.
            if(widgetMessage != null && widgetMessage.widget != null && widgetMessage.widget.gameObject != null) // if the widget has been set, create a callback
            {
                // attach to this widget's click event
                UIEventListener.Get(widgetMessage.widget.gameObject).onClick += HandleOnClick;
            }
        }
	}

    // called when a widget is clicked
    public void HandleOnClick(GameObject g)
    {
        foreach(WidgetMessage widgetMessage in widgetMessages) {
            if(widgetMessage == null || widgetMessage.widget == null) {
                continue;
            }
            // Every matching entry broadcasts, so a widget listed twice sends its message twice.
            if(widgetMessage.widget.gameObject == g) {                              // find a match
                NUBroadcastMessenger<string>.Broadcast(widgetMessage.message, widgetMessage.message);        // send the message
            }
        }
    }

	// Update is called once per frame
	void Update () {
	
	}

    void OnDestroy()
    {

    }
}
