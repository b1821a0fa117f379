using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_InventoryList : MonoBehaviour {
	public Transform itemListParent;
	public GameObject inventoryEntryPrefab;

	private List<GameObject> inventoryIcons = new List<GameObject> ();

	public UI_InventoryList() {
	}

	public void PlayerAssigned( Player p ) {
		if( p.character && p.character.myInventory ) {
			p.character.myInventory.OnInventoryChanged += OnInventoryChanged;
		}
	}

	private void OnInventoryChanged( CharacterInventory inventory ) {

		int iconSlot = 0;
		foreach( KeyValuePair<string,int> pair in inventory.Items ) {
			if( pair.Value > 0 ) {
				int itemCount = pair.Value;

				// Find the item def
				ItemDefinition itemDef = ItemDefinitions.Instance().FindItemByID( pair.Key );
				if( itemDef == null ) {
					// An unknown item ID aborts the whole refresh, so later slots and the trailing
					// cleanup are skipped for this change.
					return;
				}

				// Add another if we need it
				bool createInstance = false;
				if( inventoryIcons.Count <= iconSlot ) {
					createInstance = true;
					// Reserve the slot as null so it can be indexed below; SetupIcon fills it with
					// a new entry.
					inventoryIcons.Add( null );
				}
				else if( ( inventoryIcons[iconSlot] == null ) || inventoryIcons[iconSlot].name != itemDef.itemID ) {
					createInstance = true;
				}

				// Instance count has changed. Need to spawn the new one
				if( createInstance ) {
					// If there was a previous, destroy it
					if( inventoryIcons[iconSlot] != null ) {
						Destroy( inventoryIcons[iconSlot] );
						inventoryIcons[iconSlot] = null;
					}

					GameObject iconInstance = SpawnItemIconInstance( itemDef );
					// With no icon spawned the slot stays null but still counts as used, keeping
					// later items at their positions.
					if( iconInstance != null ) {
						SetupIcon( iconSlot, iconInstance, itemCount );
					}
				}

				// Slots advance only for items with a positive count, so zero-count entries take
				// no slot.
				iconSlot++;
			}
		}

		// If we still have prefabs leftover, remove it
		while( inventoryIcons.Count > iconSlot ) {
			Destroy( inventoryIcons[inventoryIcons.Count - 1] );
			inventoryIcons.RemoveAt( inventoryIcons.Count - 1 );
		}
	}

	private GameObject SpawnItemIconInstance( ItemDefinition itemDef ) {
		// Hide the bow drawing (crappy)
		if( itemDef.itemID == "BallLauncher" ) {
			return null;
		}
		return (GameObject)GameObject.Instantiate( itemDef.UIPrefab );
	}

	private void SetupIcon( int slot, GameObject iconInstance, int itemCount ) {
		// Instantiate the listing object we need
		if( inventoryIcons[slot] == null ) {
			inventoryIcons[slot] = Instantiate( inventoryEntryPrefab );
			inventoryIcons[slot].transform.SetParent( itemListParent, false );
		}

		// Find the item icon spot and parent it
		Transform iconRoot = inventoryIcons[slot].transform.FindChild( "iconRoot" );
		// Parent with worldPositionStays false so the icon takes the entry's local layout rather
		// than its spawn position.
		iconInstance.transform.SetParent( iconRoot, false );
		iconInstance.transform.localPosition = Vector3.zero;

		// Find the counter text and set it if we can
		Transform iconCount = inventoryIcons[slot].transform.FindChild( "label_Count" );
		if( iconCount ) {
			iconCount.gameObject.GetComponent<Text>().text = itemCount.ToString();
		}
	}
}
