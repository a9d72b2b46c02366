using UnityEngine;

/*
 * UIConfirmDlg
 * 
 * This is a confirmation dialog with OK and Cancel
 * buttons. Set the confirmHandler object to receive calls
 * back when a button is pressed.
 */
public class UIConfirmDlg : MonoBehaviour {

    /// <summary>
    /// OK and Cancel are optional; Start only subscribes to the buttons that are assigned.
    /// </summary>
    public UIButton ok;         // ok button
    public UIButton cancel;     // cancel button
    public IConfirmHandler confirmHandler;
    /// <summary>
    /// Item id cast to int and the level to purchase. Both are passed unchanged to the handler.
    /// </summary>
    public int extraData;
    public int levelData;

    // Initialize callback notifications
	void Start () {
        // let us be notified when the ok button is clicked
        if(ok != null) {
            UIEventListener.Get(ok.gameObject).onClick += HandleOk;
        }
        // let us be notified when the cancel button is clicked
        if(cancel != null) {
            UIEventListener.Get(cancel.gameObject).onClick += HandleCancel;
        }
	}

    // called when ok button is pressed
    public void HandleOk(GameObject g)
    {
        // With no handler the click is logged and dropped, and the dialog stays open.
        if(confirmHandler == null) {
            Debug.Log("confirm dialog doesn't have handler set");
            return;
        }
        
        // notify the handler
        confirmHandler.DialogResult(eConfirmDlgResult.OK, extraData, levelData);
    }

    /// <summary>
    /// Level 0 gives the "buy" wording, any other level gives "upgrade". The suffix is concatenated
    /// directly, e.g. "Do you want to buy" + " a".
    /// </summary>
    public void SetProduct(string desc, string suffix, int level)
    {
        if (level == 0)
            transform.Find("purchase_text1").GetComponent<UILabel>().text = "Do you want to buy" + suffix;
        else
            transform.Find("purchase_text1").GetComponent<UILabel>().text = "Do you want to upgrade" + suffix;

        transform.Find("info_text").GetComponent<UILabel>().text = desc;
    }

    // called when cancel button is pressed
    public void HandleCancel(GameObject g)
    {
        if(confirmHandler == null) {
            Debug.Log("confirm dialog doesn't have handler set");
            return;
        }
        
        // notify the handler
        confirmHandler.DialogResult(eConfirmDlgResult.CANCEL, extraData, levelData);
    }

    /// <summary>
    /// Store input is turned off while the dialog is enabled and back on when it is disabled. The
    /// scale tween restarts on every call, including on disable.
    /// </summary>
    public void Enable(bool enable)
    {
        TweenScale tweenScale = GetComponentInChildren<TweenScale>();
        if (tweenScale)
        {
            tweenScale.ResetToBeginning();
            tweenScale.PlayForward();
        }

        FindObjectOfType<StoreGUIManager>().EnableInput(!enable);

        // Colliders follow the enable flag so the dialog buttons only take clicks while it is
        // shown.
        Collider[] colliders = GetComponentsInChildren<Collider>();
        foreach (Collider collider in colliders)
        {
            collider.enabled = enable;
        }
    }
}
