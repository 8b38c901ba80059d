/*
 * Runs a rhythm game against the song on the main camera's audio source. Update reads the song
 * position and passes every timeline event whose time has passed to performEvent, which switches
 * spawning and enemy attacks, seeks the song, shows announcements and stacks special-attack
 * counters. startGame builds the Timeline by adding the component named by sTimeline and
 * broadcasting setupTimeline, then starts playback; restartGame tears the same state down.
 * Attacker choice, scoring with a timing penalty and multiplier, and rhythm power live here and
 * are reached from other objects through public methods and SendMessage, while OnGUI draws from
 * the same fields.
 */
using System.Collections;
using UnityEngine;

public class ConductorScript : MonoBehaviour {
	public GameObject director;
	public GameObject timelinemanager;
	public GameObject scoreAddObject;
	private TimelineManager timelineManager;
	
	public int minEnemies = 1;
	public bool autoStartGame = true;
	public bool cheatBasic;
	public bool cheatCombo;
	public bool cheatSmash;
	public bool cheatTornado;
	public bool playSoundOnBeat;
	/// <summary>
	/// Start sets this to "tl" followed by the current song name; startGame adds a component of
	/// this name to fill the timeline.
	/// </summary>
	public string sTimeline;
	public bool spawnEnemies;
	public bool handOutStates;
	public bool playing;
	public bool randomAttacker;

	/// <summary>
	/// When non-zero, the countdown is skipped, the audio jumps here, and events at or before this
	/// time are consumed without being performed.
	/// </summary>
	public float fStartTimeline;
	/// <summary>
	/// Counts down only while handOutStates is set, but any negative value fires an attack on the
	/// next Update, which is how a timed enemy attack is forced.
	/// </summary>
	private float fNextAttack;
	/// <summary>
	/// Set by increaseModifier and cleared by checkModifier, so the multiplier survives a check
	/// only if it grew since the previous one.
	/// </summary>
	private bool modifierIncreased;
	/// <summary>
	/// Nesting counters for special attacks: start events add one, end events remove one with a
	/// floor of zero, and above zero means active.
	/// </summary>
	private int iBasicAttack;
	private int iSlashAttack;
	private int iModifierIncrease = 5;
	private int iSmashAttack;
	private int iTornadoAttack;
	private int iComboAttack;
	private int iBlockAttack;

	private bool isTimedEnemyAttack;
	public string announcement;
	private int iScore;
	private int iModifier;
	private int iRhythmPower;
	private int iAnnouncement;
	
	public bool debugText;
	
	//UI
	public Font UIFont;
	public Texture2D UIHeaderFooter;
	public Texture2D UIHeader;
	public Texture2D UIBox;
	public Texture2D UITimeline;
	public Texture2D[] UITimelineBeat;
	public Texture2D UISuperAttackIndicator;
	public Texture[] textureCountdown;
	
	public Texture2D[] iconKatana;
	/// <summary>
	/// Start sizes locKatanaShadow from this, so a change made after Start would no longer match
	/// the buffer that Update and OnGUI walk.
	/// </summary>
	public int iKatanaShadows = 10;
	public Vector2[] locKatanaShadow;
	private int iCurrentKatanaShadow;
	private int iKatana;
	/// <summary>
	/// Index into textureCountdown, or -1 when hidden; startGame counts down from 3, so four
	/// textures are needed.
	/// </summary>
	private int countdown = -1;
	
	//Rendering
	private float announcementColor;
	private GUIStyle header;
	private	GUIStyle textBox;
	public GUIStyle announcementStyle;
	private GUIStyle superAttackIndicatorStyle;
	
	//Timeline
	private Timeline timeline;
	private TimelineEvent currentEvent;
	private TimelineEvent attackEvent;
	
	//Enemies & player
	private GameObject PC;
	private GameObject enemy;
	private GameObject enemyTimed;
	private GameObject enemyLastAttackee;
	/// <summary>
	/// Indexed directly by addState and removeState, so state values must be 0 to 9.
	/// </summary>
	private int[] currentStates = new int[10];
	
	//Time
	private float nextEvent;
	private float nextIcon;
	private float fNextUpdate = 1.0f;
	private float timelineSeconds;
	private float taggedSeconds;

	private bool specialAttack;
	
	/// <summary>
	/// Snapshot from setupSpecialAttack; tempStates[i] holds the state of tempEnemies[i].
	/// </summary>
	private bool tempHandOutStates;
	private int[] tempStates;
	private GameObject[] tempEnemies;
	private int debug;
	
	public Texture2D[,] indicatorTextures;
	public Component compTimeline;
	
	void Start() {
		Screen.showCursor = false;
		PC = GameObject.FindWithTag("Player");
		
		//Prepare styles
		header = new GUIStyle();
		header.normal.background = UIHeader;
		
		superAttackIndicatorStyle = new GUIStyle();
		superAttackIndicatorStyle.normal.background = UISuperAttackIndicator;
		
		superAttackIndicatorStyle.border.left = 40;
		superAttackIndicatorStyle.border.right = 40;
		superAttackIndicatorStyle.border.top = 40;
		superAttackIndicatorStyle.border.bottom = 40;
		
		textBox = new GUIStyle();
		textBox.normal.background = UIBox;
		textBox.font = UIFont;
		textBox.normal.textColor = Color.white;
		textBox.alignment = TextAnchor.MiddleCenter;
		textBox.border.left = 2;
		textBox.border.right = 2;
		textBox.border.top = 2;
		textBox.border.bottom = 2;
		
		announcementStyle = new GUIStyle();
		announcementStyle.font = UIFont;
		announcementStyle.normal.textColor = Color.white;
		announcementStyle.alignment = TextAnchor.MiddleCenter;
		announcementStyle.wordWrap = true;
		
		GlobalSettings.currentSong = "Prototype";
		GlobalSettings.currentMP3 = "Rhythm Blade - Track One Test";
		
		if(GlobalSettings.currentSong != null) {
			sTimeline = "tl" + GlobalSettings.currentSong;
		}
		
		Debug.Log("Timeline set: " + sTimeline);
		
		// The integer Random.Range excludes its upper bound, so the first attack comes after 5 to
		// 9 whole seconds of hand-out.
		fNextAttack = Random.Range(5, 10);
		
		locKatanaShadow = new Vector2[iKatanaShadows];
		
		timelineManager = this.timelinemanager.GetComponent(typeof(TimelineManager)) as TimelineManager;
	}
	
	void OnGUI() {
		
		//Header footer
		GUI.DrawTexture(new Rect(0, 0, Screen.width, 75), UIHeaderFooter);
		
		//Display variables
		if(debugText) {
			GUI.Label(new Rect(10, 150, 200, 100), "Minimal enemies: " + minEnemies);
			GUI.Label(new Rect(10, 170, 200, 100), "Time: " + timelineSeconds);
			if(currentEvent != null) {
				GUI.Label(new Rect(10, 110, 200, 100), "Next event: " + nextEvent + "/" + currentEvent.getEvent() + "/" + currentEvent.getParameter());
			}
		}
		
		//Count down
		if(countdown >= 0) {
			GUI.Label(new Rect(Screen.width/2-100, Screen.height/2-100, 200, 200), textureCountdown[countdown]);
		}
		
		//Display announcements
		if(announcement != string.Empty) {
			// The timer grows with frame time up to 5, and the parity of its rounded value picks
			// black or white: 0.4 rounds to 0 (black), 0.6 to 1 (white), 1.6 to 2 (black); held at
			// 5 it stays white.
			announcementColor += Time.deltaTime;
			if(announcementColor > 5.0f) {
				announcementColor = 5.0f;
			}
			
			int iOnOff = Mathf.RoundToInt(announcementColor)%2;
			announcementStyle.normal.textColor = new Color(iOnOff,iOnOff,iOnOff);
			GUI.Label(new Rect(10, 30, Screen.width-10, 30), announcement, announcementStyle); 
			// Reset because the same style also draws the score.
			announcementStyle.normal.textColor = new Color(1.0f,1.0f,1.0f);
		}
		
		//Display katana shadows
		for(int i = 0; i < iKatanaShadows; i++) {
			GUI.Label(new Rect(locKatanaShadow[i].x, locKatanaShadow[i].y, 48, 48), iconKatana[7]);
		}
		
		//Display cursor katana
		int iRepeat = isSpecialAttack() ? 5 : 1;
		for(int i = 0; i < iRepeat; i++) {
			GUI.Label(new Rect(Input.mousePosition.x, Screen.height-Input.mousePosition.y, 96, 96), iconKatana[iKatana]);
		}
		
		if(isSpecialAttack()) {
			Camera.main.audio.volume = 1.0f;
			GUI.Label(new Rect(0, 75, Screen.width, Screen.height-75), string.Empty, superAttackIndicatorStyle);
		} else {
			Camera.main.audio.volume = 0.8f;
		}
		
		//Score
		GUI.Label(new Rect(10, 5, Screen.width - 10, 20), string.Empty+iScore, announcementStyle);

	}
	
	void Update () {
		//Hand out states to enemies
		fNextAttack -= handOutStates ? Time.deltaTime : 0.0f;
		if(fNextAttack < 0.0f) {
			// A timed attack goes to the enemy nearest the player within 999 units; otherwise a
			// random attackable enemy within 40 units, which may be none.
			GameObject enemy = isTimedEnemyAttack ? getClosestAttacker(999.0f) : getRandomAttacker();
			if(enemy) {
				enemy.SendMessage("attack", isTimedEnemyAttack);
			}
			if(isTimedEnemyAttack) {
				// Kept so a later block event can make this same enemy attack again.
				enemyTimed = enemy;
			}
			isTimedEnemyAttack = false;
			fNextAttack = Random.Range(3.0f, 4.0f);
		}
		
		//Spawn enemies
		if(spawnEnemies && !specialAttack) {
			fNextUpdate -= Time.deltaTime;
			
			if(fNextUpdate < 0.0f) {
				
				//Check if we need more enemies
				GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
				int iEnemies = enemies.Length;
				
				// One spawn request per missing enemy: 2 tagged enemies with minEnemies 5 sends
				// three requests. The integer Random.Range below then waits 1 or 2 seconds.
				for(int i = iEnemies; i < minEnemies; i++) {
					//Create new enemy
					director.SendMessage("spawnEnemy");
				}
				
		        fNextUpdate = Random.Range(1,3);
			}
		}


        //Determine the katana shadow location
        nextIcon += Time.deltaTime;
        // Samples the cursor once per 0.005 s into the next ring slot, wrapping after the last
        // one; a 0.016 s frame writes three slots and carries 0.001 s over.
        while (nextIcon > 0.005f)
        {
            locKatanaShadow[iCurrentKatanaShadow] = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
            iCurrentKatanaShadow = iCurrentKatanaShadow < (iKatanaShadows - 1) ? iCurrentKatanaShadow + 1 : 0;

            nextIcon -= 0.005f;
        }
		
		//Timeline execution
		if(!playing || Time.timeScale == 0.0f) {
			return;
		}
		
		timelineSeconds = Camera.main.audio.time;
		
		// Catches up on every event that has passed this frame, so several may fire at once; a
		// goto-time event moves nextEvent back and the loop continues from there.
		while(timelineSeconds > nextEvent) {
			//Don't perform the event if it's a tag event we're skipping over
			if(fStartTimeline < nextEvent) {
				performEvent(currentEvent);
			}
			
			prepareNextEvent();
		}
		
		int iUpcoming = upcomingSpecialAttack();
		// Icons 2 to 6 preview a special attack starting within half a second; while one is active
		// with none upcoming, the previous icon stays.
		if(isSpecialAttack() || iUpcoming > 0) {
		     if (iUpcoming == Events.EVENT_SMASH_ATTACK_START)
            {
                iKatana = 2;
            }
            else if (iUpcoming == Events.EVENT_ATTACK_TORNADO_START)
            {
                iKatana = 3;
            }
            else if (iUpcoming == Events.EVENT_ATTACK_COMBO_START)
            {
                iKatana = 4;
            }
            else if (iUpcoming == Events.EVENT_ATTACK_BLOCK_START)
            {
                iKatana = 5;
            }
            else if (iUpcoming == Events.EVENT_ATTACK_BASIC_START)
            {
                iKatana = 6;
            }
		} else {
			iKatana = 0;
		}
		
		//Update camera after to ensure spawns are complete
		timelineManager.setupCamera(timelineSeconds);
	}
	
	public void performEvent(TimelineEvent tlEvent) {
		switch(tlEvent.getEvent()) {
			case Events.EVENT_MODERATE:
				// Parameter 1 switches attack hand-out on; any other value switches it off.
				handOutStates = tlEvent.getParameter() == 1;
				break;
			case Events.EVENT_SPAWN:
				spawnEnemies = tlEvent.getParameter() == 1;
				break;
			case Events.EVENT_TAG_TIME:
				taggedSeconds = tlEvent.getSeconds();
				Debug.Log("Tagged");
				break;
			// Jumps back to the tagged time: smash, tornado and combo counters are cleared, while
			// block, basic and slash keep their counts; audio, timeline cursor, nextEvent and
			// timelineSeconds all move before the timeline manager rebuilds.
			case Events.EVENT_GOTO_TIME:
				iComboAttack = 0;
				iTornadoAttack = 0;
				iSmashAttack = 0;
				Camera.main.audio.time = taggedSeconds;
				Debug.Log("Here we go!");
				currentEvent = timeline.gotoEvent(taggedSeconds);
				nextEvent = currentEvent.getSeconds();
				timelineSeconds = taggedSeconds;
				timelinemanager.SendMessage("rebuildTimeline");
				break;
			case Events.EVENT_ANNOUNCEMENT:
				// The parameter indexes the list given to setAnnouncements; resetting the timer
				// restarts the blinking.
				announcement = timeline.getAnnouncement(tlEvent.getParameter());
				announcementColor = 0.0f;
				break;
			case Events.EVENT_ENEMY_NUMBERS:
				minEnemies = tlEvent.getParameter();
				break;
			case Events.EVENT_ATTACK_COMBO_START:
				iComboAttack++;
				break;
			case Events.EVENT_ATTACK_COMBO_END:
				iComboAttack--;
				if(iComboAttack < 0) {
					iComboAttack = 0;
				}
				break;
			case Events.EVENT_TORNADO_ATTACK_ON:
				iTornadoAttack++;
				break;
			case Events.EVENT_TORNADO_ATTACK_OFF:
				iTornadoAttack--;
				if(iTornadoAttack < 0) {
					iTornadoAttack = 0;
				}
				PC.SendMessage("checkTornadoAttack");
				break;
			case Events.EVENT_ATTACK_TORNADO_END:
				PC.SendMessage("endTornadoAttack");
				PC.SendMessage("checkTornadoAttack");
				break;
			case Events.EVENT_SLASH_ATTACK_ON:
				iSlashAttack++;
				break;
			case Events.EVENT_SLASH_ATTACK_OFF:
				iSlashAttack--;
				if(iSlashAttack < 0) {
					iSlashAttack = 0;
				}
				break;
			case Events.EVENT_SMASH_ATTACK_START:
				iSmashAttack++;
				break;
			case Events.EVENT_SMASH_ATTACK_END:
				iSmashAttack--;
				if(iSmashAttack < 0) {
					iSmashAttack = 0;
				}
				break;
			case Events.EVENT_ATTACK_BLOCK:
				// Repeats an attack from the enemy last picked for a timed attack, if it still
				// exists.
				if(enemyTimed) {
					enemyTimed.SendMessage("attack", false);
				}
				break;
			case Events.EVENT_ATTACK_BLOCK_START:
				iBlockAttack++;
				break;
			case Events.EVENT_ATTACK_BLOCK_END:
				iBlockAttack--;
				if(iBlockAttack < 0) {
					iBlockAttack = 0;
				}
				break;
			case Events.EVENT_ATTACK_BLOCK_ENEMY:
				isTimedEnemyAttack = true;
				fNextAttack = -1;
				break;
			case Events.EVENT_ATTACK_BASIC_START:
				iBasicAttack++;
				break;
			case Events.EVENT_ATTACK_BASIC_END:
				iBasicAttack--;
				if(iBasicAttack < 0) {
					iBasicAttack = 0;
				}
				break;
			case Events.EVENT_ATTACK_SMASH:
			case Events.EVENT_ATTACK_COMBO:
			case Events.EVENT_ATTACK_BASIC:
				// The director gets every beat; the player check runs only with playSoundOnBeat.
				if(playSoundOnBeat) {
					PC.SendMessage("checkAttack");
				}
				director.SendMessage("beat");
				break;
			case Events.EVENT_SONG_END:
				
				timelineManager.rotateTo = 0.0f;
				PC.SendMessage("setCanMove", false);
				PC.SendMessage("setIdle");
				break;
			case Events.EVENT_GAME_END:
				SendMessage("fadeOut");
				break;
		}
	}
	
	public IEnumerator startGame () {
		
		//Destroy timeline if it exists
		if(compTimeline) {
			Destroy(compTimeline);
		}
		
		while(compTimeline) {
			yield return new WaitForSeconds(0.5f);
		}
		
		//Add timeline
		compTimeline = gameObject.AddComponent(sTimeline);
		
		//Prepare Timeline
		timeline = new Timeline();
		// Broadcast to this object's components, including the one just added, so they can fill
		// the new Timeline before finishTimeline.
		SendMessage("setupTimeline");
		timeline.finishTimeline();
		
		if(fStartTimeline == 0) {
			
			//Countdown
			countdown = 3;
		}
		
		//Read the next event from the timeline
		prepareNextEvent();
		
		//PLAYBACK FOR PLAYING
		playing = true;
		Camera.main.audio.Play();
		
		if(fStartTimeline != 0) {
			Camera.main.audio.time = fStartTimeline;
		}
		
		//Get the first played stomp
		attackEvent = timeline.getAttacks();
		timelineManager.buildTimeline(attackEvent);
		timelineManager.rotateTo = 35.0f;
		
		iScore = 0;
		iModifier = 0;
		
		//Count down
		while(countdown >= 0) {
			// Shows 3, 2, 1, 0 a second apart while the song already plays, then -1 hides it.
			yield return new WaitForSeconds(1.0f);
			countdown--;
		}
	}
	
	public Timeline getTimeline() {
		return timeline;
	}
	
	public void restartGame() {
		// Stops event processing, rewinds the song, clears all six special-attack counters,
		// removes every enemy and has the timeline manager destroy its display.
		timeline = new Timeline();
		playing = false;
		handOutStates = false;
		
		//Destroy timeline
		Destroy(GetComponent(sTimeline));
		
		Camera.main.audio.Stop();
		Camera.main.audio.time = 0;
		
		if(PC) {
			PC.SendMessage("setIdle");
			PC.SendMessage("endTornadoAttack");
		}
		
		iComboAttack = 0;
		iTornadoAttack = 0;
		iSmashAttack = 0;
		iBlockAttack = 0;
		iBasicAttack = 0;
		iSlashAttack = 0;
		
		destroyAllEnemies();
		
		timelinemanager.SendMessage("destroyTimeline");
	}
	
	public void destroyAllEnemies() {
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		for(int i = 0; i < enemies.Length; i++) {
			Destroy(enemies[i]);
		}
	}
	
	public int getNoEnemies() {
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		return enemies.Length;
	}
	
	//Enemy testing and management
	public void addState(int state) {
		currentStates[state]++;
	}
	
	public void removeState(int state) {
		currentStates[state]--;
	}
	
	public void prepareAttack(int iIndex) {
		GameObject enemy = randomAttacker ? getRandomAttacker() : determineAttacker();
		
		if(enemy) {
			// A failed search keeps the previous attackee for stopAttackee.
			enemyLastAttackee = enemy;
		} else {
			Debug.Log("No attacker found.");
		}
	}
	
	public GameObject getRandomAttacker() {
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		GameObject enemy = null;
		
		float fMaxDistance = 40.0f;
		bool bUseMaxDistance = false;
		
		//Check if there are any visible enemies at all
		for(int i = 0; i < enemies.Length; i++) {
			float fDistance = Vector3.Distance(enemies[i].transform.position, PC.transform.position);
			
			if(canAttack(enemies[i]) && fDistance < fMaxDistance) {
				bUseMaxDistance = true;
				i = enemies.Length;
			}
		}
		
		if(bUseMaxDistance) {
			// Up to 30 random draws, dropping any out of range or unable to attack; null comes
			// back when none qualify or all 30 draws miss.
			for(int i = 0; i < 30 && enemy == null;i++) {
				enemy = enemies[Random.Range(0, enemies.Length)];
				float fDistance = Vector3.Distance(enemy.transform.position, PC.transform.position);
				if(!canAttack(enemy) || fDistance > fMaxDistance) {
					//Check if this enemy is visible
					enemy = null;
				}
			}
		} else {
			//For when the distance doesn't matter
		}
		
		return enemy;
	}
	
	public GameObject getClosestAttacker(float currentDistance) {
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		GameObject enemy = null;
		
		// currentDistance is the starting bound; only an enemy strictly nearer than it can be
		// returned, otherwise null.
		for(int i = 0; i < enemies.Length; i++) {
			GameObject tempEnemy = enemies[i];
			float fDistance = Vector3.Distance(tempEnemy.transform.position, PC.transform.position);
			
			if(fDistance < currentDistance) {
				currentDistance = fDistance;
				enemy = tempEnemy;
			}
		}
		
		return enemy;
	}
	
	public GameObject determineAttacker() {
		//Determine the best possible candidate for attacking
		float fPriority = 0.0f;
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		GameObject chosenEnemy = null;
		
		for(int i = 0; i < enemies.Length; i++) {
			GameObject tempEnemy = enemies[i];
			float fDistance = Vector3.Distance(tempEnemy.transform.position, PC.transform.position);
			EnemyControl enemyScript = tempEnemy.GetComponent(typeof(EnemyControl)) as EnemyControl;
			
			float fTempPriority = determineAttackPriority(fDistance, enemyScript);
			
			// Priority is 100 minus distance, so this picks the nearest untagged enemy from 3 up
			// to 20 units: enemies at 2, 5 and 12 score 0, 95 and 88, and the one at 5 wins.
			if(fDistance < 20 && fTempPriority > fPriority) {
				fPriority = fTempPriority;
				chosenEnemy = tempEnemy;
			}
		}
		
		return chosenEnemy;
	}
	
	public float determineAttackPriority(float fDistance, EnemyControl enemyScript) {
		// A priority of 0 is never chosen, since determineAttacker needs more than 0.
		if(fDistance < 3.0f || enemyScript.isTagged()) {
			return 0.0f;
		}
		
		float fProximity = 100.0f - fDistance;
		
		return fProximity;
	}
	
	bool canAttack(GameObject enemy) {
		EnemyControl script = enemy.GetComponent(typeof(EnemyControl)) as EnemyControl;
		 if(script) {
			return !script.isTagged() && !script.isDead() && script.visible();
		 } else {
		 	return false;
		 }
	}
	
	//Timeline//
	public void prepareNextEvent() {
		// currentEvent is the next pending event, not the last one performed; increaseScore and
		// upcomingSpecialAttack read it.
		currentEvent = timeline.getNextEvent();
		nextEvent = currentEvent.getSeconds();
	}
	
	public void addEvent(TimelineEvent tle) {
		timeline.addEvent(tle);
	}
	
	public void setAnnouncements(string[] announcements) {
		timeline.setAnnouncements(announcements);
	}
	
	public void increaseScore(int increase, bool checkTiming) {
		//Check deviation between timeline seconds and current second
		if(playing && checkTiming) {
			// One point off per hundredth of a second from the pending event's time, truncated:
			// 100 points at 0.23 s off becomes 77 before the multiplier.
			float deviation = Mathf.Abs(currentEvent.getSeconds() - timelineSeconds);
			increase -= deviation > 0 ? (int) (deviation*100) : 0;
		}
		
		// The multiplied amount may be negative; only the total is floored at zero.
		iScore += increase*calculateModifier();
		
		if(iScore < 0) {
			iScore = 0;
		}
	}
	
	public void increaseModifier(int increase) {
		modifierIncreased = true;
		iModifier += increase;
	}
	
	public void checkModifier() {
		if(!modifierIncreased) {
			iModifier = 0;
		}
		
		modifierIncreased = false;
	}
	
	public void increasePower(int increase) {
		iRhythmPower += increase;
		
		if(iRhythmPower > 50) {
			iRhythmPower = 50;
		}
	}
	
	public bool decreasePower(int decrease) {
		// Fails without spending when there is not enough power.
		if(iRhythmPower < decrease) {
			return false;
		}
		
		iRhythmPower -= decrease;
		return true;
	}
	
	public int calculateModifier() {
		// Integer division gives one step per five points, capped at 4: 0 to 4 gives 1, 5 to 9
		// gives 2, 15 or more gives 4.
		return Mathf.Min(1 + iModifier/iModifierIncrease, 4);
	}
	
	public void setupSpecialAttack() {
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		
		// Saves each enemy's state and sets it idle, then pauses attack hand-out; specialAttack
		// also stops spawning in Update.
		tempStates = new int[enemies.Length];
		tempEnemies = enemies;
		
		for(int i = 0; i < enemies.Length; i++) {
			EnemyControl enemy = enemies[i].GetComponent(typeof(EnemyControl)) as EnemyControl;
			tempStates[i] = enemy.getState();
			enemy.setState(States.STATE_IDLE);
		}
		
		tempHandOutStates = handOutStates;
		handOutStates = false;
		
		specialAttack = true;
	}
	
	public void endSpecialAttack() {
		specialAttack = false;
		
		handOutStates = tempHandOutStates;
		
		// Restores from the snapshot, so enemies spawned meanwhile are untouched and destroyed or
		// dead ones are skipped; setupSpecialAttack must run first, since it sets tempEnemies.
		GameObject[] enemies = tempEnemies;
		
		for(int i = 0; i < enemies.Length; i++) {
			EnemyControl enemy = enemies[i] ? enemies[i].GetComponent(typeof(EnemyControl)) as EnemyControl : null;
			if(enemy && enemy.getState() != States.STATE_DEAD) {
				enemy.setState(tempStates[i]);
			}
		}
	}
	
	public void stopAttackee() {
		if(enemyLastAttackee) {
			enemyLastAttackee.SendMessage("setIndicatorActive", false);
			enemyLastAttackee.SendMessage("setState", States.STATE_SURROUND);
		}
	}
	
	public void endAllAttacks() {
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		for(int i = 0; i < enemies.Length; i++) {
			enemies[i].SendMessage("setIndicatorActive", false);
			enemies[i].SendMessage("setState", States.STATE_SURROUND);
		}
	}
	
	public void addScore(int iScore, Vector3 pos) {
		addScore(iScore, pos, false);
	}
	
	public void addScore(int iScore, Vector3 pos, bool checkTiming) {
		// The popup shows the raw amount; the total gets the timing penalty and multiplier.
		GameObject scoreAdd = (GameObject) Instantiate(scoreAddObject, pos, Quaternion.identity);
		scoreAdd.SendMessage("setScore", iScore);
		
		increaseScore(iScore, checkTiming);
	}
	
	public void setAnnouncement(string announcement) {
		// Each call schedules its own clear three seconds later, and only the last clear empties
		// the text: calls at 0 s and 1 s keep it until 4 s.
		iAnnouncement++;
		this.announcement = announcement;
		StartCoroutine ("clearAnnouncement");
	}
	
	IEnumerator clearAnnouncement() {
		yield return new WaitForSeconds(3.0f);
		iAnnouncement--;
		
		if(iAnnouncement < 1) {
			announcement = string.Empty;
		}
	}
	
	public void setModerate(bool handOutStates) {
		this.handOutStates = handOutStates;
	}
	
	public Texture2D requestIndicator(int x, int y) {
		return indicatorTextures[x,y];
	}
	
	public void isPerformingLightningAttack() {
		fNextAttack++;
	}
	
	public bool isBasicSpecialAttack() {
		return iBasicAttack > 0 || cheatBasic;
	}
	
	public bool isTornadoSpecialAttack() {
		return iTornadoAttack > 0 || cheatTornado;
	}
	
	public bool isSlashSpecialAttack() {
		return iSlashAttack > 0; //Lightning replaced with slash
	}
	
	public bool isSmashSpecialAttack() {
		return iSmashAttack > 0 || cheatSmash;
	}
	
	public bool isComboSpecialAttack() {
		return iComboAttack > 0 || cheatCombo;
	}
	
	public bool isBlockSpecialAttack() {
		return iBlockAttack > 0;
	}
	
	public bool isSpecialAttack() {
		return isTornadoSpecialAttack() || isSmashSpecialAttack() || isComboSpecialAttack() || isBlockSpecialAttack() || isBasicSpecialAttack();
	}
	
	public int upcomingSpecialAttack() {
		// Returns a special-attack start event due within half a second, or -1; at 10.6 s with a
		// smash start due at 11.0 s it returns EVENT_SMASH_ATTACK_START.
		if(timelineSeconds + 0.5f > nextEvent) {
			int iEvent = currentEvent.getEvent();
			if(iEvent == Events.EVENT_SMASH_ATTACK_START || iEvent == Events.EVENT_ATTACK_TORNADO_START || iEvent == Events.EVENT_ATTACK_COMBO_START || iEvent == Events.EVENT_ATTACK_BLOCK_START || iEvent == Events.EVENT_ATTACK_BASIC_START) {
				return iEvent;
			}
		}
		
		return -1;
	}
	
	public void pauseGame() {
		Time.timeScale = 0;
		Camera.main.audio.Pause();
	}
	
	public void resumeGame() {
		Time.timeScale = 1;
		
		Camera.main.audio.Play();
	}
	
	//Remove tornado attack
	public void cleanUpTornadoEvent() {
		timelineManager.cleanUpTornadoEvent(timelineSeconds);
	}
	
	//Remove a played attack from the attacking queue
	public void removeAttackEvent(int iEvent) {
		timelineManager.removeAttackEvent(iEvent);
	}
	
	public TimelineEvent getCurrentAttackEvent(int iEvent) {
		return timelineManager.getCurrentAttackEvent(iEvent);
	}
	
	IEnumerator raiseVolume() {
		yield return new WaitForSeconds(0.0f);
	}
	
	public void resetSpecialAttack() {
		iSlashAttack = 0;
	}
	
	public float getTimelineSeconds() {
		return timelineSeconds;
	}
	
	//Callback methods
	//Called when the level has faded in
	public void fadedIn() {
		if(autoStartGame) {
			StartCoroutine ("startGame");
		} else {
			Debug.Log(GlobalSettings.currentSong);
		}
	}
	
	//Called when the level has faded out
	public IEnumerator fadedOut() {
		// The score is broadcast to this object's components; after three seconds the cursor
		// returns and scene 0 loads.
		SendMessage("SubmitScore", iScore);
		
		yield return new WaitForSeconds(3.0f);
		Screen.showCursor = true;
		
		GlobalSettings.playedOnce = true;
		
		Application.LoadLevel(0);
	}
}
