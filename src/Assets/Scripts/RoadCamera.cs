/*
 * Copies the main camera's rotation and scrolls forward along z at iSpeed units per second,
 * looping between 300 and 500.
 */
using UnityEngine;

public class RoadCamera : MonoBehaviour {

	public GameObject mainCamera;
	public int iSpeed = 1;
	
	// Update is called once per frame
	void Update () {
		this.transform.rotation = mainCamera.transform.rotation;

		Vector3 position = this.transform.position;
		// A frame that passes 500 is clamped there; the next frame restarts from 300.
		if(position.z >= 500f){
			position.z = 300f;
		}
		position.z += iSpeed * Time.deltaTime;
		if(position.z > 500f){
			position.z = 500f;
		}
		this.transform.position = position;
	
	}
}
