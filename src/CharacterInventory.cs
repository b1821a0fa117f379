using System.Collections.Generic;
using UnityEngine;

public class CharacterInventory : MonoBehaviour {

	// Item id to count.
	public Dictionary<string, int> Items { get; private set; }

	public event InventoryChangeListener OnInventoryChanged;

	public CharacterInventory() {
		Items = new Dictionary<string, int>();
	}

	public int ItemCount( string itemID ) {
		int count;
		Items.TryGetValue( itemID, out count );
		return count;
	}

	/// <summary>
	/// One fewer, never below 0.
	/// </summary>
	public void RemoveItem( string itemID ) {
		Items[itemID] = System.Math.Max( ItemCount( itemID ) - 1, 0 );
		Changed();
	}

	/// <summary>
	/// One more: a ball picked up or caught.
	/// </summary>
	public void SwapItem( string itemID ) {
		Items[itemID] = ItemCount( itemID ) + 1;
		Changed();
	}

	private void Changed() {
		if( OnInventoryChanged != null ) {
			OnInventoryChanged( this );
		}
	}
}
