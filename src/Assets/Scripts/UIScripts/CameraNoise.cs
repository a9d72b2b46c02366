using UnityEngine;

public class CameraNoise : MonoBehaviour {
	private Vector3 current;
	// Use this for initialization
	void Start () {
		current = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = new Vector3(current.x + Mathf.Sin (Time.time + 2.0f) * 0.03f, current.y + Mathf.Sin (Time.time) * 0.02f, transform.position.z);
	}
}
