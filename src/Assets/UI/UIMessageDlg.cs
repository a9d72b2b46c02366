using UnityEngine;

public class UIMessageDlg : MonoBehaviour {

    public int extraData;
    public UIButton ok;

    // Initialize callback notifications
	void Start () {
        // let us be notified when the ok button is clicked
        if(ok != null) {
            UIEventListener.Get(ok.gameObject).onClick += HandleOk;
        }
	}

    // set the text to show on the dialog
    public void SetText(string text)
    {
        UILabel label = GetComponentInChildren<UILabel>();
        if (label)
        {
            label.text = text;
        }
    }
    
    // called when ok button is pressed
    public void HandleOk(GameObject g)
    {
        // Destroying the dialog triggers OnDestroy, which restores store input.
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        // The store may already be gone during scene teardown, so the lookup result is checked.
        StoreGUIManager storeGUI = FindObjectOfType<StoreGUIManager>();
        if (storeGUI)
        {
            storeGUI.EnableInput(true);
        }
    }

    public void Enable(bool enable)
    {
        FindObjectOfType<StoreGUIManager>().EnableInput(false);

        Collider[] colliders = GetComponentsInChildren<Collider>();
        foreach (Collider collider in colliders)
        {
            collider.enabled = enable;
        }
    }

    void Update () {

    }
}
