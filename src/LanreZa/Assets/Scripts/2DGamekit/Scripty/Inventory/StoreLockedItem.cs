using UnityEngine;

// Declared with the members its callers use; issue 3 fills it.
public class StoreLockedItem : MonoBehaviour
{
	public void Lock(InventoryItemPermanent.StoreStateEnum state)
	{
	}
}
