/*
 * Store tile for a consumable powerup. Pressing and releasing toggle its highlight, and a click
 * starts a non-upgrade purchase through the store. A successful purchase updates the saved count,
 * informs the store GUI manager and spins the tile.
 */
using UnityEngine;

public class InventoryItemPowerup : InventoryItem 
{		
	protected override void SetupItem()
	{		
		base.SetupItem();
		
		background.spriteName = "store-background-available";	
		
		InventoryItemPermanent.StoreStateEnum state = InventoryItemPermanent.StoreStateEnum.Normal;
		if (m_selected) state = InventoryItemPermanent.StoreStateEnum.Selected;
		selection.SetState(state);
	}

	public override void HandleOnClick(GameObject g)
	{
		// Clicks are ignored once the store GUI manager reports three or more powerups.
		if (FindObjectOfType<StoreGUIManager>().GetPowerupCount() < 3) 
		{
			base.HandleOnClick(g);			
			
			UIStoreScript store = FindObjectOfType<UIStoreScript>();
			
			store.StartPurchase(inventoryName, false);
		}
	}	

	public override void HandleOnPress(GameObject g , bool state)
	{
		base.HandleOnPress(g, state);
		if (state)
		{
			selection.SetState(InventoryItemPermanent.StoreStateEnum.Selected);
		}		
		else 
		{
			selection.SetState(InventoryItemPermanent.StoreStateEnum.Normal);
		}
	}
	
	public override void PurchaseSucceed()
	{
		base.PurchaseSucceed();
		
		// ConsumeInventory only lowers a count above zero and returns false otherwise.
		im.ConsumeInventory(inventoryName);
		
		FindObjectOfType<StoreGUIManager>().HandlePurchasedItem(item_data);
		
		Spin spin = GetComponentInChildren<Spin>();
		spin.Powerup();
	}

	public override void PurchaseFail()
	{
		base.PurchaseFail();
	}
};
