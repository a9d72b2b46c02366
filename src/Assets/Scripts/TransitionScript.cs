/*
 * Reads the level and character saved in the "transition" GameData store, activates the matching
 * character object under the transition panel, and starts loading the level additively in the
 * background. Close destroys this object.
 */
using UnityEngine;

public class TransitionScript : MonoBehaviour {
	private GameData transitionData;
	private Vector2 offset = new Vector2(0, 0);

	// Use this for initialization
	void Start () {
		transitionData = gameObject.AddComponent<GameData>();
		transitionData.Open("transition");

		string level = transitionData.GetValue("level");
		string character = transitionData.GetValue("character");

		transform.Find("UI Root/TransitionPanel/" + character).gameObject.SetActive(true);

		Application.LoadLevelAdditiveAsync(level);
	}

	// Update is called once per frame
	public void Update () {
	}

	public void Close() {
		Destroy(this.gameObject);
	}
}
