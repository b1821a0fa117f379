using UnityEngine;

public class UI_Pause : MonoBehaviour {
	public UI_Pause() {
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void Quit() {
		Application.Quit();
	}

	public void Restart() {
		// Called from pause-menu buttons; each delegates straight to the GameState singleton.
		GameState.Instance().Restart();
	}

	public void Resume() {
		GameState.Instance().SetState( GameState.CurrentGameState.Playing );
	}
}
