/*
 * Steers a single enemy through circling, charging and striking at the object tagged "Player",
 * using CreatureControl for movement and the Conductor for scores, power and indicator textures.
 * prepareAttack tags it and sets the indicator, attack starts the charge, and arrived either
 * continues a timed charge or resolves a swing. hit counts hp down; at zero, die ragdolls the
 * body, drops collisions with the player and destroys it after five seconds. Every branch reads
 * the shared state field, and STATE_DEAD freezes it.
 */
using UnityEngine;
using System.Collections;

public class EnemyControlPlatformer : MonoBehaviour {

	private GameObject PC;
	private ConductorScript conductor;
	private CreatureControl CC;

	public GameObject marker;

	public Texture2D indicatorAttack;
	private Texture2D indicator;
	private bool indicatorActive = true;

	private int state;
	private bool tagged;
	private bool isTimedEnemyAttack;
	private Vector2 vDirection;

	public float moveSpeed = 4f;
	public float attackSpeed = 10f;
	private int hp = 3;

	/// <summary>
	/// The lookups by tag need both tagged objects present at wake time. The enemy begins circling
	/// at moveSpeed with its marker hidden.
	/// </summary>
	public void Awake() {
		CC = GetComponent(typeof(CreatureControl)) as CreatureControl;

		PC = GameObject.FindWithTag("Player");
		conductor = GameObject.FindWithTag("Conductor").GetComponent(typeof(ConductorScript)) as ConductorScript;
		CC.setSurround(PC, moveSpeed, moveSpeed);
		marker.SendMessage("showMarker",false);
	}

	private void OnGUI() {
		// The y value is flipped for GUI space. The icon is 30x30, centred horizontally and raised
		// 50 pixels above the enemy's screen point.
		Vector3 pos = Camera.main.WorldToScreenPoint(transform.position);
		if(indicator && indicatorActive) {
			GUI.Label(new Rect(pos.x - 15,Screen.height-pos.y-50,30,30),indicator);
			if(state == States.STATE_ATTACK) {
				GUI.Label(new Rect(pos.x - 15,Screen.height-pos.y-50,30,30),indicatorAttack);
			}
		}
	}

	private void prepareAttack(Vector2 newDirection) {
		vDirection = newDirection;
		tagged = true;
		CC.setCurrentSpeed(attackSpeed);
		// Indicator lookup truncates each direction component to int; (-0.5,1) becomes (0,1).
		indicator = conductor.requestIndicator((int)vDirection.x,(int)vDirection.y);
	}

	private void attack(bool isTimedEnemyAttack) {
		if(isDead()) {
			return;
		}
		// Only a living enemy reaches this point; the charge uses attackSpeed both times it is
		// passed.
		state = States.STATE_ATTACK;

		CC.setMoveTo(PC, attackSpeed, attackSpeed, gameObject);
		this.isTimedEnemyAttack = isTimedEnemyAttack;
		marker.SendMessage("showMarker",true);
	}

	/// <summary>
	/// The non-timed path waits 0.5 seconds into the swing. It strikes only if the distance is
	/// below 3 and CC is still moving-to, then returns to circling.
	/// </summary>
	private IEnumerator arrived() {
		if(isTimedEnemyAttack) {
			CC.setMoveTo(PC, attackSpeed, attackSpeed, gameObject);
		} else {
			animation.Play("attack");
			yield return new WaitForSeconds(0.5f);
			if(Vector3.Distance(transform.position,PC.transform.position) < 3 && CC.getState() == States.STATE_MOVETO) {
				PC.SendMessage("hit",gameObject);
				PC.SendMessage("endBlock",true);
			}

			CC.setSurround(PC, moveSpeed, moveSpeed);
			marker.SendMessage("showMarker",false);
		}
	}
	
	/// <summary>
	/// hp starts at 3, so three 1-damage hits kill; any hit that leaves hp above 0 knocks the enemy
	/// back into circling and hides the marker.
	/// </summary>
	private void hit(int iDamage) {
		hp -= iDamage;
		if(hp <= 0) {
			conductor.addScore(Score.SCORE_KILL,transform.position);
			StartCoroutine("die");
		} else {
			animation.Play("hit");
			CC.setSurround(PC, moveSpeed, moveSpeed);
			marker.SendMessage("showMarker",false);
		}
	}

	private IEnumerator die() {
		// This runs while the enemy is still alive, so the state change is accepted; later calls
		// are blocked.
		setState(States.STATE_DEAD);
		hp = 0;
		if(CC) {
			CC.setDeath();
		}
		marker.SendMessage("showMarker",false);
		conductor.increasePower(1);
		
		// These messages target this object's own components; any message without a receiver logs
		// an error.
		SendMessage("setAnimated",false);
		SendMessage("setRagdoll",true);
		SendMessage("ignoreInvisibleWalls");

		CharacterController cc = GetComponent(typeof(CharacterController)) as CharacterController;
		cc.detectCollisions = false;
		
		// Every child and root collider ignores the player's, so the falling ragdoll never shoves
		// the player.
		Rigidbody[] rigidbodies = GetComponentsInChildren<Rigidbody>();
		for(int i = 0; i < rigidbodies.Length; i ++) {
			if(rigidbodies[i].collider) {
				Physics.IgnoreCollision(rigidbodies[i].collider, PC.collider);
			}
		}
		Physics.IgnoreCollision(collider, PC.collider);
		
		gameObject.tag = "Untagged";

		yield return new WaitForSeconds(5);
		// The body stays five seconds as a ragdoll before removal.
		Destroy(gameObject);
	}

	public void setState(int newState) {
		if(!isDead()) {
			state = newState;
		}
	}
	public void setIndicatorActive(bool newActive) {
		indicatorActive = newActive;
	}
	public int getState() {
		return state;
	}
	
	public bool visible() {
		Vector3 pos = Camera.main.WorldToViewportPoint(transform.position);
		// Uses viewport space (0 to 1). The point is visible only inside x 0.2 to 0.9 and y 0.1 to
		// 0.9; (0.1,0.5) returns false.
		return (pos.x > 0.2f && pos.y > 0.1f && pos.x < 0.9f && pos.y < 0.9f);
	}

	public bool isTagged() {
		return tagged;
	}
	public bool isAttacking() {
		return state == States.STATE_ATTACK;
	}
	public bool isSpawning() {
		return false;
	}
	public bool isDead() {
		return state == States.STATE_DEAD;
	}
	public int getHP() {
		return hp;
	}
}
