/*
 * Each frame finds the enemy farthest from the player, and if it lies outside the main camera's
 * viewport, moves this object backwards along the camera's forward axis through its
 * CharacterController at cameraSpeed units per second, until that enemy is back in view.
 */
using UnityEngine;

public class MovingCamera : MonoBehaviour
{
	private GameObject PC;
	public float cameraSpeed = 5.0f;
	
	void Update ()
	{
		PC = PC ? PC : GameObject.FindWithTag("Player");
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		GameObject attacker = null;
		
		float fDistance = 0.0f;
		int iMove = 0;
		
		for(int i = 0; i < enemies.Length; i++) {
			float distance = Vector3.Distance(PC.transform.position, enemies[i].transform.position);
			
			// The stored distance is replaced whenever a larger one appears, so this keeps the
			// farthest enemy.
			if(attacker == null || fDistance < distance) {
				attacker = enemies[i];
				fDistance = distance;
			}
		}
		
		if(attacker) {
			Vector3 screenPos = Camera.main.WorldToViewportPoint(attacker.transform.position);
			Debug.Log(screenPos);
			
			// Viewport coordinates run from 0 to 1 across the visible screen.
			if(screenPos.x < 0.0f || screenPos.y < 0.0f || screenPos.x > 1.0f || screenPos.y > 1.0f) {
				iMove = -1;
			}
		}
		
		if(iMove != 0) {
			CharacterController controller = (CharacterController) GetComponent("CharacterController");
			controller.Move(Camera.main.transform.TransformDirection (Vector3.forward) * Time.deltaTime * cameraSpeed * iMove);
		}
	}
}
