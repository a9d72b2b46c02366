/*
 * Character store tile that adds a level label, taken from the character's saved health stat,
 * whenever the character is owned.
 */
using UnityEngine;


public class InventoryItemCharacter : InventoryItemPermanent {
	
	protected override void SetupItem() { 
		base.SetupItem();
		transform.Find("Lvl").GetComponent<UILabel>().text = string.Empty;
		if(m_purchaseLevel > 0)
		{
			//Update the health and attack buttons once we show the player
			string stat = NUSingletonMonoBehaviour<InventoryManager>.Instance.GetInventoryID(inventoryName)+"_HEALTH";
			// The stat key is the item's ID plus _HEALTH, and a stored 0 still shows as Lvl.1.
			transform.Find("Lvl").GetComponent<UILabel>().text = "Lvl."+ Mathf.Max(1,Globals.GetStats().GetValueAsInt(stat));
		}
	}
	
	public override void PurchaseSucceed()
	{
		base.PurchaseSucceed();
		// Two specific characters also send a tracking event and log an award event, saving events
		// right away.
		if(inventoryName == eInventoryItem.INV_NINJA)
		{
			NUSingletonMonoBehaviour<Parse>.Instance.TrackEvent("PurchaseNate");
			NUSingletonMonoBehaviour<AwardTracker>.Instance.LogEvent("PURCHASE_NATE");
			NUSingletonMonoBehaviour<AwardTracker>.Instance.ForceSaveEvents();
		}
		else if (inventoryName == eInventoryItem.INV_JUMBO_NINJA)
		{
			NUSingletonMonoBehaviour<Parse>.Instance.TrackEvent("PurchaseJumbo");
			NUSingletonMonoBehaviour<AwardTracker>.Instance.LogEvent("PURCHASE_JUMBO");
			NUSingletonMonoBehaviour<AwardTracker>.Instance.ForceSaveEvents();
		}
		
		// Base PurchaseSucceed has already run UpdateStatus, so m_purchaseLevel reflects the
		// purchase here and the label can be shown.
		if(m_purchaseLevel > 0)
		{
			//Update the health and attack buttons once we've bought a character
			string stat = NUSingletonMonoBehaviour<InventoryManager>.Instance.GetInventoryID(inventoryName)+"_HEALTH";
			transform.Find("Lvl").GetComponent<UILabel>().text = "Lvl."+ Mathf.Max(1,Globals.GetStats().GetValueAsInt(stat));
		}
	}
}
