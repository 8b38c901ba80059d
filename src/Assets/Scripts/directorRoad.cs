/*
 * Spawns enemies at random EnemySpawn points straight into the surround state, with no waiting
 * pool. It also draws a Begin/Restart button that starts or restarts the conductor's game; the
 * playing flag chooses which button is drawn.
 */
using UnityEngine;

public class directorRoad : MonoBehaviour {

	public GameObject spawnObject;
	private GameObject PC;
	private GameObject[] spawnPoints;
	private ConductorScript conductor;
	private bool playing = false;

	void Start () {
		conductor = GameObject.FindWithTag("Conductor").GetComponent(typeof(ConductorScript)) as ConductorScript;
		PC = GameObject.FindWithTag("Player");
		spawnPoints = GameObject.FindGameObjectsWithTag("EnemySpawn"); 
	}

	void OnGUI() {
		if(!playing){
			if(GUI.Button(new Rect(10, 130, 50, 20), "Begin")){
				conductor.StartCoroutine("startGame");
				playing = true;
			}
		} else {
			if(GUI.Button(new Rect(10, 130, 50, 20), "Restart")){
				playing = false;
				conductor.restartGame();
			}
		}
    }
	
	void beat () {

	}
	
	private void spawnEnemy(){
		// With int bounds Random.Range excludes the maximum, so any point can be chosen. Each new
		// enemy faces the player, gets vertical speed -15 and goes straight to surround.
		GameObject spawnWP = spawnPoints[Random.Range(0, spawnPoints.Length)];

		GameObject newEnemy = (GameObject)Instantiate(spawnObject, spawnWP.transform.position, Quaternion.identity);
		newEnemy.transform.LookAt(PC.transform.position);
		newEnemy.SendMessage("setVerticalSpeed", -15);
		newEnemy.SendMessage("setState", States.STATE_SURROUND);
	}
}
