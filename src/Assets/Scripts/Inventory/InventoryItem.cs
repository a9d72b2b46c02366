/*
 * Base store tile for an inventory item. On each enable it finds its lock, background, selection
 * and name parts, fills in the item's data, price, sprite and name, and then refreshes its status.
 * Clicks and presses go through the UI event listener to virtual handlers that subclasses fill in.
 * Deselect picks Normal or Locked from the purchase level.
 */
using UnityEngine;


public class InventoryItem : MonoBehaviour {
	public eInventoryItem inventoryName;

	protected InventoryManager im;
	protected UISprite background;
	protected StoreSelection selection;
	protected StoreLockedItem[] lockableItems;
	protected InventoryEventData item_data;
	protected float m_fFlashTime;
	protected int m_purchaseLevel;
	protected GameObject m_lock;
	
	protected bool m_selected = false;
	void Awake()
	{
		// Awake runs before OnEnable, so item_data exists by the time SetupItem writes into it.
		im = NUSingletonMonoBehaviour<InventoryManager>.Instance;
		item_data = new InventoryEventData();
		item_data.message = string.Empty;
	}
	
	void Start () {
		Ready();
	}
	
	void Ready()
	{
		// Subscribed in Start rather than OnEnable, so repeated enables do not add duplicate
		// handlers.
		UIEventListener.Get(gameObject).onClick +=HandleOnClick;
		UIEventListener.Get(gameObject).onPress +=HandleOnPress;
	}
	
	// To be overriden by subclass
	protected virtual void SetupItem() { 
		Transform lockT = transform.Find("Lock");
		if(lockT != null)
			m_lock = lockT.gameObject;

		Transform backgroundT = transform.Find("Background");
		if(backgroundT)
			background = backgroundT.GetComponent<UISprite>();

		selection = GetComponentInChildren<StoreSelection>();
		lockableItems = GetComponentsInChildren<StoreLockedItem>();

		item_data.item_name = NUSingletonMonoBehaviour<InventoryManager>.Instance.GetInventoryName(inventoryName);
		item_data.item = inventoryName;
		item_data.item_object = this.gameObject;

		// Shows the price of the next level, so at level 1 the label gets the level 2 price, and
		// from level 3 on no price is set. On the first enable this still reads 0, since
		// UpdateStatus runs after SetupItem.
		if(m_purchaseLevel < 3 && m_lock)
		{
			UILabel label = m_lock.GetComponentInChildren<UILabel>();
			if(label != null)
				label.text = im.GetInventoryPrice(inventoryName, (m_purchaseLevel+1));
		}
		UI2DSprite sprite = transform.Find("Item").GetComponent<UI2DSprite>();
		if(sprite)
		{
			sprite.sprite2D = Resources.Load<Sprite> (im.GetSpritePath(inventoryName));
			sprite.MarkAsChanged();
			sprite.MakePixelPerfect();
		} 
		transform.Find("Name").GetComponent<UILabel>().text = item_data.item_name;
	}
	
	// To be overriden by subclass
	public virtual void SetSelected(InventoryItemPermanent.StoreStateEnum val) {
		switch(val)
		{
		case InventoryItemPermanent.StoreStateEnum.Selected:
			m_selected = true;
			break;
		default:
			m_selected = false;
			break;
		}
	}
	
	public void Deselect()
	{
		if(m_purchaseLevel > 0)
			SetSelected(InventoryItemPermanent.StoreStateEnum.Normal);
		else
			SetSelected(InventoryItemPermanent.StoreStateEnum.Locked);
	}
	
	// To be overriden by subclass
	public virtual void HandleOnClick(GameObject g)
	{
	}
	
	// To be overriden by subclass
	public virtual void HandleOnPress(GameObject g, bool state)
	{
	}
	
	public void OnEnable()
	{
		SetupItem();
		UpdateStatus();
	}
	
	public virtual void PurchaseSucceed()
	{
		
		UpdateStatus();
		NUSingletonMonoBehaviour<SoundManager>.Instance.Play("Audio/SFX/sfxCashRegister");
	}
	
	public virtual void PurchaseFail()
	{
		NUSingletonMonoBehaviour<SoundManager>.Instance.Play("Audio/SFX/sfxPurchasedFailed");
	}
	
	public virtual void UpdateStatus()
	{
		
		
	}
	public virtual void Refresh(){}


	void Update () {
	}
}
