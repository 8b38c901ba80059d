/*
 * Stores the enemy assigned to this spawn point and draws a spawn icon for the point in the Scene
 * view.
 */
using UnityEngine;

public class EnemyArrival : MonoBehaviour {
	private GameObject enemy;


	public void setEnemy(GameObject enemy){
		this.enemy = enemy;
	}
	
	public GameObject getEnemy(){
		return this.enemy;
	}

    void OnDrawGizmos()

    {

        Gizmos.DrawIcon(transform.position, "spawn.gif");

    }
}
