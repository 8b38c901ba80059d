/*
 * Spins the object at 300 degrees per second. It grows by 0.5 to 1.5 scale per second until x
 * scale reaches 2.5, then drifts by up to 1 per second either way. After endTornadoVFX it shrinks
 * at 1.25 to 3.75 per second and destroys itself once x scale falls below zero.
 */
using UnityEngine;

public class NinjaTornadoAttack : MonoBehaviour {
	public bool endTornado;
	private float rotateSpeed = 300.0f;
	private float sizeSpeedMin = 0.5f;
	private float sizeSpeedMax = 1.5f;
	private float sizeMin = 2.5f;
	private float sizeMax = 3.0f;
	
	void Update() {
		transform.Rotate(Vector3.up * Time.deltaTime * rotateSpeed);
		
		if (endTornado) {
			float f = Random.Range(sizeSpeedMin, sizeSpeedMax) * Time.deltaTime * -2.5f;			
			transform.localScale += new Vector3(f, f, f);
            if (transform.localScale.x < 0) {
                Destroy(gameObject);
            }
		} else if (transform.localScale.x < sizeMin) {
			float f = Random.Range(sizeSpeedMin, sizeSpeedMax) * Time.deltaTime;			
			transform.localScale += new Vector3(f, f, f);
		} else {
			float f = Mathf.Min(Time.deltaTime * Random.Range(-1.0f, 1.0f), sizeMax);
			transform.localScale += new Vector3(f, f, f);
		}
	}

	// End tornado VFX.
	public void endTornadoVFX() {
		endTornado = true;
	}
}
