using UnityEngine;

/*
 * PauseMenu
 * 
 * The pause menu: HUD turns its object on and sets the time scale; each
 * "MsgPause" it shows its children if they were hidden and hides them if
 * they were shown.
 */
public class PauseMenu : MonoBehaviour
{
	public bool Visible;

	void Start()
	{
		NUBroadcastMessenger<string>.AddListener("MsgPause", new Callback<string>(Toggle));
	}

	public void Toggle(string msg)
	{
		Visible = !Visible;
		NGUITools.SetActiveChildren(gameObject, Visible);
	}

	void OnDestroy()
	{
		NUBroadcastMessenger<string>.RemoveListener("MsgPause", new Callback<string>(Toggle));
	}
}
