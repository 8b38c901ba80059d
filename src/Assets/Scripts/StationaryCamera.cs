/*
 * Turns this object every frame to face the target, and plays its audio when asked.
 */
using UnityEngine;

public class StationaryCamera : MonoBehaviour {
	public GameObject target;
	
	void Update() {
		if(target) {
	  		transform.LookAt(target.transform.position);
		}
	}
	
	void playAudio() {
		audio.Play();
	}
}
