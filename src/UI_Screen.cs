/*
 * Screen that activates its GameObject only while the game is in showForState.
 */
using UnityEngine;

public class UI_Screen : MonoBehaviour {

	public GameState.CurrentGameState showForState;
 
	// Use this for initialization
	void Start () {
	}

	public void NotifyGameStateChanged( GameState.CurrentGameState newState ) {
		gameObject.SetActive( newState == showForState );
	}
}
