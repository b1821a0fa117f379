/*
 * Mirrors one screen-manager data value into this object's Text, subscribing at Start for dataKey.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_LabelUpdater : MonoBehaviour {

	public string dataKey;
	public string defaultString;

	private Text myLabel;

	// Use this for initialization
	void Start() {
		myLabel = GetComponent<Text>();

		UIScreenManager.Instance().SubscribeToDataUpdate( DataUpdated, dataKey );
	}
	
	private void DataUpdated(string key, System.Object value) {

		if( key == dataKey ) {
			// A nonempty defaultString acts as a format pattern: "Score: {0}" with 5 shows "Score:
			// 5".
			if (!string.IsNullOrEmpty(defaultString))
			{
				myLabel.text = string.Format(defaultString, value);
			}
			else
			{
				myLabel.text = string.Empty + value;
			}
		}
	}
}
