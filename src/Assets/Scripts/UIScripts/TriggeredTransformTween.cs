/*
 * Replays the required TweenTransform from its start whenever the broadcast message named by
 * TriggerMessage arrives. The listener is added in Start and removed in OnDestroy.
 */
using UnityEngine;

[RequireComponent(typeof(TweenTransform))]
public class TriggeredTransformTween : MonoBehaviour {
    public string TriggerMessage;
	// Use this for initialization
	void Start () {
        NUBroadcastMessenger<string>.AddListener(TriggerMessage, new Callback<string>(Trigger));
	}

    public void Trigger(string message) {
        TweenTransform tweenTransform = GetComponent<TweenTransform>();
        if (tweenTransform) {
            tweenTransform.ResetToBeginning();
            tweenTransform.PlayForward();
        }
    }
    void OnDestroy()
    {
        NUBroadcastMessenger<string>.RemoveListener(TriggerMessage, new Callback<string>(Trigger));
    }
}
