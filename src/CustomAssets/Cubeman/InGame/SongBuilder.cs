/*
 * Records click times against playing audio as text. The top button starts playback at fStart or
 * stops it. While playing, each left click appends ";time-COMBO:" and each right click appends
 * ";time-TORNADO:" to the text area.
 */
using UnityEngine;

public class SongBuilder : MonoBehaviour {
	private string stringScript = "";
	private bool playing;
	public float fStart;
	
	void OnGUI() {
		stringScript = GUI.TextArea(new Rect(0, 20, Screen.width, Screen.height - 10), stringScript);
		
		if (GUI.Button(new Rect(0, 0, Screen.width, 20), playing ? "Time: " + audio.time : "Play")) {
			if (playing) {
				audio.Stop();
			} else {
				audio.Play();
				audio.time = fStart;
			}
			
			playing = !playing;
		}
	}
	
	void Update() {
		if (playing) {		
			if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1)) {
				string eventName = Input.GetMouseButtonDown(0) ? "COMBO" : "TORNADO";
				
				float currentTime = audio.time;
				int precision = 1000;
				// Rounds to milliseconds: 12.34567 s becomes 12346, then 12.346.
				currentTime = Mathf.Round(currentTime * precision);
				currentTime = currentTime / precision;

				stringScript += ";" + currentTime + "-" + eventName + ":";
			}
		}
	}
}
