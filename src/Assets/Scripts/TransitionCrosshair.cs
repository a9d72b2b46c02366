/*
 * Animates a transition crosshair with two repeating timers started in Start. One timer jumps the
 * whole object to a random position within a fraction of the background widget's bounds and gives
 * it a random z rotation. The other toggles the inner crosshair on and off. OnDestroy cancels
 * both.
 */
using UnityEngine;

public class TransitionCrosshair : MonoBehaviour {
	public GameObject InnerCrosshair;
	public GameObject background;

	private Vector3 innerCrosshairRotation;
	public float moveFrequency = 1.0f;
	public float blinkFrequency = 0.25f;

	void Start () {
		innerCrosshairRotation = InnerCrosshair.transform.rotation.eulerAngles;
		this.InvokeRepeating("MoveCrosshair", 0, moveFrequency);
        this.InvokeRepeating("BlinkCrosshair", 0, blinkFrequency);
	}
	
    void OnDestroy()
    {
        this.CancelInvoke();
    }
	
	void MoveCrosshair() {
		Vector3 crosshairPos = Vector3.zero;
		Vector2 extents = Vector2.zero;
		Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(background.transform);
		// Halves the widget extents and divides by screen size; e.g. extents.x 400 on a
		// 1600-pixel-wide screen gives a range of ±0.125.
		extents.x = (bounds.extents.x * 0.5f) / Screen.width;
		extents.y = (bounds.extents.y * 0.5f) / Screen.height;
		
		crosshairPos.x = Random.Range(-extents.x, extents.x);
		crosshairPos.y = Random.Range(-extents.y, extents.y);
		
		this.transform.position = crosshairPos;
		
		Vector3 rot = innerCrosshairRotation;
		rot.z = Random.Range(0f, 259f);
		this.transform.rotation = Quaternion.Euler(rot);
	}
	
	void BlinkCrosshair() {
		InnerCrosshair.SetActive(!InnerCrosshair.activeSelf);
	}
}
