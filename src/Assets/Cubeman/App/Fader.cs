using UnityEngine;

// Fades the level in from black at its start and to black on "fadeOut",
// then tells the scripts on its object with "fadedIn" or "fadedOut".
public class Fader : MonoBehaviour {
	public Texture2D fadeTexture;
	public float fadeSpeed = 1.0f;
	private float alpha = 1.0f;
	private float fadeDirection = -1.0f;
	private bool fading = true;
	
	void Update() {
		if(!fading) {
			return;
		}
		
		alpha = Mathf.Clamp01(alpha + fadeDirection * fadeSpeed * Time.deltaTime);
		
		if(alpha == 0.0f || alpha == 1.0f) {
			fading = false;
			SendMessage(alpha == 0.0f ? "fadedIn" : "fadedOut");
		}
	}
	
	void OnGUI() {
		GUI.color = new Color(0, 0, 0, alpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture);
		GUI.color = Color.white;
	}
	
	void fadeOut() {
		fadeDirection = 1.0f;
		fading = true;
	}
}
