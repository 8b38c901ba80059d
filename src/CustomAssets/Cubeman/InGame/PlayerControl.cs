/*
 * Turns mouse and axis input into actions for one character, driven each frame by Update. Update
 * handles a running combo first, then tornado and slash attacks, then picks one of block, attack,
 * move or idle, and last refreshes the enemy highlight. Which attack a click starts depends on the
 * ConductorScript's special-attack checks. Attacks find enemies by the "Enemy" tag and act on them
 * through SendMessage (die, hit, addForce, setHighlight). The state, canMove, currentTarget and
 * performing flags are shared by all these paths, and arrived, when invoked, clears them after a
 * normal attack. SlashAttackVector holds the chain of screen points a slash gesture traces.
 */
using UnityEngine;
using System.Collections;

public class PlayerControl : MonoBehaviour {
	/// <summary>
	/// Plain movement passes twice this value and this value to setMoveTo; after a normal attack
	/// lands, the current speed drops to half of it.
	/// </summary>
	private float moveSpeed = 8.0f; //8
	private float attackSpeed = 24.0f; //24
	private float timedAttackSpeed = 150.0f; //150
	private float tornadoAttackSpeed = 12.0f;
	/// <summary>
	/// determineTarget sets this to 5 before scoring, so determineAttackPriority rejects enemies
	/// more than 4.5 from the cursor's hit point.
	/// </summary>
	private float detectDistance;
	private float attackTornadoDistance = 7.5f;
	private float attackSmashDistance = 10.0f;
	/// <summary>
	/// Time.time of the last normal attack on a target, with -1 before any. Together with
	/// previousAttackObject it drives the 0.75-second chain count.
	/// </summary>
	private float previousAttack = -1;
	private bool canMove = true;
	public GameObject timedAttackSFX;
	public GameObject smashAttackSFX;
	public GameObject tornadoAttackSFX;
	public Texture2D slashAttackGUI;
	private GameObject previousAttackObject;
	/// <summary>
	/// Count of quick successive attacks on different targets; arrived sends hit with 1 plus this
	/// value.
	/// </summary>
	private int noPreviousAttacks;
	private CreatureControl CC;
	private ConductorScript conductor;
	public GameObject currentTarget;
	/// <summary>
	/// Holds a States code. Only STATE_IDLE, STATE_ATTACK and STATE_BLOCK are set here, but
	/// setState can set any value.
	/// </summary>
	private int state;
	public bool performingSlashAttack;
	public bool performingTornadoAttack;
	public bool performingComboAttack;
	private SlashAttackVector slashAttackVectors;
	private bool isHit;
	/// <summary>
	/// Set by setCanMove(false), so attackButtonDown reports the button as held and a running
	/// tornado continues without the mouse.
	/// </summary>
	private bool attackButtonAlwaysDown;
	/// <summary>
	/// While true, holding the right button no longer blocks. A right-button release calls
	/// endBlock(false), which clears it.
	/// </summary>
	private bool blockEnded;
	private GameObject tornadoVfx;
	private GameObject enemyHighlight;
	/// <summary>
	/// Seconds until the next highlight refresh. Clicks and refreshes set it to 0, so a refresh
	/// runs on the next frame in which a basic or combo window is open.
	/// </summary>
	private float nextHighlight;
	/// <summary>
	/// Hits landed during a combo. endComboAttack caps it at 3, scales the launch force with it,
	/// and then resets it.
	/// </summary>
	private int iComboHit;

	// Use this for initialization
	void Start() {
		// Needs an object tagged Conductor that carries a ConductorScript, and a CreatureControl
		// on this object; Update calls both every frame.
		conductor = GameObject.FindWithTag("Conductor").GetComponent(typeof(ConductorScript)) as ConductorScript;
		CC = GetComponent(typeof(CreatureControl)) as CreatureControl;
		state = States.STATE_IDLE;
		CC.setIdle();
	}
	
	// Debug slash attack vectors.
	void OnGUI() {
		// While a slash is in progress, draws the slashAttackGUI texture at each recorded point.
		// GUI y runs downward, hence Screen.height minus y.
		if (performingSlashAttack) {
			SlashAttackVector newSlashAttackVector = slashAttackVectors;
			
			while (newSlashAttackVector != null) {
				Vector3 vector = newSlashAttackVector.vector;
				GUI.Label(new Rect(vector.x, Screen.height - vector.y, 10, 10), slashAttackGUI);
				newSlashAttackVector = newSlashAttackVector.next;
			}
		}
	}
	
	// Update is called once per frame
	void Update() {
		// You are on the run, take care! :-O
		if (state == States.STATE_ATTACK && currentTarget && performingComboAttack) {
			// During a combo the player stays locked onto the target at combo speed, and every
			// other kind of input is skipped this frame.
			CC.setMoveTo(currentTarget, timedAttackSpeed, timedAttackSpeed, gameObject);
			// A click counts as a combo hit only while the conductor has a combo event pending.
			// Removing the event means each event yields at most one hit.
			if (Input.GetMouseButtonDown(0) && conductor.getCurrentAttackEvent(Events.EVENT_ATTACK_COMBO) != null) {
				currentTarget.SendMessage("playHurtingAnimation");
                SendMessage("playComboSound");
                iComboHit++;
				conductor.removeAttackEvent(Events.EVENT_ATTACK_COMBO);
			}
			
			// Once the conductor's combo window closes, endComboAttack finishes the combo and
			// kills the target.
			if (!conductor.isComboSpecialAttack()) {
				endComboAttack();		
			}
			
			return;
		}
		
		// canMove is false while a normal attack closes in; arrived, performComboAttack or
		// setCanMove set it back.
		if (!canMove) {
			return;
		}
		 
		// A tornado hits nearby enemies on every frame the button is held. On release,
		// checkTornadoAttack ends the effect and cleans up the conductor's event.
		if (performingTornadoAttack) {
			if (!attackButtonDown()) {
				performingTornadoAttack = false;
				checkTornadoAttack();
			} else {
				executeTornadoAttack();
			}
		}
		
		if (performingSlashAttack) {
			performSlashAttack();
			// The slash strikes when the left button is released or the slash window closes.
			if (!conductor.isSlashSpecialAttack() || !Input.GetMouseButton(0)) {
				endSlashAttack();
			} 
		}

		// Get position from controller
		float v = Input.GetAxisRaw("Vertical");
		float h = Input.GetAxisRaw("Horizontal");

		// Check if user is blocking with his mouse.
		if (Input.GetMouseButton(1) && !blockEnded) {
			state = States.STATE_BLOCK;
			SendMessage("playBlockingAnimation");
			CC.setIdle();
			// Block has ended.
		} else if (Input.GetMouseButtonUp(1)) {
			endBlock(false);
		// Check if the player wants to attack.	
		} else if (Input.GetMouseButtonDown(0)) {
			checkAttack();
		// Move to.
		} else if (v != 0 || h != 0) {
			lookAt(v, h);
			// A temporary object carries the target point into setMoveTo and is destroyed after
			// the call.
			GameObject waypointObject = new GameObject();
			waypointObject.transform.position = determineDirection(v, h);
			// The first speed is tornadoAttackSpeed (12) during a tornado and 16 otherwise; the
			// second is 8.
			CC.setMoveTo(waypointObject, performingTornadoAttack ? tornadoAttackSpeed :  moveSpeed * 2, moveSpeed, gameObject);
			Destroy(waypointObject);
		// Reset player to idle.
		} else if (!currentTarget) {
			CC.setIdle();
		}
		
		// Check for highlight.
		nextHighlight -= Time.deltaTime;
		
		// Check for new highlight.
		if (nextHighlight < 0) {
			// Remove previous highlight.
			if (enemyHighlight) {
				enemyHighlight.SendMessage("setHighlight", 0.0f);
			}
			
			// Create new highlight.
			if (conductor.isBasicSpecialAttack() || conductor.isComboSpecialAttack()) {
				enemyHighlight = determineTarget();
				if (enemyHighlight) {
					enemyHighlight.SendMessage("setHighlight", 1.0f);
				}
				nextHighlight = 0;
			}
		}
	}
	
	/// <summary>
	/// Reports the attack button as held, or as forced held through setCanMove(false). A fresh
	/// press also turns the player toward the cursor.
	/// </summary>
	private bool attackButtonDown() {
		if (Input.GetMouseButtonDown(0)) {
			lookAtMouseCursor();
		}
		
		return Input.GetMouseButton(0) || attackButtonAlwaysDown;
	}
	
	// Get 3D coordinates from the mouse position.
	private RaycastHit getMousePosition() {
		// Casts from the camera through the cursor for up to 100 units. On a miss the returned hit
		// is the default struct, so its point is the world origin.
		Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
		Debug.DrawRay(r.origin,r.direction * 1000,Color.yellow);
		RaycastHit hit;
		Physics.Raycast(r.origin,r.direction* 1000, out hit, 100.0f);
		return hit;
	}
	// Let the player look at the mouse cursor.
	private void lookAtMouseCursor() {
		RaycastHit hit = getMousePosition();
		Vector3 destinationPosition = new Vector3(hit.point.x, transform.position.y, hit.point.z);
		CC.rotateTo(destinationPosition);	
	}
	
	// Let the player look in a specified direction.
	private void lookAt(float v, float h) {
		Vector3 destinationPosition = determineDirection(v, h);
		destinationPosition.y = transform.position.y;
		CC.rotateTo(destinationPosition);	
	}
	
	// Determine the direction where the player wants to go.
	private Vector3 determineDirection(float v, float h) {
		// Maps axis input to a screen point and projects it into the world at the camera-to-player
		// distance. Diagonals pointing down halve that depth and diagonals pointing up double it.
		// Example: v=1, h=0 on a 1080-pixel-high screen gives y = 540 + 540 = 1080, the top edge,
		// at centre x.
		float distance = Vector3.Distance(Camera.main.transform.position, transform.position);
		if (v < 0 && h != 0) {
			distance /= 2;
		} else if (v > 0 && h != 0) {
			distance *= 2;
		}
		
		v *= Screen.height / 2;
		h *= Screen.width / 2;
		
		v += Screen.height / 2;
		h += Screen.width / 2;
		return Camera.main.ScreenToWorldPoint(new Vector3(h, v, distance));
	}
	
	// Check what kind of attack should be executed.
	private void checkAttack() {
		// The order sets precedence when several windows are open: tornado, then smash, then a
		// running combo (which only plays a sound), then the slash toggle, and last a normal
		// attack.
		if (conductor.isTornadoSpecialAttack()) {
			performTornadoAttack();
		} else if (conductor.isSmashSpecialAttack()) {
			StartCoroutine("performSmashAttack");
		} else if (performingComboAttack) {
			// We should press at the right time!
			SendMessage("playComboSound");
		} else if (conductor.isSlashSpecialAttack()) {
			if (performingSlashAttack) {
				endSlashAttack();
			} else {
				startSlashAttack();
			}
			
		} else {
			performNormalAttack();
			
			// A normal attack that found a target during a basic or combo window turns straight
			// into a combo.
			if ((conductor.isComboSpecialAttack() || conductor.isBasicSpecialAttack()) && currentTarget != null) {
				performComboAttack();
			} else {
				if (currentTarget != null) {
					// A different target within 0.75 s of the last attack raises the chain count;
					// anything else resets it. Example: attacking enemy A, then enemy B 0.5 s
					// later, gives 1, so arrived sends hit with 2.
					if (Time.time - previousAttack < 0.75 && currentTarget != previousAttackObject) {
						noPreviousAttacks++;
					} else {
						noPreviousAttacks = 0;
					}
					previousAttack = Time.time;
					previousAttackObject = currentTarget;
				}
			}
						
			enemyHighlight = null;
		}
		
		// Forces a highlight refresh on the next frame.
		nextHighlight = 0;
	}
	
	// Determine which target the player is going to attack.
	private GameObject determineTarget() {
		// Find target.
		GameObject target = null;
		RaycastHit hit = getMousePosition();
		Vector3 destinationVector = hit.point;
		// Only enemies within 4.5 of the cursor's hit point qualify, and the highest priority
		// wins. Because the comparison is strict, ties keep the earlier enemy. If no enemy scores
		// above 0, null is returned.
		detectDistance = 5;

		// Determine closest attacker that has the highest priority.
		Debug.DrawLine(transform.position, destinationVector);
		GameObject[] attackers = GameObject.FindGameObjectsWithTag("Enemy");
		Debug.DrawLine(transform.position, destinationVector, Color.red);
		float priority = 0;
		for (int i = 0; i < attackers.Length; i++) {
			GameObject attacker = attackers[i];
			float distance = Vector3.Distance(attacker.transform.position, transform.position);
			float distanceDetect = Vector3.Distance(attacker.transform.position, destinationVector);
			
			// Each tagged enemy must carry an EnemyControl, because determineAttackPriority reads
			// it.
			EnemyControl scriptEnemyControl = attacker.GetComponent(typeof(EnemyControl)) as EnemyControl;
			float newPriority = determineAttackPriority(distanceDetect, distance, scriptEnemyControl);
			if (newPriority > priority) {
				target = attacker;
				priority = newPriority;
			}			
		}
		
		return target;
	}
	
	// Perform a normal attack.
	private void performNormalAttack() {
		// First, check if the player really wants to attack a target.
		GameObject target = enemyHighlight != null ? enemyHighlight : (currentTarget ? currentTarget : determineTarget());

		// Now, kill the bastard.
		if (target) {
			// The target is the highlighted enemy, else the held target, else a fresh search. Once
			// a target is found, the player charges it at attackSpeed and movement stays locked
			// until arrived.
			CC.rotateTo(target.transform.position);
			currentTarget = target;

			state = States.STATE_ATTACK;
			CC.setMoveTo(target, attackSpeed, attackSpeed, gameObject);
			CC.setCurrentSpeed(attackSpeed);
			canMove = false;
		} else {
			CC.setIdle();
		}
	}
	
	// Start a slash attack.
	private void startSlashAttack() {
		performingSlashAttack = true;
		// Cursor positions are snapped to multiples of 10 so that hasVector can compare points
		// exactly.
		slashAttackVectors = new SlashAttackVector(SlashAttackVector.setupSlashAttackVector(Input.mousePosition));
		slashAttackVectors.debugOutput();
	}
	// Perform a slash attack.
	private void performSlashAttack() {
		 Vector3 vector = SlashAttackVector.setupSlashAttackVector(Input.mousePosition);
		if (!slashAttackVectors.hasVector(vector)) {
			slashAttackVectors.addVector(vector);
		}
	}
	// End an slash attack.
	private void endSlashAttack() {
		SlashAttackVector vectorList = slashAttackVectors;
		// A slash with fewer than two points ends without any effect.
		if (vectorList.length < 2) {
			performingSlashAttack = false;
			return;
		}
		
		// For each point that hits geometry, the player jumps to 2 units above the hit and spawns
		// the timed-attack effect. It then kills either the enemy under that point or the object
		// conductor.getClosestAttacker(2) returns.
		while (vectorList != null) {
			Ray r = Camera.main.ScreenPointToRay(vectorList.vector);
			RaycastHit hit;
			if (Physics.Raycast(r.origin, r.direction * 1000, out hit, 100.0f)) {
				Debug.Log(hit.point);
				Vector3 target = new Vector3(hit.point.x, hit.point.y + 2.0f, hit.point.z);
				transform.position = target;
				Instantiate(timedAttackSFX, transform.position, Quaternion.identity);
				
				// Determine who the player should attack.
				GameObject attacker = hit.collider.gameObject.tag == "Enemy" ? hit.collider.gameObject : conductor.getClosestAttacker(2);
				if (attacker) {
					attacker.SendMessage("die");
					attacker.SendMessage("addForce", transform.TransformDirection(Vector3.forward) * Random.Range(500, 750));
					attacker.SendMessage("addForce", transform.TransformDirection(Vector3.up) * Random.Range(100, 150));		
					CC.setCurrentSpeed(0);
				}
			}
			vectorList = vectorList.next;
		}

		// Stop slash.
		SendMessage("playAttackSound");
		performingSlashAttack = false;
	}
	
	// Perform combo attack.
	private void performComboAttack() {
		performingComboAttack = true;
		
		CC.setMoveTo(currentTarget, timedAttackSpeed, timedAttackSpeed, gameObject);
		int iJump = 0;
		// jumpTo is called, spawning an effect each time, until it returns false or has been
		// called 100 times. Reaching the cap logs a message and pauses the editor.
		while (CC.jumpTo() && iJump < 100) {
			Instantiate(timedAttackSFX, transform.position, Quaternion.identity);
			iJump++;	
		}
		
		performingComboAttack = true;
		canMove = true;
        SendMessage("playComboSound");
        if (iJump == 100) {
			Debug.Log("Jazekers, hier gaat Ï mis.");
			Debug.Break();
		}
		// This first hit uses up the combo event, just as a click does in Update's combo branch.
		conductor.removeAttackEvent(Events.EVENT_ATTACK_COMBO);
		iComboHit++;
				
		TimelineEvent attackEvent = conductor.getCurrentAttackEvent(Events.EVENT_ATTACK_COMBO_END);
		// In a basic window the combo ends at once and kills the target. Otherwise the target is
		// held idle in its hurt animation for further hits.
		if (conductor.isBasicSpecialAttack()) {
			endComboAttack();
		} else {
			currentTarget.SendMessage("setIdle");
			currentTarget.SendMessage("playHurtingAnimation");
		}
	}
	
	// Start smash attack.
	private IEnumerator performSmashAttack() {
		// Let the dude do his thing.
		
		
		Vector3 pos = transform.TransformPoint(Vector3.forward * attackSmashDistance);
		Debug.DrawLine(transform.position, pos);
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		Debug.DrawLine(transform.position, pos, Color.red);					
		// Kills and scores every enemy within 10 units of a point 10 units ahead, so the area is a
		// sphere in front of the player.
		for (int i = 0; i < enemies.Length; i++) {
			if (Vector3.Distance(enemies[i].transform.position, pos) < attackSmashDistance) {
				conductor.addScore(Score.SCORE_KILL_SMASH, enemies[i].transform.position);
				enemies[i].SendMessage("die");
				enemies[i].SendMessage("addForce", transform.TransformDirection(Vector3.forward) * Random.Range(750, 950));
				enemies[i].SendMessage("addForce", transform.TransformDirection(Vector3.up) * Random.Range(200, 350));					
			}
		}
		// Smash attack sound.
		SendMessage("playSmashSound");
		animation.Play("smash");
		conductor.removeAttackEvent(Events.EVENT_ATTACK_SMASH);
		
		// Explosion VFX.
		GameObject emitter = (GameObject) Instantiate(smashAttackSFX, transform.position, transform.rotation);
		// The coroutine waits one second so the explosion effect can play before it is destroyed.
		yield return new WaitForSeconds(1.0f);
		Destroy(emitter);
	}

	// Start tornado attack.
	private void checkTornadoAttack() {
		// Update clears performingTornadoAttack before calling this, so the call ends the effect
		// and cleans up the conductor's tornado event.
		if (!performingTornadoAttack) {
			endTornadoAttack();
			conductor.cleanUpTornadoEvent();
		}
	}
	private void performTornadoAttack() {
		// The effect is parented to the player so it follows the player's movement.
		tornadoVfx = (GameObject) Instantiate(tornadoAttackSFX, transform.position, Quaternion.identity);
		tornadoVfx.transform.parent = gameObject.transform;
		performingTornadoAttack = true;
	}
	public void endTornadoAttack() {
		performingTornadoAttack = false;
		if (tornadoVfx) {
			tornadoVfx.SendMessage("endTornadoVFX");
		}
		tornadoVfx = null;
	}
	 
	public void executeTornadoAttack() {
		// Runs on every frame the tornado button is held. Each run kills and scores all enemies
		// within 7.5 units and removes the conductor's tornado event.
		animation.Play("tornado");
		GameObject [] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		for (int i = 0; i < enemies.Length; i++) {
			float distance = Vector3.Distance(enemies[i].transform.position, transform.position);
			if (distance < attackTornadoDistance) {
				conductor.addScore(Score.SCORE_KILL_TORNADO, enemies[i].transform.position);
				enemies[i].SendMessage("die");
				enemies[i].SendMessage("addForce", transform.TransformDirection(Vector3.up) * Random.Range(1000, 1750));
				enemies[i].SendMessage("addForce", transform.TransformDirection(Vector3.forward * Random.Range(0,360)));
			}
		}
		
		conductor.removeAttackEvent(Events.EVENT_ATTACK_TORNADO);
	}
	
	// End combo attack.
	public void endComboAttack() {
		if (performingComboAttack) {
            // Capping the hit count at 3 limits the forward launch force to between 1500 and 2250.
            // Example: 2 hits give a force between 1000 and 1500.
            iComboHit = iComboHit > 3 ? 3 : iComboHit;
            Debug.Log("Combohit: " + iComboHit);
			conductor.addScore(Score.SCORE_HIT, currentTarget.transform.position);
			currentTarget.SendMessage("die");
			currentTarget.SendMessage("addForce", transform.TransformDirection(Vector3.forward) * Random.Range(500 * iComboHit, 750 * iComboHit));
			currentTarget.SendMessage("addForce", transform.TransformDirection(Vector3.up) * Random.Range(100, 150));

			currentTarget = null;
			CC.setIdle();
			CC.setCurrentSpeed(0);
			CC.setIncreaseSpeed(0);
		}

        // The counter and the flag are reset even when no combo was running.
        iComboHit = 0;
		performingComboAttack = false;
	}
	
	// Determine attack priority from given parameters.
	public float determineAttackPriority(float distanceDetect, float distanceEnemy, EnemyControl enemyScript) {
		// Dead enemies, and enemies more than detectDistance minus 0.5 from the cursor point,
		// score -500. Others score |detectDistance - distanceEnemy|, plus 500 if they are
		// attacking. Example with detectDistance 5: an attacking enemy 2 units away scores 503,
		// and an idle enemy 1 unit away scores 4.
		float priority = 0;
		
		// Dead'ish enemies have low priority.
		if (enemyScript.isDead() || distanceDetect > detectDistance - 0.5) {
			return -500;
		}
		
		// Attacking enemies have a higher priority.
		if (enemyScript.isAttacking()) {
			priority += 500;
		}
		
		// Closest enemies have a higher priority.
		priority += Mathf.Abs(detectDistance - distanceEnemy);
		return priority;
	}

	// Arrived!
	private void arrived() {
		
		// Completes a normal attack. The target receives hit with 1 plus the chain count and a
		// push of 200 to 300, and then the player returns to idle with movement unlocked.
		if (state == States.STATE_ATTACK && currentTarget && !performingComboAttack) {
			Debug.Log("Attacks: " + noPreviousAttacks);
			
			animation.Play("attack");
			SendMessage("playAttackSound");
			CC.setCurrentSpeed(moveSpeed / 2);
			currentTarget.SendMessage("hit", 1 + noPreviousAttacks);
			currentTarget.SendMessage("addForce", transform.TransformDirection(Vector3.forward) * Random.Range(200, 300));
			state = States.STATE_IDLE;
			
			currentTarget = null;			
			CC.setIdle();
			canMove = true;
			
		} else if (isHit) {
			isHit = false;
			canMove = true;
		}
	}
	
	// I've been hit >:-O
	private void hit(GameObject enemy) {
		// Blocking cancels the damage. Outside STATE_BLOCK, the player plays the hit animation,
		// stops, and loses 1000 points.
		if (state != States.STATE_BLOCK) {
            animation.Play("hit");
			CC.setIdle();
			conductor.addScore(-1000, transform.position);
			Debug.Log("Speler is geraakt!");
		}
	}
	
	// Stop block.
	public void endBlock(bool blockEnded) {
		// Leaves only STATE_BLOCK. The argument decides whether holding the right button may start
		// a block again.
		if (state == States.STATE_BLOCK) {
			state = States.STATE_IDLE;	
		}
		SendMessage("endBlockingAnimation");
		this.blockEnded = blockEnded;
	}
	
	// Getters and setters.
	public bool getPerformingComboAttack() {
		return performingComboAttack;	
	}
	public void setPerformingComboAttack(bool attack) {
		performingComboAttack = attack;
	}
	private void setCanMove(bool canMove) {
		this.canMove = canMove;
		// Locking movement also forces attackButtonDown to true, so a running tornado keeps going
		// without input.
		attackButtonAlwaysDown = !canMove;
	}
	public void setCurrentTarget(GameObject newTarget) {
		currentTarget = newTarget;
	}
	public void setState(int state) {
		this.state = state;	
	}
}

// Class: Slash Attack.
class SlashAttackVector {
	public Vector3 vector;
	public SlashAttackVector next;
	/// <summary>
	/// Node count, updated only on the node that addVector is called on, which is the head here.
	/// </summary>
	public int length = 1;
	
	public SlashAttackVector(Vector3 newVector) {
		vector = newVector;
	}
	
	/// <summary>
	/// Walks to the tail and appends at most two points toward vectorAdd, each one 10 further on
	/// every axis that does not yet match. Example: tail (0,0) and add (30,10) give (10,10), then
	/// (20,10); further points come from later calls.
	/// </summary>
	public void addVector(Vector3 vectorAdd) {
		SlashAttackVector vectorList = this;
		
		// Determine last dude in the list.
		while (vectorList.next != null) {
			vectorList = vectorList.next;
		}
		
		// Determine positive or negative distance for vector diffs.
		float diffX = vectorAdd.x > vectorList.vector.x ? 10 : -10; 
		float diffY = vectorAdd.y > vectorList.vector.y ? 10 : -10; 

		Debug.Log(vectorList.vector + " - " + vectorAdd + "/" + diffX + "/" + diffY);
		int noChanges = 0;
		while (vectorList.vector != vectorAdd && noChanges < 2) {
			Vector3 newVector = new Vector3(vectorList.vector.x, vectorList.vector.y, 0);

			
			// Change X value.
			newVector.x += newVector.x == vectorAdd.x ? 0 : diffX;
			
			// Change Y value.
			newVector.y += newVector.y == vectorAdd.y ? 0 : diffY;
			
			// Add new vector to slash attack list.
			vectorList.next = new SlashAttackVector(newVector);
			vectorList = vectorList.next;
			noChanges++;
			length++;
		}
	}
	
	/// <summary>
	/// Compares only x and y; z is ignored.
	/// </summary>
	public bool hasVector(Vector3 vectorSearch) {
		SlashAttackVector vectorList = this;
		
		while (vectorList != null) {
			if (vectorSearch.x == vectorList.vector.x && vectorSearch.y == vectorList.vector.y) {
				return true;		
			}
			
			vectorList = vectorList.next;
		}
		
		return false;
	}
	
	public void debugOutput() {
		SlashAttackVector vectorList = this;
		
		while (vectorList != null) {
			vectorList = vectorList.next;
		}
	}
	
	/// <summary>
	/// Snaps x and y toward zero to a multiple of 10; for example, 127.5 becomes 120.
	/// </summary>
	public static Vector3 setupSlashAttackVector(Vector3 vector) {
		vector.x -= vector.x % 10;
		vector.y -= vector.y % 10;
		
		return vector;
	}
}
