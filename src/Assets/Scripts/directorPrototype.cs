/*
 * Keeps one waiting enemy parked at each EnemySpawn point and releases them on request. Start
 * fills every point through setupEnemy, which registers the enemy with the point. spawnEnemy sends
 * one point's enemy to surround the player, and returnEnemy refills that point five seconds later.
 * OnGUI shows Begin or Restart and passes either one to the conductor.
 */
using UnityEngine;
using System.Collections;

public class directorPrototype : MonoBehaviour {

	public GameObject spawnObject;
	private GameObject PC;
	private GameObject[] spawnPoints;
	private ConductorScript conductor;
	private bool playing = false;

	void Start () {
		conductor = GameObject.FindWithTag("Conductor").GetComponent(typeof(ConductorScript)) as ConductorScript;
		PC = GameObject.FindWithTag("Player");
		spawnPoints = GameObject.FindGameObjectsWithTag("EnemySpawn"); 
		
		for(int i=0;i<spawnPoints.Length;i++){
			setupEnemy(spawnPoints[i]);
		}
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
    
    private void restartGame(){
		for(int i=0;i<spawnPoints.Length;i++){
			spawnPoints[i].SendMessage("setSpawn", true);
		}
    }
	
	void beat () {
	
		GameObject[] waitingEnemies = GameObject.FindGameObjectsWithTag("EnemyWaiting");
		// With int bounds Random.Range excludes the maximum, so this picks one of beat0 to beat4.
		// All waiting enemies share the same pick, so they move together.
		string animID = "beat" + Random.Range(0, 5);
	
		for(int i=0;i<waitingEnemies.Length;i++){
			waitingEnemies[i].animation.Play(animID);
		}
	}
	
	private void spawnEnemy(){
		bool hasSpawned = false;
		int i = 0;
	
		// i++ compares before it increments, so at most 30 random points are tried. Points whose
		// enemy is already released hold null and are skipped.
		while(!hasSpawned && i++ < 30){
			GameObject spawnWP = spawnPoints[Random.Range(0, spawnPoints.Length)];
			EnemyArrival enemyArrival = spawnWP.GetComponent(typeof(EnemyArrival)) as EnemyArrival;
			
			GameObject newEnemy = enemyArrival.getEnemy();
			
			if(newEnemy != null){
				enemyArrival.setEnemy(null);
				newEnemy.SendMessage("setState", States.STATE_SURROUND);
				newEnemy.tag = "Enemy";
				
				hasSpawned = true;
				// The released point stays empty until returnEnemy refills it five seconds later.
				StartCoroutine("returnEnemy", spawnWP);
			}
		}
	}
	
	private IEnumerator returnEnemy(GameObject wp){
		yield return new WaitForSeconds(5);
		setupEnemy(wp);
	}
	
	private GameObject setupEnemy(GameObject wp){
		GameObject newEnemy = (GameObject)Instantiate(spawnObject, wp.transform.position, Quaternion.identity);
		
		newEnemy.transform.LookAt(PC.transform.position);
		newEnemy.SendMessage("setVerticalSpeed", -15);
		// Tagged EnemyWaiting so that beat finds it; spawnEnemy retags it Enemy when it is
		// released.
		newEnemy.tag = "EnemyWaiting";
		newEnemy.SendMessage("setState", States.STATE_IDLE);
		wp.SendMessage("setEnemy", newEnemy);
		
		return newEnemy;
	}
}
