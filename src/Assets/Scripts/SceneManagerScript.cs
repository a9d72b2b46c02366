/*
 * Maps broadcast messages to scene loads. Start subscribes SelectCamera to each configured message
 * and, if a startup message is set, broadcasts it without needing a listener. On a matching
 * message it either loads the entry's scene directly or routes through the transition scene.
 * Before that scene loads, it writes the target level and the current character into the
 * "transition" GameData store, and TransitionScript reads those keys back.
 */
using UnityEngine;

public class SceneManagerScript : MonoBehaviour {
	
	[System.Serializable]
	public class CameraInfo {
		public string msg;
		public string scene;
		public bool useTransition;
	}
	
	public string msgStartup;
	public CameraInfo[] cameraSelector;
	public string transition;
	private GameData transitionData;
	
	// Use this for initialization
	void Start () {
		foreach( CameraInfo info in cameraSelector ) {
			NUBroadcastMessenger<string>.AddListener( info.msg, new Callback<string>(SelectCamera));
		}
		
		if( msgStartup != string.Empty ) {
			NUBroadcastMessenger<string>.Broadcast( msgStartup, msgStartup, MessengerMode.DONT_REQUIRE_LISTENER );
		}
	}

	private void SelectCamera(string msg) {
		CameraInfo selectedCameraInfo = null;
		foreach( CameraInfo info in cameraSelector ) {
			// There is no break, so if several entries share a message, the last one wins.
			if( info.msg == msg ) {
				selectedCameraInfo = info;
			}
		}
		if( selectedCameraInfo.useTransition ) {
			if( string.IsNullOrEmpty(transition) ) {
				Debug.LogWarning("No transition was set in the SceneManagerScript.");
			}
			else {
				transitionData = gameObject.AddComponent<GameData>();
				transitionData.Open("transition");
				transitionData.SetValue("level", selectedCameraInfo.scene);
				transitionData.SetValue("character", FindObjectOfType<GameManager>().GetCharacter().ToString());
				transitionData.Save();
				Application.LoadLevel(transition);
			}
		}
		else {
			// Avoids reloading the scene that is already showing.
			if( Application.loadedLevelName != selectedCameraInfo.scene ) {
				Application.LoadLevel(selectedCameraInfo.scene);
			}
		}
	}
	
	void OnDestroy()	
	{
		foreach( CameraInfo info in cameraSelector ) {
			NUBroadcastMessenger<string>.RemoveListener(info.msg, new Callback<string>(SelectCamera));
		}
	}
}
