/*
 * Store tile for a weapon with up to three purchase levels. SetupItem and UpdateStatus show the
 * current level and, for levels 1 and 2, switch on an upgrade button with the next level's price.
 * HandleUpgrade starts an upgrade purchase, and PurchaseSucceed logs award and analytics events
 * before playing the tile's effects.
 */
using UnityEngine;

public class InventoryItemWeapon : InventoryItemPermanent
{	
	/// <summary>
	/// Found in SetupItem; UpdateStatus leaves the button alone while this is still null.
	/// </summary>
	private GameObject m_upgradeButton;
	
	protected override void SetupItem()
	{
		base.SetupItem();
		
		m_upgradeButton = transform.Find("Upgrade").gameObject;
		
		// Asks for the next level's price. At level 3 that is level 4, for which GetInventoryPrice
		// returns "-100", though the button is only switched on below level 3.
		transform.Find("Upgrade/Cost").GetComponent<UILabel>().text = im.GetInventoryPrice(inventoryName,m_purchaseLevel+1);
		// Cleared first so an unbought weapon shows no level text.
		transform.Find("Lvl").GetComponent<UILabel>().text = string.Empty;
		
		if (m_purchaseLevel > 0) 
		{
			transform.Find("Lvl").GetComponent<UILabel>().text = "Lvl." + m_purchaseLevel;
		}

		if (m_purchaseLevel < 3 && m_purchaseLevel > 0)
		{
			m_upgradeButton.SetActive(true);
		}
	}

	public void HandleUpgrade()
	{
		UIStoreScript store = FindObjectOfType<UIStoreScript>();
		
		store.StartPurchase(inventoryName, true);
	}
	
	public override void UpdateStatus()
	{
		base.UpdateStatus();

		// Level 3 or above hides the upgrade button, and levels 1 and 2 show it and refresh its
		// cost; e.g. level 2 shows the level 3 price.
		if (m_purchaseLevel > 2 && m_upgradeButton != null)
		{
			m_upgradeButton.SetActive(false);
		} 
		else if (m_purchaseLevel < 3 && m_purchaseLevel > 0 && m_upgradeButton != null)
		{
			m_upgradeButton.SetActive(true);
			transform.Find("Upgrade/Cost").GetComponent<UILabel>().text = im.GetInventoryPrice(inventoryName, m_purchaseLevel + 1);
		}

		// The label is only written for a bought level and is not cleared here.
		if (m_purchaseLevel > 0) 
		{
			transform.Find("Lvl").GetComponent<UILabel>().text = "Lvl." + m_purchaseLevel;
		}
	}
	
	public override void PurchaseFail()
	{
		base.PurchaseFail();
	}
	
	public override void PurchaseSucceed()
	{
		base.PurchaseSucceed();
		   
		// Set by any award or upgrade event below so AwardTracker saves the events at once.
		bool forceSave = false;		
		// These purchase events do not check the level, so they also fire when one of these guns
		// is upgraded.
		if (inventoryName == eInventoryItem.INV_GUN_MEGAZOOKA) 
		{
			AwardTracker.Instance.LogEvent("PURCHASE_MEGAZOOKA");
			forceSave = true;
		} 
		else if (inventoryName == eInventoryItem.INV_GUN_MEATBALL) 
		{
			forceSave = true;
			AwardTracker.Instance.LogEvent("PURCHASE_MEATBALL");
		}
		else if (inventoryName == eInventoryItem.INV_GUN_LASER) 
		{
			forceSave = true;
			AwardTracker.Instance.LogEvent("PURCHASE_LASER");
		}
		else if (inventoryName == eInventoryItem.INV_GUN_TENNISBALL) 
		{
			forceSave = true;
			AwardTracker.Instance.LogEvent("PURCHASE_WATER");
		}
		else if (inventoryName == eInventoryItem.INV_GUN_WHIPCREAM) 
		{
			forceSave = true;
			AwardTracker.Instance.LogEvent("PURCHASE_WHIPCREAM");
		}
		else if (inventoryName == eInventoryItem.INV_GUN_PLASMA) 
		{
			forceSave = true;
			AwardTracker.Instance.LogEvent("PURCHASE_PLASMA");
		}
		
		// A level above 1 is treated as an upgrade: it logs the weapon's display name to Flurry, a
		// per-gun upgrade event and the general UPGRADE_WEAPON event.
		if (m_purchaseLevel > 1) 
		{
			forceSave = true;
			Flurry.Instance.LogEventWithValue("WeaponUpgrade", InventoryManager.Instance.GetInventoryName(inventoryName));
			
			if (inventoryName == eInventoryItem.INV_GUN_TURRET) 
			{
				AwardTracker.Instance.LogEvent("UPGRADE_BLASTER");
			}
			else if (inventoryName == eInventoryItem.INV_GUN_MEGAZOOKA) 
			{
				AwardTracker.Instance.LogEvent("UPGRADE_MEGAZOOKA");
			}
			else if (inventoryName == eInventoryItem.INV_GUN_MEATBALL) 
			{
				AwardTracker.Instance.LogEvent("UPGRADE_MEATBALL");
			}
			else if (inventoryName == eInventoryItem.INV_GUN_LASER) 
			{
				AwardTracker.Instance.LogEvent("UPGRADE_LASER");
			}
			else if (inventoryName == eInventoryItem.INV_GUN_TENNISBALL) 
			{
				AwardTracker.Instance.LogEvent("UPGRADE_WATER");
			}
			else if (inventoryName == eInventoryItem.INV_GUN_WHIPCREAM) 
			{
				AwardTracker.Instance.LogEvent("UPGRADE_WHIPCREAM");
			}
			else if (inventoryName == eInventoryItem.INV_GUN_SNIPER) 
			{
				AwardTracker.Instance.LogEvent("UPGRADE_SNIPER");
			}
			else if (inventoryName == eInventoryItem.INV_GUN_PLASMA) 
			{
				AwardTracker.Instance.LogEvent("UPGRADE_PLASMA");
			}
			
			AwardTracker.Instance.LogEvent("UPGRADE_WEAPON");
		}
		
		if (forceSave) 
		{
			AwardTracker.Instance.ForceSaveEvents();
		}
		
		Spin spin = GetComponentInChildren<Spin>();
		spin.Powerup();
		
		// The particle effect plays only when a child has a ParticleSystem.
		ParticleSystem ps = GetComponentInChildren<ParticleSystem>();
		if (ps != null)
		{
			ps.Play();
		}
	}
};
