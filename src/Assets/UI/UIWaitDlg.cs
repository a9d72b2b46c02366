/*
 * Wait dialog whose extraData holds the item id that UIStoreScript reads back.
 */
using UnityEngine;

public class UIWaitDlg : MonoBehaviour {

    public int extraData;

	void Start () {
	
	}
	
	void Update () {
	
	}
}
