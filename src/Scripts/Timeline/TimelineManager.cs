/*
 * Draws a timeline as a row of cloned track segments and light markers, fSpeed units per second of
 * song, and moves this object and an indicator along it. buildTimeline places a coloured marker
 * for each non-dummy event of a list and stores the marker on the event; removeAttackEvent and
 * cleanUpTornadoEvent dim markers as hits are matched against the main camera's audio time.
 * recentAttackEvent is a forward-only cursor until rebuildTimeline resets it and relights the
 * markers.
 */
using UnityEngine;

public class TimelineManager : MonoBehaviour 
{
	public				GameObject	timeline;
	public				GameObject	timelineEvent;
	public				GameObject	timelineIndicator;
	private				TimelineEvent	attackEvent;
	private				TimelineEvent	recentAttackEvent;
	private				TimelineEvent	goEvent;
	public				GameObject	timelineParent;
	
	public				float		rotateTo		= -1;
	
	private				float		timelineLength	= 2;
	private				float		fSpeed			= 4.5f;
	
	private				Vector3		cameraStart;
	private				Vector3		timelineStart;
	
	private				Color[]		timelineColors;

	// Use this for initialization
	void Start () 
	{
		timelineStart	= timeline.transform.position;
		setupCamera(0);
		
		timelineIndicator.transform.parent = gameObject.transform;
		
		// Colors are picked by event id divided by 100, so ids 100 to 699 map to entries 1 to 6;
		// entry 0 keeps the default color.
		timelineColors		= new Color[7];

		timelineColors[1]	= new Color(0.9f, 0.1f, 0.1f);
		timelineColors[2]	= new Color(0.1f, 0.1f, 0.9f);
		timelineColors[3]	= new Color(0.9f, 0.9f, 0.1f);
		timelineColors[4]	= new Color(0.9f, 0.1f, 0.9f);
		timelineColors[5]	= new Color(1, 1, 1);
		timelineColors[6]	= new Color(0.1f, 0.9f, 0.1f);
	}


	// Update is called once per frame
	void Update () 
	{
		if (rotateTo != -1) {
			// Turns about x at 17.5 degrees per second; only when turning upward past rotateTo
			// does it snap to that angle and set rotateTo back to -1.
			Vector3	vRotate	= Vector3.right * Time.deltaTime * 17.5f;
			
			if (rotateTo < transform.eulerAngles.x) {
				vRotate		*= -1;
				transform.Rotate(vRotate);
			}
			else {
				transform.Rotate(vRotate);

				if (transform.eulerAngles.x > rotateTo) {
					transform.eulerAngles	= new Vector3(rotateTo, 0, 0);
					rotateTo				= -1;
				}
			}
		}
	}

	public void buildTimeline(TimelineEvent attackEvent)
	{
		if (timelineParent) {
			Destroy(timelineParent);
		}
		
		
		
		Debug.Log ("Test: " + Time.deltaTime);
		
		// The prefab is active while it is cloned; its first clone, timelineParent, holds every
		// segment and marker so one Destroy removes the whole timeline.
		timelineEvent.active		= true;
		timelineParent				= (GameObject) Instantiate(timelineEvent);
		timelineLength				= 2;
		
		TimelineEvent		first	= null;
		TimelineEvent		last	= null;
		
		this.attackEvent = attackEvent;
		
		recentAttackEvent			= attackEvent;
		
		while (attackEvent != null) {
			// Time becomes distance, e.g. 20.95 s at 4.5 units per second is 94.275 units, and
			// 2-unit segments are added until the track reaches it.
			float		fTargetLength		= attackEvent.getSeconds() * fSpeed;
			
			while (timelineLength < fTargetLength) {
				extendTimeline();			
			}
			
			if (attackEvent.getEvent() != Events.EVENT_DUMMY) {
				GameObject	go					= (GameObject) Instantiate(timelineEvent);
				go.transform.position			= new Vector3(timelineStart.x + fTargetLength, timelineStart.y + 1, timelineStart.z);
				go.transform.parent				= timelineParent.transform;
				go.light.color					= timelineColors[attackEvent.getEvent() / 100];
				go.light.intensity				= 1;
				
				if (first == null) {
					first	= new TimelineEvent(go);
					last	= first;
				}
				else {
					last.next	= new TimelineEvent(go);
					last		= last.next;
				}
				
				attackEvent.setGameObject(go);
			}
			
			
			attackEvent						= attackEvent.next;
			
		}
		
		timelineEvent.active	= false;
		
		for (int i = 0; i < 10; i++) {
			extendTimeline();	
		}
		
		
		goEvent	= first;
	}
	
	public void rebuildTimeline() 
	{
		TimelineEvent		tle	= goEvent;
		
		while (tle != null) {
			GameObject		target	= tle.getGameObject();
			target.light.intensity = 1;
			tle						= tle.next;
		}
		
		recentAttackEvent	= attackEvent;
		
	}
	
	public void destroyTimeline() 
	{
		if (timelineParent) {
			Destroy(timelineParent);			
		}
		
		timelineParent = null;
	}
	
	public void setupCamera(float fSeconds)
	{
		// Camera and indicator use the same scale, e.g. 2 s puts the indicator 9 units along and
		// the camera 5 units further, 10 up and 6 back.
		Vector3			v3Camera		= new Vector3(timelineStart.x + 5 + fSeconds * fSpeed, timelineStart.y + 10, timelineStart.z - 6);
		Vector3			v3Indicator		= new Vector3(timelineStart.x + fSeconds * fSpeed, timelineStart.y + 0.1f, timelineStart.z + 0.5f);
		
		cameraStart						= v3Camera;
		transform.position				= v3Camera;
		timelineIndicator.transform.position = v3Indicator;
	}
	
	private void extendTimeline()
	{
		GameObject	go					= (GameObject) Instantiate(timeline);
		go.transform.position			= new Vector3(timelineStart.x + timelineLength, timelineStart.y, timelineStart.z);
		go.transform.parent				= timelineParent.transform;
		timelineLength					+= 2;
	}
	
	public void removeAttackEvent(int iEvent)
	{
		TimelineEvent		current	= getCurrentAttackEvent(iEvent);
		 
		if (current != null) {
			GameObject	go = current.getGameObject();
			
			go.light.intensity = 0;
			go.GetComponentInChildren<ParticleEmitter>().Emit();
	
			recentAttackEvent		= recentAttackEvent.next;
		}
	}

	public TimelineEvent getCurrentAttackEvent(int iEvent) 
	{
		// Tornado ticks are 0.05 s apart, so they get a 0.025 s half-window instead of 0.25 s.
		float			fAddition 	= (iEvent == Events.EVENT_ATTACK_TORNADO ? 0.025f : 0.25f);
		float			timelineSeconds	= Camera.main.audio.time;
		

		while (recentAttackEvent != null && recentAttackEvent.getSeconds() + fAddition < timelineSeconds) {
			recentAttackEvent 			= recentAttackEvent.next;
		}


		// Matches when the audio time is within fAddition of the event, e.g. an attack at 20.95 s
		// matches from just after 20.70 s up to 21.20 s.
		if (recentAttackEvent != null && recentAttackEvent.getSeconds() + fAddition - timelineSeconds < fAddition * 2) {
			return recentAttackEvent;
		}
		else {
			return null;
		}
	}

	public void cleanUpTornadoEvent(float timelineSeconds)
	{
		TimelineEvent		tle	= attackEvent;

		// Stops at the first tornado tick or the first event at or after timelineSeconds; the
		// ticks and the next event are dimmed, then the second tick through that event are
		// unlinked so matching skips them.
		while (tle != null && (tle.getSeconds() < timelineSeconds && tle.getEvent() != Events.EVENT_ATTACK_TORNADO)) {
			tle		= tle.next;
		}
		
		TimelineEvent		tornadoStart	= tle;
		
		while (tle != null && tle.getEvent() == Events.EVENT_ATTACK_TORNADO) {
			GameObject go = tle.getGameObject();
			go.light.intensity = 0;
			tle		= tle.next;
		}
		
		if (tle != null) tle.getGameObject().light.intensity = 0;
		
		tornadoStart.next	= tle.next;
	}
	
}
