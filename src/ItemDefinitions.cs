using UnityEngine;

[System.Serializable]
public class ItemDefinition {
	public string itemID;
	public GameObject UIPrefab;
}

public class ItemDefinitions : MonoBehaviour {

	static ItemDefinitions m_Singleton;

	public ItemDefinition[] items;

	public static ItemDefinitions Instance() {
		// A destroyed instance compares equal to null, so the lookup runs again after its scene is
		// unloaded.
		if( m_Singleton == null ) {
			m_Singleton = GameObject.FindObjectOfType<ItemDefinitions>();
		}
		return m_Singleton;
	}

	/// <summary>
	/// Null for an unknown id.
	/// </summary>
	public ItemDefinition FindItemByID( string itemID ) {
		foreach( ItemDefinition item in items ) {
			if( item.itemID == itemID ) {
				return item;
			}
		}
		return null;
	}
}
