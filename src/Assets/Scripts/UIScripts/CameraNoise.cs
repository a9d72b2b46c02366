using UnityEngine;

public class CameraNoise : MonoBehaviour {
	private Vector3 startPosition;
	// Use this for initialization
	void Start () {
		startPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		// Sways around the start position by up to 0.03 in x and 0.02 in y. The x wave is shifted
		// by 2 radians.
		transform.position = new Vector3(startPosition.x + Mathf.Sin (Time.time + 2.0f) * 0.03f, startPosition.y + Mathf.Sin (Time.time) * 0.02f, transform.position.z);
	}
}
