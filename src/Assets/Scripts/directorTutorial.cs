/*
 * Runs three in-game tutorials as step machines driven from OnGUI. iCurrentTutorial selects the
 * menu (-1) or a tutorial, and iCurrentStep selects the step. Each setupTutorialX(step) shows a
 * message and configures the player and conductor. The matching checkTutorialX polls game state on
 * every GUI call and advances by calling setupTutorialX again, as the Next button also does.
 * Enemies come from a pool: spawnWP holds four groups of six points. The first point of each group
 * is a spawner, and setupEnemies keeps the other five filled with parked enemies, which spawnEnemy
 * releases through the group's wall.
 */
using UnityEngine;
using System.Collections;

public class directorTutorial : MonoBehaviour {

    /// <summary>
    /// When set, the Next button shows on every step, even where buttonNext is false.
    /// </summary>
    public bool nextButtonAlwaysOn;
    /// <summary>
    /// -1 is the menu and 1 to 3 are the tutorial constants below. Any other value, such as the 999
    /// set in Start, shows no menu and runs no checks.
    /// </summary>
    public int iCurrentTutorial = -1;
    public int iCurrentStep = 1;
    public GameObject spawnObject;
    public GUIStyle style;

    public Vector3 startingPosition;
    public Vector3 cameraMenu;
    public GameObject cameraFocus;
    public bool runTutorial = true;
    public Texture2D imageTutorial;
    /// <summary>
    /// The main camera position captured in Start; setupPlayer restores it whenever a tutorial
    /// begins.
    /// </summary>
    private Vector3 cameraTutorial;

    private GUIStyle imageStyle;
    private GameObject PC;
    private ConductorScript conductor;
    private string message;
    /// <summary>
    /// Count of message characters revealed so far. It is a float so that it can grow by fractions
    /// on each GUI call.
    /// </summary>
    private float messageCharacters;

    private const int TUTORIAL_MOVEMENT = 1;
    private const int TUTORIAL_TIMING = 2;
    private const int TUTORIAL_ATTACK = 3;

    // Moving
    private string buttonContent = "Next >>";
    /// <summary>
    /// The step Next jumps to when this is positive; -1 means go to the next step in order.
    /// </summary>
    private int buttonNextStep = -1;
    private bool buttonNext = false;
    /// <summary>
    /// The code reads indices 0 to 23 as four groups of six. Indices 0, 6, 12 and 18 are spawners
    /// and the rest are arrival points.
    /// </summary>
    public GameObject[] spawnWP;
    /// <summary>
    /// One wall per spawnWP group; an enemy released from group n ignores collisions with wall[n].
    /// </summary>
    public GameObject[] wall;
    private GameObject[] spawnPoints;
    private bool[] bSpawnPoints;
    /// <summary>
    /// Distance walked during movement step 2, summed from the position change on each call.
    /// </summary>
    private float fDistance;
    private Vector3 lastPosition;
    private GameObject enemy;
    private EnemyControl enemycontrol;

    // Timing
    private bool bAttacked;
    /// <summary>
    /// Count of special-attack windows seen in timing step 5; ten of them advance the step.
    /// </summary>
    private int noAttacked;
    private CreatureControl pcCC;

    // Attack
    public GameObject smashWP;

    void Start () {
        imageStyle = new GUIStyle();
        imageStyle.normal.background = imageTutorial;
        message = string.Empty;
		conductor = GameObject.FindWithTag("Conductor").GetComponent(typeof(ConductorScript)) as ConductorScript;
		PC = GameObject.FindWithTag("Player");
        pcCC = PC.GetComponent(typeof(CreatureControl)) as CreatureControl;
		spawnPoints = GameObject.FindGameObjectsWithTag("EnemySpawn"); 
        bSpawnPoints = new bool[spawnPoints.Length];
        // Runs before the runTutorial check, so the arrival points fill even when the tutorial is
        // off.
        setupEnemies();

        if(!runTutorial){
            // 999 matches no OnGUI case, so neither the menu nor any check runs.
            iCurrentTutorial = 999;
            return;
        }

        // Captured before setupTutorialMenu moves the camera to cameraMenu, so it keeps the
        // scene's own camera position.
        cameraTutorial = Camera.main.transform.position;

        if(iCurrentTutorial == -1){
            setupTutorialMenu();
        }
	}

    void OnGUI() {
        // Draws the menu or runs the active tutorial's check, then draws the message and the Next
        // button.
        switch(iCurrentTutorial){
            case -1:
                if(GUI.Button(new Rect(10, 10, Screen.width-20, 20), "Basic movement")){
                    setupTutorialMovement(1);
                } else if(GUI.Button(new Rect(10, 30, Screen.width-20, 20), "Timing")){
                    setupTutorialTiming(1);
                } else if(GUI.Button(new Rect(10, 50, Screen.width-20, 20), "Special Attacks")){
                    setupTutorialAttack(1);
                }
                break;
            case TUTORIAL_MOVEMENT:
                checkTutorialMovement();
                break;
            case TUTORIAL_TIMING:
                checkTutorialTiming();
                break;
            case TUTORIAL_ATTACK:
                checkTutorialAttack();
                break;
        }

        if(message != string.Empty){
            // Typewriter reveal at 15 characters per second of frame time; after 2 s, 30
            // characters show. The clamp keeps Substring within the string.
            messageCharacters += Time.deltaTime*15;

            if(messageCharacters > message.Length){
                messageCharacters = message.Length;
            }
            GUI.Label(new Rect(0,0,Screen.width,100),message.Substring(0,(int)messageCharacters),style);
            // An empty label whose style background is imageTutorial, drawn in the top-right
            // corner beside the message.
            GUI.Label(new Rect(Screen.width-110,10,80,80),string.Empty, imageStyle);
        }

	    if(buttonNext || nextButtonAlwaysOn){	
	        if(GUI.Button(new Rect(0, 100, Screen.width, 15), buttonContent)){
                // A positive buttonNextStep overrides the order. Timing step 8 sets it to 7, so
                // Next retries step 7 instead of moving on to 9.
                int iStepTo = buttonNextStep > 0 ? buttonNextStep : iCurrentStep+1;

                if(iCurrentTutorial == TUTORIAL_MOVEMENT){
                    setupTutorialMovement(iStepTo);
                } else if(iCurrentTutorial == TUTORIAL_TIMING){
                    setupTutorialTiming(iStepTo);
                } else if(iCurrentTutorial == TUTORIAL_ATTACK){
                    setupTutorialAttack(iStepTo);
                }

                // Reset so that a jump target applies to one press only.
                buttonNextStep = -1;
            }
        }
    }

    /// <summary>
    /// Restores the tutorial camera and lets the player move. Step 1 of each tutorial calls this,
    /// then locks movement again until a later step unlocks it.
    /// </summary>
    private void setupPlayer(){
        Camera.main.transform.position = cameraTutorial;
        PC.SendMessage("setCanMove", true);
    }

    /// <summary>
    /// Returns to the tutorial picker. The player and camera focus go back to startingPosition,
    /// movement is locked, the camera moves to cameraMenu, and the conductor stops spawning and
    /// restarts.
    /// </summary>
    private void setupTutorialMenu(){
        iCurrentTutorial = -1;
        buttonNext = false;
        message = string.Empty;
        PC.transform.position = startingPosition;
        PC.SendMessage("setCanMove", false);
        cameraFocus.transform.position = startingPosition;
        Camera.main.transform.position = cameraMenu;
        conductor.spawnEnemies = false;
        conductor.restartGame();
    }

    // ========================================================================
    // Tutorial : Movement
    // ========================================================================
    private void setupTutorialMovement(int step){
        // Every movement step restarts the typewriter reveal from the first character.
        messageCharacters = 0;

        switch(step){
            case 1:
                // Step 1 is the entry point from the menu, so it also sets which tutorial OnGUI
                // checks.
                iCurrentTutorial = TUTORIAL_MOVEMENT;
                iCurrentStep = 1;
                message = "You have selected the 'basic movement' tutorial. Welcome.";
                setupPlayer();
                buttonNext = true;
                buttonContent = "Next >>";
                PC.SendMessage("setCanMove", false);
            break;
            case 2:
                message = "To move around, hold the right mouse button.";
                buttonNext = false;
                // Reset here because checkTutorialMovement step 2 sums the walking distance from
                // this point.
                fDistance = 0;
                lastPosition = PC.transform.position;
                setupPlayer();
            break;
            case 3:
                message = "Well done. We will now move on to a more interesting part: Attacking.";
                buttonNext = true;
            break;
            
            case 4:
                buttonNext = false;
                message = "Click on the enemy with the left mouse button to initiate an attack.";
                // spawnEnemy can return null; checkTutorialMovement step 4 retries for as long as
                // enemycontrol is missing.
                enemy = spawnEnemy();
                
                enemycontrol = enemy ? enemy.GetComponent(typeof(EnemyControl)) as EnemyControl : null;
            break;
            
            case 5:
                message = "Well done. Continue attacking him until he is dead.";
            break;
            
            case 6:
                message = "Excellent. The enemy lies dead at your feet.";
            break;
            
            case 7:
                message = "We'll continue to spawn enemies for you to practice on. Click on 'exit' to end the tutorial.";
                // Hands enemy spawning over to the conductor with minEnemies 4 for free practice.
                conductor.minEnemies = 4;
                conductor.spawnEnemies = true;
                
                buttonNext = true;
                buttonContent = "Done";
            break;
            
            case 8:
                // Reached by pressing Done; it returns to the menu. iCurrentStep is still set to 8
                // below, but the menu case never reads it.
                setupTutorialMenu();
            break;
        }

        // Set after the switch, so the check for this step starts on the next GUI call.
        iCurrentStep = step;
    }

    private void checkTutorialMovement(){
        switch(iCurrentStep){
            case 2:
                // The threshold is tested before the latest movement is added, so the step
                // advances on the call after the total reaches 20 units.
                if(fDistance >= 20){
                    setupTutorialMovement(3);
                }

                // Summing the distance of each call measures path length, so walking back and
                // forth counts, not only net displacement.
                fDistance += Vector3.Distance(PC.transform.position, lastPosition);
                lastPosition = PC.transform.position;

            break;
            
            case 4:
                // A failed spawn leaves enemycontrol null and a destroyed enemy makes it test
                // false; either case triggers another spawn.
                if(!enemycontrol){
                    enemy = spawnEnemy();
                    enemycontrol = enemy ? enemy.GetComponent(typeof(EnemyControl)) as EnemyControl : null;
                } else if(enemycontrol.getHP() < 3){
                    setupTutorialMovement(5);
                }
            break;
            
            case 5:
                if(enemycontrol.getHP() <= 0){
                    setupTutorialMovement(6);
                }
            break;
                        
            case 6:
                // Unity reports a destroyed object as equal to null, so this waits until the dead
                // enemy's object is removed.
                if(enemycontrol == null){
                    setupTutorialMovement(7);
                }
            break;
        }
    }

    // ========================================================================
    // Tutorial : Timing
    // ========================================================================
    private void setupTutorialTiming(int step){
        // Every timing step restarts the reveal; steps 4 and 8 then set it to full length.
        messageCharacters = 0;

        switch(step){
            case 1:
                iCurrentTutorial = TUTORIAL_TIMING;
                iCurrentStep = 1;
                message = "You have selected the 'timing' tutorial. Welcome.";
                setupPlayer();
                buttonNext = true;
                buttonContent = "Next >>";
                PC.SendMessage("setCanMove", false);
            break;
            
            case 2:
                message = "The most important mechanic in the game is to time your attacks to the beat. This tutorial will explaint this in more detail.";
                conductor.spawnEnemies = true;
                conductor.minEnemies = 4;
            break;
            
            case 3:
                message = "Starting the music now...";
                conductor.fStartTimeline = 1;
                conductor.StartCoroutine("startGame");
                
                conductor.playSoundOnBeat = false;
                buttonNext = false;
                PC.SendMessage("setCanMove", false);
            break;
            
            case 4:
                message = "When the circle reaches the left point of the timeline, hitting the attack button leads to the player performing a special attack.";
                buttonNext = true;
                conductor.pauseGame();
                // Reveals the whole message at once instead of typing it out.
                messageCharacters = message.Length;
            break;
            
            case 5:
                message = "To demonstrate...";
                // Reset for the ten-window count kept by checkTutorialTiming step 5.
                noAttacked = 0;
                conductor.resumeGame();
                buttonNext = false;
            break;
            
            case 6:
                message = "Press the Next button to try this out yourself.";
                buttonNext = true;
            break;
            
            case 7:
                conductor.playSoundOnBeat = false;
                conductor.resumeGame();
                conductor.spawnEnemies = false;
                buttonNext = false;
                message = "Time your attack on the beat and instantly kill this enemy.";
                PC.SendMessage("setCanMove", true);
                // Clears the conductor's enemies before taking a single target enemy from the
                // pool.
                conductor.destroyAllEnemies();
                enemy = spawnEnemy();
                enemycontrol = enemy ? enemy.GetComponent(typeof(EnemyControl)) as EnemyControl : null;
            break;
            
            case 8:
                message = "You mistimed your attack. Wait until your cursor lights up. Try again.";
                buttonNext = true;
                buttonNextStep = 7;
                conductor.pauseGame();
                messageCharacters = message.Length;
            break;
            
            case 9:
                message = "That's it. Well done!";
                buttonNext = true;
            break;
            
            case 10:
                message = "We'll continue to spawn enemies for you to practice on. Click on 'exit' to end the tutorial.";
                conductor.minEnemies = 4;
                conductor.spawnEnemies = true;
                
                buttonNext = true;
                buttonContent = "Done";
            break;
            
            case 11:
                setupTutorialMenu();
            break;
        }

        iCurrentStep = step;
    }

    private void checkTutorialTiming(){
        switch(iCurrentStep){
            case 3:
                // Advances once the conductor reports a combo special attack; step 4 then pauses
                // the game to explain it.
                if(conductor.isComboSpecialAttack()){
                    setupTutorialTiming(4);
                }
            break;
            
            case 5:
                // bAttacked latches during an attack window so that each window counts once. It is
                // set on the first call that reports the combo and cleared once the combo ends.
                // After ten windows, step 6 follows.
                if(bAttacked){
                    if(!conductor.isComboSpecialAttack()){
                        // The beat sound is switched on after each counted window ends.
                        conductor.playSoundOnBeat = true;
                        bAttacked = false;
                    }
                } else if(conductor.isComboSpecialAttack()){ 
                    bAttacked = true;
                    noAttacked++;

                    if(noAttacked >= 10){
                        setupTutorialTiming(6);
                    }
                } 
            break;
            
            case 7:
                // Retries the spawn while no enemy is present, and skips the HP check for this
                // call.
                if(!enemycontrol){
                    enemy = spawnEnemy();
                    enemycontrol = enemy ? enemy.GetComponent(typeof(EnemyControl)) as EnemyControl : null;
                    break;
                }
                int iHP = enemycontrol.getHP();

                // An enemy that is hurt but alive, with HP 1 or 2, leads to step 8, the miss
                // message. HP 0 or less means it died, and step 9 follows.
                if(iHP < 3 && iHP > 0){
                    setupTutorialTiming(8);
                } else if(iHP <= 0){
                    setupTutorialTiming(9);
                }
            break;
            
            case 9:
                // Waits for the killed enemy's object to be destroyed before offering free
                // practice.
                if(enemy == null){
                    setupTutorialTiming(10);
                }

            break;
        }
    }

    // ========================================================================
    // Tutorial : Attack
    // ========================================================================
    private void setupTutorialAttack(int step){
        // Every attack step restarts the reveal; steps 4, 8 and 14 then set it to full length.
        messageCharacters = 0;

        switch(step){
            case 1:
                iCurrentTutorial = TUTORIAL_ATTACK;
                iCurrentStep = 1;
                message = "In this tutorial, we'll cover all the different special attacks that are available during a fight.";
                setupPlayer();
                buttonNext = true;
                buttonContent = "Next >>";
                PC.SendMessage("setCanMove", false);
            break;
            
            case 2:
                message = "Note the color of the note in the timeline. These showcases what you will do if you time your attack to that note.";
                conductor.fStartTimeline = 123;
                conductor.StartCoroutine("startGame");
            break;
            
            case 3:
                message = "First one that we will cover is the Smash attack. Watch it here in action.";
                buttonNext = false;
                bAttacked = false;
                conductor.SendMessage("restartGame");
                conductor.fStartTimeline = 32;
                conductor.StartCoroutine("startGame");
                conductor.playSoundOnBeat = true;
                PC.transform.position = smashWP.transform.position;
                // Turns the player at the smash point toward startingPosition.
                PC.SendMessage("rotateTo", startingPosition);
                this.StartCoroutine("spawnSmashEnemies");
            break;

            case 4:
                message = "You see? This attack kills nearly everything in front of you. Press 'next' to try it yourself.";
                buttonNext = true;
                conductor.pauseGame();
                messageCharacters = message.Length;
            break;
            
            case 5:
                message = "Make sure that you are looking at a group of enemies. Then time your attack to the blue note.";
                buttonNext = false;
                conductor.playSoundOnBeat = false;
                conductor.performEvent(new TimelineEvent(141.1f, Events.EVENT_GOTO_TIME, 1));
                PC.SendMessage("setCanMove", true);
                conductor.destroyAllEnemies();
                this.StartCoroutine("spawnSmashEnemies");
                // After two seconds this moves to step 6. Step 6 has no setup case, so only
                // iCurrentStep changes: the message stays, and checkTutorialAttack step 6 starts
                // judging the attack.
                this.StartCoroutine("setupNextAttackStep");
                conductor.resumeGame();
            break;
            
            case 7:
                message = "Well done! Feel free to practice some more. Press 'next' to move on to the powerful 'tornado' attack.";
                buttonNext = true;
                // Next skips step 8, the miss message, and goes straight to the tornado
                // explanation at step 9.
                buttonNextStep = 9;
            break;
            
            case 8:
                message = "You mistimed your attack. Wait until your cursor lights up. Try again.";
                buttonNext = true;
                buttonNextStep = 5;
                conductor.pauseGame();
                messageCharacters = message.Length;
            break;
            
            case 9:
                message = "The Tornado operates a bit differently than the other two attacks. Once the yellow bar is at the end, hold down the left mouse button all the way to the end of the bar.";
                buttonNext = true;
                bAttacked = false;
                conductor.SendMessage("restartGame");
                conductor.minEnemies = 8;
                conductor.spawnEnemies = true;
                conductor.destroyAllEnemies();
                PC.transform.position = startingPosition;
                // Turns the player toward the second EnemySpawn point found in Start, so at least
                // two tagged points are required.
                PC.SendMessage("rotateTo", spawnPoints[1].transform.position);
                PC.SendMessage("setCanMove", false);
            break;

            case 10:
                message = "See it in action here. By moving towards your enemies while holding down the left mouse button, you will kill everything in range.";
                buttonNext = false;
                conductor.fStartTimeline = 52;
                conductor.StartCoroutine("startGame");
            break;
            
            case 11:
                message = "And now it's your turn. Press next to try it out.";
                buttonNext = true;
                bAttacked = false;
            break;
            
            case 12:
                message = "Go for it. Destroy all enemies in this room, using the tornado attack.";
                conductor.minEnemies = 8;
                conductor.spawnEnemies = true;
                conductor.destroyAllEnemies();
                conductor.resumeGame();
                PC.SendMessage("setCanMove", true);
                bAttacked = false;
                conductor.SendMessage("restartGame");
                // Clears the tornado override that checkTutorialAttack sets during the step 10 and
                // 11 demonstration.
                conductor.cheatTornado = false;
                buttonNext = false;
                conductor.fStartTimeline = 52;
                conductor.StartCoroutine("startGame");
            break;
            
            case 13:
                message = "There you go, your first kill using the tornado attack. Feel free to continue practicing, and press 'next' to end the tutorial.";
                conductor.spawnEnemies = true;
                // Next from here jumps to 15 and returns to the menu, skipping step 14, the miss
                // message.
                buttonNextStep = 15;
                buttonNext = true;
            break;
            
            case 14:
                message = "You mistimed your attack. Wait until your cursor lights up, then hold down the left mouse button. Try again.";
                buttonNext = true;
                buttonNextStep = 12;
                conductor.pauseGame();
                messageCharacters = message.Length;
            break;
            
            case 15:
                setupTutorialMenu();
            break;
        }

        iCurrentStep = step;
    }

    private void checkTutorialAttack(){
        switch(iCurrentStep){
            case 3:
            case 4:
                // Steps 3 and 4 share this branch. The kill is latched once the conductor reports
                // zero enemies, and the game pauses in step 4 as soon as the smash attack is no
                // longer active. While step 4 is shown, this branch re-enters step 4 on each call,
                // which keeps the message fully revealed.
                if(!bAttacked && conductor.getNoEnemies() == 0){
                    bAttacked = true;
                } else if(bAttacked && !conductor.isSmashSpecialAttack()){
                    setupTutorialAttack(4);
                }
            break;

            case 6:
                GameObject[] aliveEnemies = GameObject.FindGameObjectsWithTag("Enemy");

                // spawnSmashEnemies releases up to six enemies, two from each of groups 0, 1 and
                // 2, so a count under six is read as a kill.
                if(aliveEnemies.Length < 6){
                    setupTutorialAttack(7);
                } else {
                    for(int i=0;i<aliveEnemies.Length;i++){
                        EnemyControl enemy = aliveEnemies[i].GetComponent(typeof(EnemyControl)) as EnemyControl;

                        // Any survivor below 3 HP was hit without dying, which is treated as a
                        // mistimed attack.
                        if(enemy.getHP() < 3){
                            setupTutorialAttack(8);
                        }
                    }
                }
            break;

            case 10:
            case 11:
                // Steps 10 and 11 script the tornado demonstration against the music's playback
                // time. Between 56 and 60 seconds, the player starts the attack once, keeps
                // executing it and is steered toward enemy. When enemy is missing, arrived fetches
                // a random attacker from the conductor.
                float currentTime = Camera.main.audio.time;

                if(currentTime > 56 && currentTime < 60){

                    if(!bAttacked){
                        PC.SendMessage("performTornadoAttack");
                        bAttacked = true;
                    }

                    if(enemy == null){
                        arrived();
                    }

                    conductor.cheatTornado = true;
                    PC.SendMessage("executeTornadoAttack");
                    pcCC.setMoveTo(enemy, 8, 8, gameObject);
                } else {
                    conductor.cheatTornado = false;
                    pcCC.setIdle();
                    
                    // Leaving the time window after a demonstration drops back to step 11 once,
                    // because bAttacked is cleared first.
                    if(bAttacked){
                        bAttacked = false;
                        setupTutorialAttack(11);
                    }
                }
            break;

            case 12:
                // Waits until the conductor reports eight enemies, then stops further spawns so
                // the count can only fall. After that, fewer than eight Enemy-tagged objects means
                // a kill (step 13), and a survivor under 3 HP means a miss (step 14).
                if(!bAttacked && conductor.getNoEnemies() == 8){
                    bAttacked = true;
                    conductor.spawnEnemies = false;
                } else if(bAttacked){
                    GameObject[] remainingEnemies = GameObject.FindGameObjectsWithTag("Enemy");

                    if(remainingEnemies.Length < 8){
                        setupTutorialAttack(13);
                    } else {
                        for(int i=0;i<remainingEnemies.Length;i++){
                            EnemyControl enemy = remainingEnemies[i].GetComponent(typeof(EnemyControl)) as EnemyControl;

                            if(enemy.getHP() < 3){
                                setupTutorialAttack(14);
                            }
                        }
                    }
                }

            break;
        }
        
    }

    /// <summary>
    /// iCurrentStep is read after the two-second wait, by which time setupTutorialAttack has
    /// already stored the current step, so step 5 leads to step 6.
    /// </summary>
    public IEnumerator setupNextAttackStep() {
        yield return new WaitForSeconds(2);
        setupTutorialAttack(iCurrentStep+1);
    }

    /// <summary>
    /// Releases two enemies from each of wall groups 0, 1 and 2, a quarter second apart; any single
    /// call can return null if no point in the group is ready.
    /// </summary>
    public IEnumerator spawnSmashEnemies() {
        for(int i=0;i < 3;i++){
            spawnEnemy(i);
            yield return new WaitForSeconds(0.25f);
            spawnEnemy(i);
        }

    }

    // ========================================================================

    void beat () {
        // For each arrival point (an index that is not a multiple of 6) whose parked enemy has
        // arrived while the player is over 15 units away, plays that enemy's attack animation.
        for(int i=0;i <= 23;i++){
            if(i % 6 != 0){
                GameObject gWP = spawnWP[i];

                if(canSpawn(gWP)){
                    EnemyArrival enemyArrival = gWP.GetComponent(typeof(EnemyArrival)) as EnemyArrival;
                    GameObject gEnemy = enemyArrival.getEnemy();
                    
                    gEnemy.animation.Play("attack");
                }
            }
        }
	}
	
	private GameObject spawnEnemy(){
	    int iWP = -1;
	    int i=0;
	    for(;iWP < 0 && i < 30;i++){
	        // Picks wall group 0 to 3, since int Random.Range excludes 4, and passes it on to
	        // spawnEnemy(int).
	        iWP = Random.Range(0, 4);
	    }
	    
	    if(i==0){
	        return null;
	    }
	    
	    return spawnEnemy(iWP);
	}
	
	private GameObject spawnEnemy(int iWP){
	    GameObject gEnemy = null;
	    int i=0;
	    
		// Up to 30 random tries. The enemy at a ready point is taken and its slot cleared, so the
		// same enemy is not handed out twice.
		while(gEnemy == null && i < 30){
			// Picks an index among the group's six; for group 2 that is 12 to 17, so the group's
			// spawner index can also be drawn.
			int iRandomWP = Random.Range(iWP*6, (iWP*6)+6);
			GameObject gWP = spawnWP[iRandomWP];
			i++;
			
			if(canSpawn(gWP)){
				EnemyArrival enemyArrival = gWP.GetComponent(typeof(EnemyArrival)) as EnemyArrival;
				gEnemy = enemyArrival.getEnemy();
				enemyArrival.setEnemy(null);
			}
		}

        if(!gEnemy){
            return null;
        }
		
		CreatureControl ccEnemy = (CreatureControl)gEnemy.GetComponent(typeof(CreatureControl));
		gEnemy.animation.Play("beat2");
		ccEnemy.setCurrentSpeed(8);
		// The released enemy is sent toward this director's object at speed 8.
		ccEnemy.setMoveTo(this.gameObject, 8, 8, null);
		gEnemy.tag = "Enemy";
        
        // Lets the enemy pass through its group's wall; handleCollider restores collisions one
        // second later.
        Physics.IgnoreCollision(gEnemy.collider, wall[iWP].collider);
        this.StartCoroutine("handleCollider", gEnemy);
        // Refills the slot just emptied with a new parked enemy from the group's spawner.
        setupEnemies();
		return gEnemy;
	}

	private bool canSpawn(GameObject wp){ 
		EnemyArrival enemyArrival = wp.GetComponent(typeof(EnemyArrival)) as EnemyArrival;
		GameObject enemy = enemyArrival.getEnemy();
		
		if(enemy == null){
			return false;
		}
		
		
		float enemyDistance = Vector3.Distance(wp.transform.position, enemy.transform.position);
		float playerDistance = Vector3.Distance(wp.transform.position, PC.transform.position);
		
		// Ready means the parked enemy is within 1 unit of its point, so it has finished walking
		// there, and the player is more than 15 units away.
		return enemyDistance < 1 && playerDistance > 15;
	}

    private IEnumerator handleCollider(GameObject enemy){
        yield return new WaitForSeconds(1);
        // The enemy may have been destroyed during the wait; Unity reports a destroyed object as
        // null.
        if(enemy != null){
	        // Deactivating and reactivating the collider clears the IgnoreCollision set in
	        // spawnEnemy(int), so the enemy collides with the wall again before it is told to
	        // surround the player.
	        enemy.collider.active = false;
	        enemy.collider.active = true;
	        CreatureControl cc = (CreatureControl)enemy.GetComponent(typeof(CreatureControl));
	        cc.setSurround(PC, 8, 8);
        }
    }
	
	private void setupEnemies(){
	    GameObject gSpawner = null;
	    
		for(int i=0;i <= 23;i++){
			// Each group's first index is its spawner and is remembered for the five arrival
			// points that follow; for example, indices 7 to 11 get enemies created at spawnWP[6].
			if(i % 6 == 0){
				gSpawner = spawnWP[i];
			} else {
				GameObject gWP = spawnWP[i];
				EnemyArrival enemyArrival = gWP.GetComponent(typeof(EnemyArrival)) as EnemyArrival;
				
				if(enemyArrival.getEnemy() == null){
					GameObject newEnemy = (GameObject)Instantiate(spawnObject, gSpawner.transform.position, Quaternion.identity);
					CreatureControl ccEnemy = (CreatureControl)newEnemy.GetComponent(typeof(CreatureControl));
					
					// Untagged, so the searches for Enemy-tagged objects ignore parked enemies
					// until spawnEnemy(int) retags them.
					newEnemy.tag = "Untagged";
					ccEnemy.setMoveTo(gWP, 6, 6);
			    	enemyArrival.setEnemy(newEnemy);
			    }
			}
		}
	}
	
	private IEnumerator clearSpawnPoint(int iWP){
		yield return new WaitForSeconds(3);
		// Clears the bSpawnPoints flag for iWP three seconds after the coroutine starts.
		bSpawnPoints[iWP] = false;
	}

	private void arrived(){
        // Sets the target for the tornado demonstration when it has no enemy to move toward.
        enemy = conductor.getRandomAttacker();
	}
}
