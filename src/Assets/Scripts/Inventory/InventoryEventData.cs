/*
 * Plain holder of an item's enum, display name, message and GameObject.
 */
using UnityEngine;

public class InventoryEventData{
	public eInventoryItem item { get; set; }
	public string item_name { get; set; }
	public string message { get; set; }
	public GameObject item_object { get; set; }
}
