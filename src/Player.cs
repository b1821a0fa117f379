using UnityEngine;

public class Player : MonoBehaviour {

	static Player m_Singleton;

	public Character character;
	public OnPlayerMessageChanged messageChangedDelegate;

	public static Player Instance() {
		if( m_Singleton == null ) {
			m_Singleton = GameObject.FindObjectOfType<Player>();
		}
		return m_Singleton;
	}

	void Start() {
		character.OnCharacterHealthChanged += OnHealthChanged;
	}

	void Update() {
		// The weapon fires only while the game is being played.
		if( GameState.Instance().GetState() != GameState.CurrentGameState.Playing ) {
			return;
		}
		if( Input.GetMouseButtonDown( 0 ) ) {
			character.myWeapon.StartFire();
		}
		if( Input.GetMouseButtonUp( 0 ) ) {
			character.myWeapon.StopFire();
		}
	}

	/// <summary>
	/// Sends a message to the labels; each shows only those of its own index.
	/// </summary>
	public void ShowMessage( string message, int messageIndex ) {
		if( messageChangedDelegate != null ) {
			messageChangedDelegate( this, message, messageIndex );
		}
	}

	private void OnHealthChanged( Character c ) {
		if( UIScreenManager.Instance() != null ) {
			UIScreenManager.Instance().UpdateData( "health", c.health );
		}
		if( c.health <= 0 ) {
			GameState.Instance().SetState( GameState.CurrentGameState.GameOver );
		}
	}
}
