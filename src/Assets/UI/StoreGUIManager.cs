using UnityEngine;
using System.Collections.Generic;

/*
 * StoreGUIManager
 * 
 * The store screens: the run's loadout in the GameManager (the character,
 * the weapon and up to three powerups), the store items shown, and the way
 * back through the screens that UIMessageScript buttons opened.
 */
public class StoreGUIManager : MonoBehaviour
{
	private const int MAX_POWERUPS = 3;

	public string homeMessage;                          // message that shows the first screen
	private List<string> m_screens = new List<string>();
	private GameManager gm;

	void Start()
	{
		gm = FindObjectOfType<GameManager>();
		gm.ResetStats();
		// Removed again in OnDestroy, so the messenger never calls a destroyed manager.
		NUBroadcastMessenger<InventoryEventData>.AddListener("button_click", HandleButtonClick);
	}

	// a store button was clicked: show the screen it names
	public void HandleButtonClick(InventoryEventData data)
	{
		// Screens opened are kept as a stack for the back button.
		m_screens.Add(data.message);
		NUBroadcastMessenger<string>.Broadcast(data.message, data.message);
	}

	// one screen back, or quit from the first screen
	public void BackButtonPressed()
	{
		// Nothing opened, so back quits.
		if (m_screens.Count == 0)
		{
			Application.Quit();
			return;
		}
		m_screens.RemoveAt(m_screens.Count - 1);
		// Drops the current screen and shows the one under it, or the home screen once the stack
		// is empty.
		string message = m_screens.Count > 0 ? m_screens[m_screens.Count - 1] : homeMessage;
		NUBroadcastMessenger<string>.Broadcast(message, message);
	}

	// an owned character or weapon was picked, or a powerup bought
	public void HandlePurchasedItem(InventoryEventData data)
	{
		switch (InventoryManager.Instance.GetInventoryType(data.item))
		{
		case eInventoryType.TYPE_CHARACTER:
			gm.SetCharacter(data.item);
			break;
		case eInventoryType.TYPE_WEAPON:
			gm.SetWeapon(data.item);
			break;
		case eInventoryType.TYPE_POWERUP:
			// The slot index is the count of filled slots. It is the next free slot only while
			// slots fill from 0 with no gaps.
			gm.SetPowerupAt(GetPowerupCount(), data.item, 1);
			break;
		}
	}

	public int GetPowerupCount()
	{
		int count = 0;
		for (int i = 0; i < MAX_POWERUPS; i++)
		{
			if (gm.GetPowerupAt(i) != eInventoryItem.INV_NONE)
			{
				count++;
			}
		}
		return count;
	}

	public void DeselectAllItems()
	{
		foreach (InventoryItem item in FindObjectsOfType<InventoryItem>())
		{
			item.Deselect();
		}
	}

	public void RefreshAllItems()
	{
		foreach (InventoryItem item in FindObjectsOfType<InventoryItem>())
		{
			item.Refresh();
		}
	}

	// store items take no touches while a dialog is up
	public void EnableInput(bool enable)
	{
		foreach (InventoryItem item in FindObjectsOfType<InventoryItem>())
		{
			foreach (Collider collider in item.GetComponentsInChildren<Collider>())
			{
				// Every collider under each item, children included.
				collider.enabled = enable;
			}
		}
	}

	void OnDestroy()
	{
		NUBroadcastMessenger<InventoryEventData>.RemoveListener("button_click", HandleButtonClick);
	}
}
