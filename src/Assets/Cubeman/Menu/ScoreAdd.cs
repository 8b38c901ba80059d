/*
 * Draws a number as a label above this object's screen position, rising 50 pixels per second, then
 * removes this component once three seconds have passed.
 */
using UnityEngine;

public class ScoreAdd : MonoBehaviour {
	private float timeline = 0;
	private int iScore = 0;
	
	// Use this for initialization
	void Start () {
	}
	
	void OnGUI() {
		Vector3 objPos = Camera.main.WorldToScreenPoint(transform.position);
		GUI.Label(new Rect(objPos.x - 15, Screen.height - objPos.y - 50 - (timeline * 50), 60, 30), "" + iScore);
	}
	
	// Update is called once per frame
	void Update () {
		timeline += Time.deltaTime;
		if (timeline > 3) {
			Destroy(this);
		}
	}
	
	void setScore(int iScore) {
		this.iScore = iScore;
	}
}
