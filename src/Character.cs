using UnityEngine;

public delegate void OnCharacterHealthChanged( Character c );

/// <summary>
/// Raised with the changed inventory; UI_InventoryList rebuilds its icons from it.
/// </summary>
public delegate void InventoryChangeListener( CharacterInventory inventory );

/// <summary>
/// A player or enemy: health, collider, inventory and the weapon it equips at Start.
/// </summary>
public class Character : MonoBehaviour {

	public class DamageInfo {
		public float damage;
		public Vector3 direction;
	}

	public float health = 3;
	public Collider myCollider;
	public CharacterInventory myInventory;
	public Weapon myWeapon;

	public event OnCharacterHealthChanged OnCharacterHealthChanged;

	void Start() {
		if( myWeapon ) {
			myWeapon.NotifyEquipped( this );
		}
		if( myInventory ) {
			myInventory.OnInventoryChanged += OnInventoryChanged;
		}
	}

	private void OnInventoryChanged( CharacterInventory inventory ) {
		// Balls back in the inventory show the held ball again.
		if( myWeapon && inventory.ItemCount( "Ball" ) > 0 ) {
			myWeapon.ShowBall();
		}
	}

	public void TakeDamage( DamageInfo info ) {
		health -= info.damage;
		if( OnCharacterHealthChanged != null ) {
			OnCharacterHealthChanged( this );
		}
	}

	/// <summary>
	/// The way the character faces.
	/// </summary>
	public Vector3 GetAimDirection() {
		return transform.forward;
	}
}
