/*
 * Store tile for items bought once, whose three states drive the selection highlight and every
 * lockable child. Clicking an owned item makes it the only selection and, after 0.2 seconds,
 * passes its data to the store manager. Clicking an unowned item starts a purchase instead.
 */
using UnityEngine;


public class InventoryItemPermanent : InventoryItem {
	
	public enum StoreStateEnum {
		Locked,
		Normal,
		Selected
	};
	
	public override void HandleOnClick(GameObject g)
	{
		base.HandleOnClick(g);
		if(im.IsInventoryPurchased(inventoryName) > 0)
		{
			StoreGUIManager sgm = FindObjectOfType<StoreGUIManager>();
			sgm.DeselectAllItems();
			
			SetSelected(StoreStateEnum.Selected);
			
			sgm.RefreshAllItems();
			
			Invoke("DeferredClick", 0.2f);
		}
		else
		{
			UIStoreScript store = FindObjectOfType<UIStoreScript>();
			store.StartPurchase(inventoryName, true);
			FindObjectOfType<StoreGUIManager>().DeselectAllItems();
		}
	}
	
	public override void HandleOnPress(GameObject g, bool state)
	{
		base.HandleOnPress(g, state);
		// A press shows the highlight. On release the tile falls back to Normal or Locked unless
		// this item is the selected one.
		if(state == true)
			selection.SetState(StoreStateEnum.Selected);
		else if (m_selected == false)
		{
			if(im.IsInventoryPurchased(inventoryName) > 0)
				selection.SetState(StoreStateEnum.Normal);
			else
				selection.SetState(StoreStateEnum.Locked);
		}
	}

	void DeferredClick()
	{
		FindObjectOfType<StoreGUIManager>().HandlePurchasedItem(item_data);
	}
	
	void RemoveLock()
	{
		if(m_lock != null)
			m_lock.SetActive(false);
	}
	
	public override void UpdateStatus()
	{
		m_purchaseLevel = im.IsInventoryPurchased(inventoryName);
		// Any level above zero counts as owned: the tile is unlocked and its state is mirrored
		// onto each lockable child.
		if (m_purchaseLevel > 0)
		{
			RemoveLock();
			background.spriteName = "store-background-available";
			
			StoreStateEnum val = StoreStateEnum.Normal;
			if(m_selected == true)
			{
				val = StoreStateEnum.Selected;
			}
			selection.SetState(val);
			
			for(var j=0; j < lockableItems.Length; j++)
			{
				lockableItems[j].Lock(val);
			}
		}
		else
		{
			for(var j=0; j < lockableItems.Length; j++)
			{
				lockableItems[j].Lock(StoreStateEnum.Locked);
			}
            if(selection)
    			selection.SetState(StoreStateEnum.Locked);
		}
		
		base.UpdateStatus();
	}
	public override void Refresh()
	{
		
		// Uses the level cached by the last UpdateStatus instead of asking the manager again.
		if(m_purchaseLevel > 0)
		{
			if(m_selected == true)
				selection.SetState(StoreStateEnum.Selected);
			else
				selection.SetState(StoreStateEnum.Normal);
		}
	}
	
	public override void PurchaseSucceed()
	{
		base.PurchaseSucceed();
		
		FindObjectOfType<StoreGUIManager>().DeselectAllItems();
	}
}
