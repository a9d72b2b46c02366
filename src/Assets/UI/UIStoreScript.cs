using UnityEngine;

/// <summary>
/// Opens the confirm, wait and failure dialogs as children of this object and polls the purchase
/// state each frame while a wait dialog exists.
/// </summary>
public class UIStoreScript : MonoBehaviour, IConfirmHandler {
    public UIConfirmDlg confirmDialog; // dialog for purchase confirmation
    public UIWaitDlg waitDialog;       // dialog to wait for purchase confirmation
    public UIMessageDlg messageDialog; // dialog in case of a failure
    private UIConfirmDlg confirmInstance;
    private UIWaitDlg waitInstance;
    private UIMessageDlg messageInstance;

	void Start () {
	
	}

    // return the suffix for a noun indicator
    private string GetSuffix(eInventoryItem name)
    {
        // Upgrades get no article; every other type gets " a". The leading space is needed because
        // SetProduct appends the suffix directly after "buy" or "upgrade".
        eInventoryType type = NUSingletonMonoBehaviour<InventoryManager>.Instance.GetInventoryType(name);
        string suffix = string.Empty;

        if (type != eInventoryType.IT_UPGRADE)
        {
            suffix = " a";
        }
        return suffix;
    }
    // start a purchase given an inventory item
    public void StartPurchase(eInventoryItem name, bool requireConfirm)
    {
        // The returned level is 0 when the item is not owned yet, which SetProduct uses to choose
        // between buy and upgrade wording.
        int level = NUSingletonMonoBehaviour<InventoryManager>.Instance.IsInventoryPurchased(name);

        if (requireConfirm)
        {
            NUSingletonMonoBehaviour<SoundManager>.Instance.Play("Audio/SFX/sfxMenuPopup");
            confirmInstance = (UIConfirmDlg)Instantiate(confirmDialog);
            confirmInstance.enabled = true;
            confirmInstance.confirmHandler = this;
            confirmInstance.extraData = (int)name;
            // The dialog carries the level to purchase, one above the current level, and hands it
            // back through DialogResult.
            confirmInstance.levelData = level + 1;
            // The dialog is parented here with a zero local position and unit scale, so it shows
            // centred at this object's scale.
            confirmInstance.transform.parent = this.gameObject.transform;
            confirmInstance.transform.localPosition = new Vector3(0, 0, 0);
            confirmInstance.transform.localScale = new Vector3(1, 1, 1);

            // show the message confirmation dialog
            string suffix = GetSuffix(name);

            // The price is for the next level. For example, the label reads "<name> for 250
            // credits?" when that level costs 250.
            confirmInstance.SetProduct(NUSingletonMonoBehaviour<InventoryManager>.Instance.GetInventoryName(name) + " for " +
                                        NUSingletonMonoBehaviour<InventoryManager>.Instance.GetInventoryPrice(name, level + 1) + " credits?", suffix, level);
            confirmInstance.Enable(true);
        }
        else
        {
            // purchase directly and wait for the result
            NUSingletonMonoBehaviour<InventoryManager>.Instance.PurchaseInventory(name, Mathf.Min(level + 1, 3));
            waitInstance = (UIWaitDlg)Instantiate(waitDialog);
            waitInstance.enabled = true;
            waitInstance.extraData = (int)name;
            waitInstance.transform.parent = this.gameObject.transform;
            waitInstance.transform.localPosition = new Vector3(0, 0, 0);
            waitInstance.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    // called when a button is clicked on the confirmation dialog
    public void DialogResult(eConfirmDlgResult result, int extraData, int levelData)
    {
        // if ok, then request purchase
        if(result == eConfirmDlgResult.OK) {
            NUSingletonMonoBehaviour<InventoryManager>.Instance.PurchaseInventory((eInventoryItem)extraData, levelData);
            waitInstance = (UIWaitDlg)Instantiate(waitDialog);
            waitInstance.enabled = true;
            waitInstance.extraData = extraData;
            waitInstance.transform.parent = this.gameObject.transform;
            waitInstance.transform.localPosition = new Vector3(0, 0, 0);
            waitInstance.transform.localScale = new Vector3(1, 1, 1);
        }
        
        // Runs for both OK and Cancel. Enable(false) turns store input back on and the dialog
        // colliders off before the dialog is destroyed.
        confirmInstance.Enable(false);
        confirmInstance.enabled = false;
        Destroy(confirmInstance.gameObject);
        confirmInstance = null;
    }

    // wait for purchase to complete and notify user of result
    void Update () 
    {
        // Only one wait dialog is tracked, and nothing is polled while it is null.
        if(waitInstance != null && NUSingletonMonoBehaviour<InventoryManager>.Instance.IsPurchaseComplete())
        {
            if(NUSingletonMonoBehaviour<InventoryManager>.Instance.DidPurchaseSucceed()) 
            {
                // CompletePurchase is only called on the success path.
                NUSingletonMonoBehaviour<InventoryManager>.Instance.CompletePurchase();
                
                // find the inventory node and call the success function
                FindInventoryItem((eInventoryItem)waitInstance.extraData).PurchaseSucceed();
            }
            else 
            {
                // find the inventory node and call the fail function
                FindInventoryItem((eInventoryItem)waitInstance.extraData).PurchaseFail();
                messageInstance = (UIMessageDlg)Instantiate(messageDialog);
	            messageInstance.enabled = true;
	            messageInstance.transform.parent = this.gameObject.transform;
	            messageInstance.transform.localPosition = new Vector3(0, 0, 0);
	            messageInstance.transform.localScale = new Vector3(1, 1, 1);
	            messageInstance.Enable(true);
            }
            // The wait dialog is removed on either outcome; clearing the reference stops further
            // polling.
            Destroy(waitInstance.gameObject);
            waitInstance = null;
        }
    }

    // Helper function to find inventory item node with name passed in
    public InventoryItem FindInventoryItem(eInventoryItem item)
    {
        // Scans the scene on every call and returns the first node with a matching inventoryName,
        // or null if there is none.
        InventoryItem[] nodes = FindObjectsOfType<InventoryItem>();
        foreach(InventoryItem node in nodes) {
            if(node.inventoryName == item)
                return node;
        }
        return null;
    }
}
