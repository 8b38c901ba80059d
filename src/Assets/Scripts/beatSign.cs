using UnityEngine;

public class beatSign : MonoBehaviour {

	public float iSpeed = 5;

	// Update is called once per frame
	void Update () {
		Vector3 position = this.transform.position;
		// Moves toward negative z at iSpeed units per second, with no stop.
		position.z -= iSpeed * Time.deltaTime;
		this.transform.position = position;
	}
}
