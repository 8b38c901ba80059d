/*
 * Draws a quote-mark label at the object's screen point while showMarker has turned it on. Every
 * 0.05 seconds it recolours the label with a random pick from five colours.
 */
using UnityEngine;

public class EnemyMarker : MonoBehaviour {

	public Font markerFont;
	private GUIStyle markerStyle;
	private Color[] markerColor;
	private float fUpdate = 0.05f;
	private float markerUpdate;
	private bool show;

	void Start () {
		markerColor = new Color[5];
		markerUpdate = fUpdate;

		markerColor[0] = Color.white;
		markerColor[1] = Color.red;
		markerColor[2] = Color.blue;
		markerColor[3] = Color.yellow;
		markerColor[4] = Color.black;

		markerStyle = new GUIStyle();
		markerStyle.font = markerFont;
		markerStyle.normal.textColor = markerColor[0];
		markerStyle.alignment = TextAnchor.MiddleCenter;
	}

	void OnGUI() {
		if(show) {
			Vector3 pos = Camera.main.WorldToScreenPoint(transform.position);
			// GUI y is flipped from screen y; the label is 10x20 at that point.
			GUI.Label(new Rect(pos.x,Screen.height-pos.y,10,20),"\"",markerStyle);
		}
	}

	void Update () {
		markerUpdate -= Time.deltaTime;
		if(markerUpdate < 0) {
			// The int overload of Random.Range excludes its maximum, so this picks indices 0 to 4,
			// covering every colour.
			markerStyle.normal.textColor = markerColor[Random.Range(0,5)];
			markerUpdate = fUpdate;
		}
	}

	public void showMarker(bool show) {
		this.show = show;
	}
}
