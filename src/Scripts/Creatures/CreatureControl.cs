/*
 * Moves a creature with a CharacterController toward a target position or object, in the mode
 * chosen by setMoveTo, setSurround, setIdle or setDeath. Each Update has moveTo build a unit walk
 * direction, scales it by a speed that ramps by increaseSpeed per second toward targetSpeed, adds
 * a clamped gravity-driven vertical speed and moves the controller. It reports movement through an
 * isMoving message on its own object. Start must run before Update or jump, since both use the
 * controller it caches.
 */
using UnityEngine;
	
public class CreatureControl : MonoBehaviour 
{
	// Currently active state of the behaviour
	public				int				state 				= States.STATE_IDLE;
	
	// Moving status
	public				bool			moving;
	public				bool			debug;
	public				bool			lockZ;

	// Base for movement
	private				float			currentSpeed		= 0;
	private				float			increaseSpeed		= 5;
	private				float			targetSpeed			= 8;

	// Movement for surround
	private				float			delay				= 0;
	private				float			fDistanceMaxSurround= 2;
	private				float			fDistanceMinSurround= 1;
	
	// Movement to target
	public				GameObject		currentTarget;
	public				Vector3			v3Target;
	
	// Animations and gravity
	private				CharacterController	cc;
	private				float			verticalSpeed		= 0;
	private				float			verticalGravity		= -10;
	private				float         	verticalGravityMax	= -6;
	
	private				GameObject		caller				= null;
	private				GameObject		spawnPoint;
	private				Vector3			moveDirection 		= new Vector3();
	
	public				static float	distanceAttack		= 1.5f;
	
	/**
	 * Start sets up the CharacterController
	 */
	private void Start()
	{
		cc				= (CharacterController) GetComponent (typeof(CharacterController));
	}
	
	/**
	 * Update constantly get's its current coordinates and target
	 */
	private void Update() 
	{
		if (state == States.STATE_DEAD)
			return;
	
		// moveDirection starts from zero each frame, so when moveTo is skipped at speed 0 only the
		// vertical part is applied.
		moving 			= false;
		moveDirection	= new Vector3();
		
		if (state == States.STATE_SURROUND) {
			// The surround band is re-rolled whenever the countdown runs out, e.g. a max of 6
			// gives a min of 7 and a new 2 to 4 second wait; setSurround sets delay to -1 so the
			// first frame rolls at once.
			delay	-= Time.deltaTime;
			
			if (delay < 0) {
				fDistanceMaxSurround		= Random.Range(4.0f, 10.0f);
				fDistanceMinSurround		= fDistanceMaxSurround + 1;
				delay						= Random.Range(2.0f, 4.0f);
			}
		}
		
		if (currentSpeed > 0) {
			moveTo ();
		}
		
		// Counts as moving only above 0.4 units per second, so the start and end of a speed ramp
		// report not moving.
		SendMessage("isMoving", moveDirection != new Vector3() && currentSpeed > 0.4);

		// After setIdle increaseSpeed is negative, so this same line decelerates; the clamp keeps
		// speed between 0 and targetSpeed, e.g. 5 per second at 60 fps adds about 0.083 per frame.
		currentSpeed	+= increaseSpeed * Time.deltaTime;
		
		if (currentSpeed > targetSpeed)
			currentSpeed = targetSpeed;
		else if (currentSpeed < 0)
			currentSpeed = 0;
			
		if (debug) Debug.Log ("Speed: " + currentSpeed + ">" + targetSpeed + " +" + increaseSpeed);
		
		moveDirection.x			*= Time.deltaTime * currentSpeed;
		moveDirection.y 		= verticalSpeed * Time.deltaTime;
		moveDirection.z			*= lockZ ? 0 : Time.deltaTime * currentSpeed;
	
		cc.Move(moveDirection);
		
		if (lockZ)
			v3Target.z	= transform.position.z;
		
		// Gravity builds every frame, on the ground too, and is clamped at verticalGravityMax, so
		// downward speed built up here stops at 6.
		verticalSpeed	+= verticalGravity * Time.deltaTime;
		
		if (verticalSpeed < verticalGravityMax)
			verticalSpeed = verticalGravityMax;
	}
	
	/**
	 * Method is called by Update when the Creature is moving towards a point
	 */
	private void moveTo() 
	{
		moving 	= true;
		
		if (currentTarget != null) {
			v3Target	= currentTarget.transform.position;
			v3Target.y	= transform.position.y;
			transform.LookAt(v3Target);
		}
		
		Vector3	v3Walk					= Vector3.forward;
		float	targetDistance			= Vector3.Distance(transform.position, v3Target);
		
		if (state == States.STATE_SURROUND) {
			if (targetDistance < fDistanceMaxSurround)
				v3Walk					*= -1;
			else if (targetDistance < fDistanceMinSurround)
				v3Walk					= new Vector3();
		}
		
		moveDirection					= transform.TransformDirection(v3Walk);
		
		// Within 3 units a move-to ends: the target is cleared, then the caller gets arrived, or
		// without a caller the creature goes idle and slows down.
		if (targetDistance < 3 && state == States.STATE_MOVETO) {
			
			v3Target					= new Vector3();
			currentTarget				= null;
			
			if (caller) {
				caller.SendMessage("arrived");
			}
			else {
				setIdle ();
			}
		}
	}
	
	public void setIdle()
	{
		state							= States.STATE_IDLE;
		
		// Forces increaseSpeed negative while keeping its size, e.g. 5 becomes -5 and -5 stays -5,
		// so Update ramps the speed down to zero.
		increaseSpeed					= increaseSpeed < 0 ? increaseSpeed : -Mathf.Abs(increaseSpeed);
		currentTarget					= null;
	}
	
	public void setCurrentSpeed(float currentSpeed)
	{
		this.currentSpeed				= currentSpeed;
	}
	
	public void setIncreaseSpeed(float increaseSpeed)
	{
		this.increaseSpeed				= increaseSpeed;		
	}
	
	public void setMoveTo(GameObject wp, float increaseSpeed, float targetSpeed, GameObject caller = null)
	{
		if (isDead ())
			return;
		
		state							= States.STATE_MOVETO;
		currentTarget					= wp;
		
		// Starting at no less than half the target speed skips the slow start of the ramp, e.g.
		// targetSpeed 8 lifts a speed of 1 to 4; a faster creature keeps its speed.
		float	halfTargetSpeed			= targetSpeed / 2;
		
		if (currentSpeed < halfTargetSpeed)
			currentSpeed				= halfTargetSpeed;
	
		this.increaseSpeed				= increaseSpeed;
		this.targetSpeed				= targetSpeed;
		this.caller						= caller;
	}
		
	public void setSurround(GameObject toSurround, float increaseSpeed, float targetSpeed)
	{
		if (isDead ())
			return;
	
		state							= States.STATE_SURROUND;
		currentTarget					= toSurround;
		this.delay						= -1;
		
		this.increaseSpeed				= increaseSpeed;
		this.targetSpeed				= targetSpeed;
	}

	public bool jumpTo() 
	{
		Update ();
		
		return currentTarget != null;
	}
	
	public void jump(float verticalSpeed)
	{	
		// A new vertical speed is only taken on the ground, so calls in the air do nothing.
		if (cc.isGrounded)
			this.verticalSpeed 		= verticalSpeed;
	}
	
	public void rotateTo(Vector3 rotate)
	{
		rotate.y	= transform.position.y;
		transform.LookAt(rotate);
		transform.rotation = new Quaternion(0, transform.rotation.y, transform.rotation.z, transform.rotation.w);

		
	}

	public void setDeath()
	{
		state = States.STATE_DEAD;
		SendMessage("isMoving", false);
	}
	
	public void setVerticalSpeed(float verticalSpeed)
	{
		this.verticalSpeed				= verticalSpeed;
	}
	
	public void setSpawnPoint(GameObject spawnPoint)
	{
		this.spawnPoint					= spawnPoint;
	}
	
	public bool isDead()
	{
		return state == States.STATE_DEAD;
	}
	
	public int getState()
	{
		return state;
	}
}
