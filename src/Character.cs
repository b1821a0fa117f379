using UnityEngine;

public delegate void OnCharacterHealthChanged( Character c );

/// <summary>
/// Raised with the changed inventory; UI_InventoryList rebuilds its icons from it.
/// </summary>
public delegate void InventoryChangeListener( CharacterInventory inventory );
