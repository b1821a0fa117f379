/*
 * Shows one Player message slot: after PlayerAssigned, messages whose index matches messageIndex
 * replace the label text.
 */
using UnityEngine;
using UnityEngine.UI;

public delegate void OnPlayerMessageChanged( Player player, string message, int messageIndex );

public class UI_PlayerMessage : MonoBehaviour {

	public Text textObj;
	public int messageIndex = 0;

	public UI_PlayerMessage() {
	}

	public void PlayerAssigned( Player p ) {
		p.messageChangedDelegate += this.OnPlayerMessageChanged;
	}

	// Use this for initialization
	void Start() {
		// Cleared at Start so no placeholder text shows before the first message.
		textObj.text = string.Empty;
	}

	// Update is called once per frame
	void Update () {
	}

	private void OnPlayerMessageChanged( Player p, string message, int msgIndex ) {
		if( textObj && msgIndex == messageIndex )
			textObj.text = message;
	}
}
