/*
 * Spawns one enemy at a random EnemySpawn-tagged point whenever spawnAnEnemy is set, and puts it
 * in the surround state. The flag is then cleared, so each request gives one spawn.
 */
using UnityEngine;

public class directorDefault : MonoBehaviour {

	public GameObject spawnObject;
	private GameObject[] spawnPoints;

    public bool spawnAnEnemy = false;

	void Start () {
		spawnPoints = GameObject.FindGameObjectsWithTag("EnemySpawn"); 
	}
	
	void Update () {
		if(spawnAnEnemy){
			spawnEnemy();
            // Cleared only after spawnEnemy runs, because spawnEnemy returns early unless the flag
            // is still set.
            spawnAnEnemy = false;
		}
	}

	void OnGUI() {
	}
	
	void beat () {
	}
	
	private void spawnEnemy(){
		if(!spawnAnEnemy){
			return;
		}

	    GameObject spawnWP = spawnPoints[Random.Range(0, spawnPoints.Length)];

		GameObject newEnemy = (GameObject)Instantiate(spawnObject, spawnWP.transform.position, Quaternion.identity);
		newEnemy.SendMessage("setState", States.STATE_SURROUND);
	}
	
	private void fadedIn(){
	}
}
