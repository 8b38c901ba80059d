/*
 * Runs the main menu. Every 3 or 4 seconds the PC object plays a random attack or beat animation,
 * and on other frames it plays idle. Meanwhile the camera circles through four waypoints. The Play
 * button hides itself and sends fadeOut; fadedOut, when called, stores the selected song and its
 * audio file in GlobalSettings and loads scene 1.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	public string[] song;
	public string[] songName;
	public string[] songMP3;
	public GameObject[] cameraWP;
	public float cameraSpeed = 0.1f;
	public GameObject PC;
	public Texture textureLogo;
	public Texture textureButton;

	public GameObject currentCameraWP;
	public GUIStyle ui;
	private float fUpdate = 3;
	private bool lockX;
	private bool lockY;
	private bool bButtons = true;
	private int iSong = 0;

	// Use this for initialization
	void Start () {
		// Starts by heading to waypoint 1; cameraWP needs at least four entries.
		currentCameraWP = cameraWP[1];
	}
	
	// Update is called once per frame
	void Update () {
		fUpdate -= Time.deltaTime;
		if (fUpdate <= 0) {
			// The int overload excludes 6, so values 0 to 4 pick beat0 to beat4 and 5 picks
			// attack.
			int iAnimation = Random.Range(0, 6);
			string animationName = "attack";
			if (iAnimation < 5) {
				animationName = "beat" + iAnimation;
			}
			PC.animation.Play(animationName);
			// The int overload excludes 5, so the next pick comes after 3 or 4 seconds.
			fUpdate = Random.Range(3, 5);
		} else {
			PC.animation.Play("idle");
		}
		
		float x = transform.position.x;
		float y = transform.position.y;
		float z = transform.position.z;
		
		// Each waypoint is approached along one axis: x decreases toward 0, z decreases toward 1,
		// x increases toward 2, and z increases toward 3. On arrival the next waypoint in the
		// cycle 0, 1, 2, 3 becomes current.
		if (currentCameraWP == cameraWP[0]) {
			if (transform.position.x > currentCameraWP.transform.position.x) {
				x -= cameraSpeed * Time.deltaTime;
			} else {
				currentCameraWP = cameraWP[1];
			}
		} else if (currentCameraWP == cameraWP[1]) {
			if (transform.position.z > currentCameraWP.transform.position.z) {
				z -= cameraSpeed * Time.deltaTime;
			} else {
				currentCameraWP = cameraWP[2];
			}
		} else if (currentCameraWP == cameraWP[2]) {
			if (transform.position.x < currentCameraWP.transform.position.x) {
				x += cameraSpeed * Time.deltaTime;
			} else {
				currentCameraWP = cameraWP[3];
			}
		} else if (currentCameraWP == cameraWP[3]) {
			if (transform.position.z < currentCameraWP.transform.position.z) {
				z += cameraSpeed * Time.deltaTime;
			} else {
				currentCameraWP = cameraWP[0];
			}
		}
		transform.position = new Vector3(x,y,z);
	}
	
	void OnGUI() {
		// Textures
		GUI.Label(new Rect(Screen.width / 2 - 375, 10, 750, 150), textureLogo);

		// Buttons
		if (bButtons && GUI.Button(new Rect(Screen.width / 2 - 220, Screen.height - 75, 440, 66), "Play game", ui)) {
			bButtons = false;
			SendMessage("fadeOut");
		}
	}
	
	/// <summary>
	/// Wraps the index by one step: going below 0 selects the last song, and reaching song.Length
	/// selects the first.
	/// </summary>
	private void changeSong(int change) {
		iSong += change;
		if (iSong < 0) {
			iSong = song.Length - 1;
		} else if (iSong == song.Length) {
			iSong = 0;	
		}
	}
	
	private void fadedIn() {
		
	}
	private void fadedOut() {
		GlobalSettings.currentSong = song[iSong];
		GlobalSettings.currentMP3 = songMP3[iSong];
		Application.LoadLevel(1);
	}
}
