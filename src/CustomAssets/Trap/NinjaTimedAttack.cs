/*
 * Freezes the attack animation at 10% of its length as a still pose, and destroys the object half
 * a second after it starts.
 */
using UnityEngine;
using System.Collections;

public class NinjaTimedAttack : MonoBehaviour {

	// Use this for initialization
	void Start () {
		setupFrame(0.1f);
		StartCoroutine("remove");
	}
	
	private void setupFrame(float fTime) {
		animation["attack"].normalizedTime = fTime;
		animation["attack"].speed = 0;
	}
	
	private IEnumerator remove() {
		yield return new WaitForSeconds(0.5f);
		Destroy(gameObject);
	}
}
