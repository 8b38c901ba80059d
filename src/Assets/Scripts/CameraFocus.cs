/*
 * Makes this object trail a target: it snaps onto the target at start, then each frame moves
 * toward it at up to fSpeed units per second on each axis.
 */
using UnityEngine;

public class CameraFocus : MonoBehaviour {
	public GameObject focusTarget;
	public float fSpeed;

	void Start(){
		transform.position = focusTarget.transform.position;
	}

	void Update () {
		float x = calculateCoordinate(transform.position.x, focusTarget.transform.position.x);
		float y = calculateCoordinate(transform.position.y, focusTarget.transform.position.y);
		float z = calculateCoordinate(transform.position.z, focusTarget.transform.position.z);
		
		transform.position = new Vector3(x, y, z);
	}
	
	/// <summary>
	/// Clamps so the axis never overshoots. For example, current 0, target 0.3, fSpeed 10 and a
	/// 0.05 s frame give 0.5, which is clamped to 0.3.
	/// </summary>
	private float calculateCoordinate(float fCurrent, float fTarget){
        if(fCurrent > fTarget){
            fCurrent -= fSpeed * Time.deltaTime;

            if(fCurrent < fTarget){
                fCurrent = fTarget;
            }

        } else if(fCurrent < fTarget){
            fCurrent += fSpeed * Time.deltaTime;

            if(fCurrent > fTarget){
                fCurrent = fTarget;
            }
        }
        
        return fCurrent;
	}

	private void jumpTo(Vector3 newPosition){
		this.transform.position = newPosition;
	}
}
