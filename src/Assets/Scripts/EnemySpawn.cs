using UnityEngine;

public class EnemySpawn : MonoBehaviour {

	/// <summary>
	/// Toggled by the setSpawn message. directorPrototype's restartGame sets it true on every spawn
	/// point.
	/// </summary>
	public bool canSpawn = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setSpawn(bool newSpawn){
		canSpawn = newSpawn;
	}

	public bool getSpawn(){
		return canSpawn;
	}

    void OnDrawGizmos()

    {

        Gizmos.DrawIcon(transform.position, "spawn.gif");

    }
}
