using UnityEngine;

// Declared with the members its callers use; issue 3 fills it.
public class StoreSelection : MonoBehaviour
{
	public void SetState(InventoryItemPermanent.StoreStateEnum state)
	{
	}
}
