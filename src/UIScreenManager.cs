using System.Collections.Generic;
using UnityEngine;

public delegate void OnDataUpdated( string key, System.Object value );

/// <summary>
/// The root of the UI scene.
/// </summary>
public class UIScreenManager : MonoBehaviour {

	static UIScreenManager m_Singleton;

	public UI_Screen[] screens;
	public GameObject pauseMenu;
	public GameObject gameOverScreen;

	private Dictionary<string, OnDataUpdated> subscribers = new Dictionary<string, OnDataUpdated>();

	/// <summary>
	/// Null while no UI scene is loaded.
	/// </summary>
	public static UIScreenManager Instance() {
		if( m_Singleton == null ) {
			m_Singleton = GameObject.FindObjectOfType<UIScreenManager>();
		}
		return m_Singleton;
	}

	void Start() {
		// The player and the game state were there before the UI scene loaded.
		gameObject.BroadcastMessage( "PlayerAssigned", Player.Instance() );
		NotifyGameStateChanged( GameState.Instance().GetState() );
	}

	public void NotifyGameStateChanged( GameState.CurrentGameState newState ) {
		foreach( UI_Screen screen in screens ) {
			screen.NotifyGameStateChanged( newState );
		}
	}

	public void Pause( bool paused ) {
		pauseMenu.SetActive( paused );
	}

	public void GameOver() {
		gameOverScreen.SetActive( true );
	}

	public void SubscribeToDataUpdate( OnDataUpdated callback, string key ) {
		OnDataUpdated callbacks;
		subscribers.TryGetValue( key, out callbacks );
		subscribers[key] = callbacks + callback;
	}

	public void UpdateData( string key, System.Object value ) {
		OnDataUpdated callbacks;
		if( subscribers.TryGetValue( key, out callbacks ) ) {
			callbacks( key, value );
		}
	}
}
