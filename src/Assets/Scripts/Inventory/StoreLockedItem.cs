using UnityEngine;

// Greys its widget out while the store item is locked.
public class StoreLockedItem : MonoBehaviour
{
	public Color lockedColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);

	public void Lock(InventoryItemPermanent.StoreStateEnum state)
	{
		// Every state other than Locked resets the tint to white.
		GetComponent<UIWidget>().color = state == InventoryItemPermanent.StoreStateEnum.Locked ? lockedColor : Color.white;
	}
}
