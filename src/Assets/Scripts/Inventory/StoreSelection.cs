using UnityEngine;

// Shows a store item's state on its sprite: a sprite for each state.
public class StoreSelection : MonoBehaviour
{
	public string lockedSprite = "store-selection-locked";
	public string normalSprite = "store-selection-normal";
	public string selectedSprite = "store-selection-selected";

	public void SetState(InventoryItemPermanent.StoreStateEnum state)
	{
		// A UISprite is required on the same GameObject.
		UISprite sprite = GetComponent<UISprite>();
		switch (state)
		{
		case InventoryItemPermanent.StoreStateEnum.Locked:
			sprite.spriteName = lockedSprite;
			break;
		case InventoryItemPermanent.StoreStateEnum.Normal:
			sprite.spriteName = normalSprite;
			break;
		// Selected and any state not listed above all show the selected sprite.
		default:
			sprite.spriteName = selectedSprite;
			break;
		}
	}
}
