/*
 * Spawns an enemy at this point facing the player and gives it upward vertical speed 15. Update
 * drives a tracked enemy until it rises above height 64.
 */
using UnityEngine;

public class JumpSpawn : MonoBehaviour {
	public GameObject spawnObject;
	private GameObject newEnemy;
	private GameObject PC;

	// Use this for initialization
	void Start () {
		PC = GameObject.FindWithTag("Player");
	}
	
	private void spawnEnemy(){
		newEnemy = (GameObject)Instantiate(spawnObject, transform.position, Quaternion.identity);
		newEnemy.transform.LookAt(PC.transform.position);
		newEnemy.SendMessage("setSpawnPoint", this.gameObject);
		newEnemy.SendMessage("setVerticalSpeed", 15);
		newEnemy.animation.Play("attack");
		newEnemy.SendMessage("creatureActivate");
		newEnemy = null;
	}

	void Update () {
		if(newEnemy){
			// Above 64 the enemy is activated and released; below that it is stepped each frame
			// through updateController.
			if(newEnemy.transform.position.y > 64){
				newEnemy.SendMessage("creatureActivate");
				newEnemy = null;
			} else {
				newEnemy.SendMessage("updateController");
			}
		}

	}
}
