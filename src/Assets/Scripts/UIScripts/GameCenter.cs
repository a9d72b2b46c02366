using UnityEngine;

public class GameCenter : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Button handler that opens the platform achievements screen through Unity's Social API.
	/// </summary>
	public void OnGameCenterPressed()
	{
		Social.ShowAchievementsUI();
	}
}
