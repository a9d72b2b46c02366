using UnityEngine;

// Declared with the members its callers use; issue 3 fills it.
public class StoreGUIManager : MonoBehaviour
{
	public void HandlePurchasedItem(InventoryEventData item)
	{
	}

	public int GetPowerupCount()
	{
		return 0;
	}

	public void DeselectAllItems()
	{
	}

	public void RefreshAllItems()
	{
	}

	public void EnableInput(bool enable)
	{
	}

	public void BackButtonPressed()
	{
	}
}
