/*
 * Runs one archery session: a countdown, then drag-to-aim input that spawns, draws back and
 * launches arrows, a camera that follows the current arrow, and an immediate-mode HUD. Start sets
 * up styles, wind and state and launches the countdown coroutine. That coroutine sets inPlay and
 * starts the chosen mode's timer or setup. Update reads input only while inPlay, and in Contest
 * mode it starts a single out-of-arrows check that either ends the game or advances the round. The
 * flags inPlay, isPaused and notched, together with currentArrow, tie input, camera, coroutines
 * and OnGUI together. EndGame saves a higher score to PlayerPrefs and spawns the end window, which
 * FixedUpdate keeps centred.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class PlayerController: MonoBehaviour{

    /// <summary>
    /// Chooses which mode coroutine or setup runs after the countdown and which HUD lines OnGUI
    /// draws.
    /// </summary>
    public GameMode gameMode;

    /// <summary>
    /// Screen-pixel position where the press began; OnGUI draws the guide line from here after
    /// flipping y.
    /// </summary>
    Vector2 startPos;
    /// <summary>
    /// Current or release pointer position in screen pixels.
    /// </summary>
    Vector2 endPos;
    /// <summary>
    /// Pointer offset from startPos, clamped to clamp (times pxMultiplier on touch); its length
    /// sets both the launch speed and the draw stage.
    /// </summary>
    Vector2 direction;
    bool directionChosen;
    /// <summary>
    /// Aim in degrees, rounded to one decimal, applied as the player's z rotation and shown beside
    /// the guide line.
    /// </summary>
    float angle;
    /// <summary>
    /// Longest drag in logical pixels; the touch path scales it by pxMultiplier, the mouse path
    /// uses it as is.
    /// </summary>
    public float clamp;

    public AudioClip firingSound;

/**
 * VARIABLES FOR THE GUI
 */
    public Font angleLableFont;

    /// <summary>
    /// Built in Start with sizes scaled by pxMultiplier; OnGUI briefly switches HUDStyle's
    /// alignment and then restores it.
    /// </summary>
    GUIStyle arrowGuideStyle;
    GUIStyle HUDStyle;
    GUIStyle otherGUIStyle;

    public GameObject pauseButtonObject;
    public GameObject pauseWindowObject;
    /// <summary>
    /// Instance created by pauseGame and destroyed by resumeGame.
    /// </summary>
    GameObject pauseWindow;

/**
 * VARIABLES FOR CAMERA SNAPPING
 */
    float pxMultiplier;
    /// <summary>
    /// Cached in Start; FixedUpdate moves it.
    /// </summary>
    Camera mainCamera;

    /// <summary>
    /// Only x and y are used, as the point the camera eases back to when there is no currentArrow.
    /// </summary>
    public Vector3 cameraBasePosition;
    /// <summary>
    /// SmoothDamp smooth time while following an arrow; timeToHome is used instead when returning.
    /// </summary>
    public float smoothTime = 0.3f;
    public float timeToHome = 0.6f;
    /// <summary>
    /// Per-axis SmoothDamp velocity kept between FixedUpdate calls, shared by the follow and return
    /// paths so that switching target does not jump.
    /// </summary>
    Vector2 velocity;
    /// <summary>
    /// Set once the countdown ends (except in Fruit mode), cleared by pauseGame and set again by
    /// resumeGame.
    /// </summary>
    bool cameraActive;


	/**
	 *VARIABLES FOR GUIDE ARM AND BOW ANIMATION
	 */
	 Vector2 guideVelocity;
	 /// <summary>
	 /// Indices 0-5 are draw stages from slack to full. bowSprites also needs index 6, the release
	 /// frame, so Start expects 6 and 7 entries.
	 /// </summary>
	 public Sprite[] armSprites;
     public Sprite[] bowSprites;

     /// <summary>
     /// Found in Start by the child object names, not assigned in the inspector.
     /// </summary>
     SpriteRenderer armSpriteRenderer;
     SpriteRenderer bowSpriteRenderer;
	 

/**
 * VARIABLES FOR ARROW USAGE AND CONSTRAINTS
 */
    public GameObject arrow;
    [HideInInspector]
    public GameObject currentArrow;
    /// <summary>
    /// Latest spawned arrow, kept after currentArrow is cleared so OnGUI can still measure its
    /// distance to the target.
    /// </summary>
    GameObject lastArrow;
    GameObject firedArrow;

    /// <summary>
    /// Inspector allowance; numberOfArrows starts at this value, drops by one per release and is
    /// floored at 0. Contest rounds reset it from getMaxArrows.
    /// </summary>
    public int maxNumberOfArrows;
    int numberOfArrows;
    /// <summary>
    /// When set, a press spawns an arrow even at zero count.
    /// </summary>
    public bool infiniteArrows;
    /// <summary>
    /// True from a press that spawned an arrow until its release; it gates aiming, release and the
    /// guide line.
    /// </summary>
    bool notched;
    bool inFlight;
    /// <summary>
    /// Launch speed at full draw; a partial draw gets the same fraction of it.
    /// </summary>
    public float maxBowSpeed;

/**
 * VARIABLES FOR WIND CONSTRAINTS
 */
    public GameObject cloudField;
    public float maxWindSpeed;
    /// <summary>
    /// Rolled once per session in [-maxWindSpeed, maxWindSpeed]; a third of it is added to each
    /// arrow's x velocity, so a roll of 4.5 adds 1.5.
    /// </summary>
    float newWindSpeed;

/**
 * GENERAL VARIABLES TO TRACK POINTS/GAME STATE
 */
    public bool inPlay;
    [HideInInspector]
    public int points;

    [HideInInspector]
    public bool newHighscore;
    /// <summary>
    /// PlayerPrefs integer key for the best score; Awake creates it with 0 if it is missing.
    /// </summary>
    public string highscoreKey;

/**
 * VARIABLES REGARDING INITIAL COUNTDOWN
 */
    public int countdown;
    bool displayCountdown;
    /// <summary>
    /// Seconds to wait before the countdown first appears.
    /// </summary>
    public float countdownDelay;

/**
 * VARIABLES FOR TIME ATTACK
 */
    public float sessionTime;
    float timeRemaining;

/**
 * VARIABLES FOR CONTEST MODE
 */
    bool checkingArrowCount;
    public int hitCount; //Incrememnted when the player hits the target, reset when the round will progress
    /// <summary>
    /// One-based contest round that feeds getTargetHitCount and getMaxArrows.
    /// </summary>
    int roundNumber;
    public int targetHitCount; //The amount of times the player must hit the target, set in the editor.

    bool nextRoundDisplay; //Used to display the round information in the GUI
    /// <summary>
    /// Shows "Success!" during the first banner of a round change.
    /// </summary>
    bool congratsDisplay;

    bool distanceDisplay;
    /// <summary>
    /// World x of the target: base plus a random offset. The distance label measures from it.
    /// </summary>
    float targetDistance;
    /// <summary>
    /// Grows by 5 each contest round, capped at 100.
    /// </summary>
    public int targetBaseDistance;
    GameObject targetObject;
    /// <summary>
    /// The int Range overload excludes its max, so a value of 5 places the target 5 below to 4
    /// above the base.
    /// </summary>
    public int targetMaxVariability;


/**
 * VARIABLES REGARDING THE TUTORIAL
 */
    bool needsTutorial;
    GameObject tutorialDisplay;

    public GameObject tutorialDisplayObject;

/**
 * VARIABLES REGARDING END RESULTS
 */
    bool displayEnd;
    public GameObject endWindow;
    /// <summary>
    /// Spawned end window; FixedUpdate recentres it on the moving camera.
    /// </summary>
    GameObject endWindowDisplay;
    public string endMessage;
    public string startMessage;

    [HideInInspector]
    public bool isPaused;

    /// <summary>
    /// Read in Start. Only iPhone and Android (touch) and the Windows editor (mouse) have input
    /// paths; on any other platform Update reads no input.
    /// </summary>
    public RuntimePlatform platform;


    /// <summary>
    /// Does nothing unless inPlay, so a pause during the countdown or a round banner is ignored.
    /// </summary>
    public virtual void pauseGame(){
        if(this.inPlay){
            this.isPaused = true; //Pause any physics or time related processes

            this.inPlay = false;
            this.cameraActive = false;

            // Dropping a notched arrow makes the aim line and release input ignore it while paused;
            // one in flight is kept, so the camera and the round check take it up again on resume.
            if(this.notched)
                this.currentArrow = null;


            // Calls suspendArrow on each Arrow-tagged object whose ArrowController reports
            // inFlight; resumeGame reverses this with resumeArrow.
            foreach (GameObject obj in GameObject.FindGameObjectsWithTag("Arrow"))
                if(((ArrowController)obj.GetComponent(typeof(ArrowController))).inFlight)
                    ((ArrowController)obj.GetComponent(typeof(ArrowController))).suspendArrow();

            // Screen centre at the near clip plane, mapped to world space; the window is then
            // placed at z -10.
            Vector3 point = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height/2, Camera.main.nearClipPlane));

            pauseWindow = (GameObject)Instantiate(pauseWindowObject, new Vector3(point.x, point.y, -10), Quaternion.identity);

            // Pausing also dismisses a tutorial that has not appeared yet.
            needsTutorial = false;
        }
    }

    /// <summary>
    /// Destroys pauseWindow before anything else, so it expects a window spawned by a prior
    /// pauseGame.
    /// </summary>
    public virtual void resumeGame(){
        Destroy(this.pauseWindow.gameObject);

        // The isPaused guard restores state once; a second call does not resume arrows again.
        if(this.isPaused){
            foreach (GameObject obj in GameObject.FindGameObjectsWithTag("Arrow"))
                if(((ArrowController)obj.GetComponent(typeof(ArrowController))).inFlight)
                    ((ArrowController)obj.GetComponent(typeof(ArrowController))).resumeArrow();

            this.inPlay = true;
            this.cameraActive = true;
            this.isPaused = false;
        }

    }

    /// <summary>
    /// Counts from the given value once per second; with count 5, startMessage shows for 2 seconds,
    /// then 3, 2, 1, then "Start!" for 1.5 seconds.
    /// </summary>
    public virtual IEnumerator StartCountdownCoroutine(int count){
        yield return new WaitForSeconds(this.countdownDelay);
        this.displayCountdown = true;
        
        for(int i = count; i > 0; i--){
            this.countdown = i;
            this.mainCamera.Render(); //Forces a redraw of the screen so the changes in countdown actually show
            yield return new WaitForSeconds(1f);
        }

        this.countdown = 0;
        // Fruit mode leaves the camera fixed.
        if(gameMode != GameMode.Fruit)
            cameraActive = true;

        yield return new WaitForSeconds(1.5f);
        // The tutorial timer and inPlay start together, so the 3-second tutorial wait overlaps
        // live play.
        StartCoroutine(StartTutorialTimerCoroutine());
        inPlay = true;
        displayCountdown = false;


        // FreePlay starts nothing more and has no end condition here.
        switch(gameMode){
            case GameMode.FreePlay:
                break;
            case GameMode.TimeAttack:
                StartCoroutine(StartTimeAttackMode(this.sessionTime));
                break;
            case GameMode.Contest:
                StartContestMode();
                break;
            case GameMode.Fruit:
                StartFruitMode();
                break;

        }
    }

    /// <summary>
    /// After 3 seconds, places the tutorial at 60% of the screen width and height, z -9, if no
    /// press has happened.
    /// </summary>
    public virtual IEnumerator StartTutorialTimerCoroutine(){
        yield return new WaitForSeconds(3);
        if(this.needsTutorial){
            Vector3 point = Camera.main.ScreenToWorldPoint(new Vector3(3*Screen.width/5, 3*Screen.height/5, Camera.main.nearClipPlane));

            this.tutorialDisplay = (GameObject)Instantiate(this.tutorialDisplayObject, new Vector3(point.x, point.y, -9), Quaternion.identity);
        }
    }

    /// <summary>
    /// Ticks every 0.1 seconds. While paused it adds 0.1 before each subtraction, so the clock
    /// holds. The loop runs while the time is at least 0, so 60 seconds takes about 601 ticks.
    /// </summary>
    public virtual IEnumerator StartTimeAttackMode(float seconds){
        this.resetTargetPosition();

        float remainingTime = seconds;
        while(remainingTime >= 0){
            if(isPaused)
                remainingTime += 0.1f;

            this.timeRemaining = remainingTime;
            yield return new WaitForSeconds(0.1f);
            remainingTime -= 0.1f;
        }

        this.timeRemaining = 0;
        // Ending clears the arrow and input, shows endMessage for 1.5 seconds, then hands off to
        // EndGame.
        this.currentArrow = null;
        this.inPlay = false;
        this.displayEnd = true;

        yield return new WaitForSeconds(1.5f);
        StartCoroutine(EndGame());

    }

    /// <summary>
    /// Base 30 with variability 5 gives an integer offset from -5 to 4, so 25 to 34. The target is
    /// placed at y 0 and z 0, and needs the "target" object found in Start.
    /// </summary>
    public virtual void resetTargetPosition(){
        this.targetDistance = targetBaseDistance + UnityEngine.Random.Range(-targetMaxVariability, targetMaxVariability);

        this.targetObject.transform.position = new Vector2(targetDistance, 0);
    }

    /// <summary>
    /// Destroys every Arrow-tagged object, including one still notched.
    /// </summary>
    public virtual void clearArrows(){
        foreach(GameObject arr in GameObject.FindGameObjectsWithTag("Arrow"))
            Destroy(arr.gameObject);
    }

    /// <summary>
    /// Leaves targetHitCount and numberOfArrows alone, so round 1 uses the inspector targetHitCount
    /// and the arrow count set in Start.
    /// </summary>
    public virtual void StartContestMode(){
        this.resetTargetPosition();

        this.checkingArrowCount = false;
        this.hitCount = 0;
        this.roundNumber = 1;

    }

    public virtual void StartFruitMode(){//Do not use, this is just a placeholder
        this.checkingArrowCount = false;
        this.hitCount = 0;
        this.roundNumber = 1;
    }

    /// <summary>
    /// Waits 3.5 seconds so the last arrow can land, then waits while paused or while currentArrow
    /// still exists before judging the round.
    /// </summary>
    public virtual IEnumerator CheckOutOfArrowsCoroutine(){
        yield return new WaitForSeconds(3.5f);
        while(isPaused || currentArrow)
            yield return new WaitForSeconds(0.1f);

        // Having no arrows with too few hits ends the game; reaching targetHitCount advances the
        // round even with zero arrows left.
        if(this.numberOfArrows < 1 && this.hitCount < this.targetHitCount){
            this.inPlay = false;
            this.currentArrow = null;
            this.displayEnd = true;

            yield return new WaitForSeconds(2);
            StartCoroutine(EndGame());

        }else{ //Progress the level
            // Round 3 to 4, for example, needs 2 hits with 5 arrows, and the base distance grows
            // by 5 (95 becomes 100, then it stays at 100).
            this.hitCount = 0;
            this.roundNumber++;
            this.targetBaseDistance = Mathf.Min(targetBaseDistance+5, 100);
            // inPlay stays false through both banners, blocking input and the contest check until
            // the new round starts.
            this.inPlay = false;
            this.targetHitCount = getTargetHitCount(roundNumber);
            this.numberOfArrows = getMaxArrows(roundNumber);

            this.congratsDisplay = true;
            yield return new WaitForSeconds(2.5f);
            this.congratsDisplay = false;

            this.clearArrows();
            this.resetTargetPosition();

            this.nextRoundDisplay = true;
            yield return new WaitForSeconds(3.5f);
            this.nextRoundDisplay = false;

            this.inPlay = true;

            // Cleared last, so Update can start a new check once this round's arrows run out.
            this.checkingArrowCount = false;
        }
    }

    /// <summary>
    /// Hits needed per round: 1 for rounds 1-3, 2 for rounds 4-6, 3 from round 7 on, and 0 for a
    /// round below 1.
    /// </summary>
    public virtual int getTargetHitCount(int level){
        if(level < 1)
            return 0;
        else if(level < 4)
            return 1;
        else if(level < 7)
            return 2;

        return 3;
    }

    /// <summary>
    /// Arrows per round cycle through 5, 4, 3 by level mod 3 (round 1 gets 5, round 3 gets 3, round
    /// 4 gets 5 again) and settle at 3 after round 9.
    /// </summary>
    public virtual int getMaxArrows(int level){
        if(level < 1)
            return 0;
        else if(level > 9)
            return 3;
        else
            switch(level%3){
                case 0:
                    return 3;
                case 1:
                    return 5;
                case 2:
                    return 4;
            }

        return 3;
    }

    /// <summary>
    /// Clears the banner, waits 1.5 seconds, then saves the score only if it is strictly greater
    /// than the stored one, so a tie is not a new highscore.
    /// </summary>
    public virtual IEnumerator EndGame(){
        this.displayEnd = false;
        Debug.Log("Game has finished.");

        yield return new WaitForSeconds(1.5f);

        if(points > PlayerPrefs.GetInt(highscoreKey)){
            newHighscore = true;
            PlayerPrefs.SetInt(highscoreKey, points);
        }


        // The end window is placed at the screen centre like the pause window; FixedUpdate keeps
        // it there afterwards.
        Vector3 point = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height/2, Camera.main.nearClipPlane));
        endWindowDisplay = (GameObject)Instantiate(endWindow, new Vector3(point.x, point.y, -10), Quaternion.identity);

    }


    /// <summary>
    /// Creating the key here means later GetInt calls read a stored value.
    /// </summary>
    public virtual void Awake(){
        if(!(PlayerPrefs.HasKey(highscoreKey)))
            PlayerPrefs.SetInt(highscoreKey, 0);

        //pxMultiplier affects the logical pixels used in the on screen GUI, by multiplying them by it
        //The math used is the logical height of the screen (590) divided by the
        //actual height of the device.
        pxMultiplier = Screen.height/590f;
    }


    /// <summary>
    /// Unity calls this after Awake, so pxMultiplier is already set for the style sizes below.
    /// </summary>
    public virtual void Start(){
        this.platform = Application.platform;

    /*
     * Component Initialization
     */
        foreach(Component comp in this.GetComponentsInChildren(typeof(SpriteRenderer), false)){
            // Unity's ToString gives "name (type)", so these checks match the child object names;
            // renaming those objects leaves the renderers unset.
            if(comp.ToString() == "character_arm_left (UnityEngine.SpriteRenderer)")
                armSpriteRenderer = (SpriteRenderer)comp.GetComponent(typeof(SpriteRenderer));
            else if(comp.ToString() == "character_bow (UnityEngine.SpriteRenderer)")
                bowSpriteRenderer = (SpriteRenderer)comp.GetComponent(typeof(SpriteRenderer));
        }
        // This only logs; Start goes on either way.
        if(armSpriteRenderer == null || bowSpriteRenderer == null)
            Debug.Log("ERROR: Sprite renderers not found in PlayerController script.");

    /*
     * Input Sanitization
     */
     if(armSprites.Length != 6)
        Debug.Log("ERROR: armSprites does not have the correct number of entires.");
     if(bowSprites.Length != 7)
        Debug.Log("ERROR: bowSprites does not have the correct number of entries.");


    /*
     * Initialize all variables and configure
     */
    newWindSpeed = UnityEngine.Random.Range(-maxWindSpeed, maxWindSpeed); //Wind is randomly chosen at beginning of session

    // Every cloud gets the same wind value as the arrows.
    foreach(CloudController cc in cloudField.GetComponentsInChildren(typeof(CloudController)))
        cc.windSpeed = newWindSpeed;

        mainCamera = Camera.main;
        targetObject = GameObject.Find("target");

        arrowGuideStyle = new GUIStyle();
        HUDStyle = new GUIStyle();
        otherGUIStyle = new GUIStyle();

        arrowGuideStyle.font = angleLableFont;
        // On a screen 1180 pixels tall, pxMultiplier is 2, so this font is 40 and the HUD fonts
        // are 64.
        arrowGuideStyle.fontSize = (int)(20*pxMultiplier);
        arrowGuideStyle.normal.textColor = new Color(0.9f, 0.9f, 0.9f, 1);

        HUDStyle.font = angleLableFont;
        HUDStyle.fontSize = (int)(32*pxMultiplier);
        HUDStyle.normal.textColor = new Color(0.9f, 0.9f, 0.9f, 1);

        otherGUIStyle.font = angleLableFont;
        otherGUIStyle.fontSize = (int)(32*pxMultiplier);
        otherGUIStyle.normal.textColor = new Color(0.9f, 0.9f, 0.9f, 1);
        otherGUIStyle.alignment = TextAnchor.MiddleCenter;

        // The pause button is spawned at the world origin.
        Instantiate(pauseButtonObject, Vector3.zero, Quaternion.identity); //Institates the pause button

        // Starts with no arrow notched and nothing in play, so the guide line and input stay off
        // until the countdown ends.
        directionChosen = true;
        notched = false;
        inFlight = false;
        points = 0;
    	timeRemaining = this.sessionTime;
        displayEnd = false;

        this.numberOfArrows = this.maxNumberOfArrows;
        this.needsTutorial = true;

        isPaused = false;
        inPlay = false;
        cameraActive = false;
        displayCountdown = false;

        // Started last, after every field it and the mode setups read has been initialised.
        StartCoroutine(StartCountdownCoroutine(this.countdown));
    }

	public virtual void Update(){
      	if(inPlay){
            
            // Reads only the first touch of any multitouch.
            if(platform == RuntimePlatform.IPhonePlayer || platform == RuntimePlatform.Android){
                if(Input.touchCount > 0){
                    Touch touch = Input.GetTouch(0); //We ignore any and all multitouch for now

                    switch(touch.phase){
                        case TouchPhase.Began:
                            // Ignores presses in the bottom-right corner where the pause button
                            // sits. On 1920x1080 (pxMultiplier about 1.83) that means x above
                            // about 1558 and y below 192; the y bound uses the screen width.
                            if(touch.position.x > (Screen.width - Screen.width/15 - 128*pxMultiplier) && touch.position.y < Screen.width/10)
                                break;

                            needsTutorial = false;

                            // At the press the drag has zero length and the angle is 0.
                            startPos = touch.position;
                            endPos = touch.position;
                            direction = Vector2.ClampMagnitude(endPos - startPos, clamp*pxMultiplier);
                            angle = 0;
                            directionChosen = false;

                                // With no arrows left and infiniteArrows off, the press clears
                                // currentArrow, so drag and release do nothing. A new arrow spawns
                                // at a fixed offset from the player and is parented so it turns
                                // with the aim.
                                if(numberOfArrows > 0 || infiniteArrows){
                                currentArrow = (GameObject)Instantiate(arrow, new Vector3(transform.position.x+2.3f, transform.position.y+.39f, transform.position.z-1.5f), transform.rotation);
                                currentArrow.transform.parent = transform;
                                lastArrow = currentArrow;
                                notched = true;
                                }else
                                    currentArrow = null;
                            break;
                        case TouchPhase.Moved:
                        case TouchPhase.Stationary:
                            // The unclamped offset is stored even with nothing notched; it is
                            // recomputed and clamped below when an arrow is held.
                            direction = touch.position - startPos;
                            if(currentArrow && notched){
                                direction = touch.position - startPos;
                                // The angle measures the pull-back vector (start minus pointer)
                                // from +x. Dragging 100 px left and 100 px down gives 45 degrees
                                // upward; dragging up-left flips the sign, aiming down.
                                endPos = touch.position - .01f*Vector2.right;
                                    direction = Vector2.ClampMagnitude(endPos - startPos, clamp*pxMultiplier);
                                    angle = Vector2.Angle(startPos - endPos, Vector2.right);
                                    angle = Mathf.Round(angle*10f)/10f;
                                    if(endPos.y > startPos.y)
                                        angle = -angle;

                                // Rotating the player swings the parented arrow with it.
                                transform.eulerAngles = new Vector3(0, 0, angle);

                                //Sets player arm and bow sprites based on current distance from startPos
                                if(direction.magnitude >= 498*pxMultiplier){ //max bow sprite
                                    armSpriteRenderer.sprite = armSprites[5];
                                    bowSpriteRenderer.sprite = bowSprites[5];
                                    currentArrow.transform.localPosition = new Vector3(.75f, .39f, -1.5f);
                                }else if(direction.magnitude > 400*pxMultiplier){
                                    armSpriteRenderer.sprite = armSprites[4];
                                    bowSpriteRenderer.sprite = bowSprites[4];
                                    currentArrow.transform.localPosition = new Vector3(1.0f, .39f, -1.5f);
                                }else if(direction.magnitude > 300*pxMultiplier){
                                    armSpriteRenderer.sprite = armSprites[3];
                                    bowSpriteRenderer.sprite = bowSprites[3];
                                    currentArrow.transform.localPosition = new Vector3(1.25f, .39f, -1.5f);
                                }else if(direction.magnitude > 200*pxMultiplier){
                                    armSpriteRenderer.sprite = armSprites[2];
                                    bowSpriteRenderer.sprite = bowSprites[2];
                                    currentArrow.transform.localPosition = new Vector3(1.5f, .39f, -1.5f);
                                }else if(direction.magnitude > 100*pxMultiplier){
                                    armSpriteRenderer.sprite = armSprites[1];
                                    bowSpriteRenderer.sprite = bowSprites[1];
                                    currentArrow.transform.localPosition = new Vector3(1.9f, .39f, -1.5f);
                                }else{//min bow sprite
                                    armSpriteRenderer.sprite = armSprites[0];
                                    bowSpriteRenderer.sprite = bowSprites[0];
                                    currentArrow.transform.localPosition = new Vector3(2.3f, .39f, -1.5f);
                                }
                            }
                           

                            break;
                        case TouchPhase.Ended:
                            if(currentArrow && notched){
                                directionChosen = true;
                                endPos = touch.position;
                                direction = Vector2.ClampMagnitude(endPos - startPos, clamp*pxMultiplier);

                                //Animation on fire of player arm and bow
                                bowSpriteRenderer.sprite = bowSprites[6];
                                this.audio.PlayOneShot(firingSound);
                                
                                notched = false;
                                // The floor keeps the count at 0 when firing with infiniteArrows.
                                numberOfArrows = Mathf.Max(numberOfArrows - 1, 0);

                                ((ArrowController)(currentArrow.GetComponent(typeof(ArrowController)))).inFlight = true;
                                // Unparenting stops the player's rotation from moving the arrow
                                // once it flies.
                                currentArrow.transform.parent = null;
                                // Speed is the draw fraction of the clamp times maxBowSpeed along
                                // the arrow's facing, plus a third of the wind on x. With clamp
                                // 500 and pxMultiplier 2, a full 1000-pixel drag at maxBowSpeed 30
                                // gives 30, and a 500-pixel drag gives 15.
                                currentArrow.GetComponent<Rigidbody2D>().velocity = direction.magnitude / (clamp * pxMultiplier) * maxBowSpeed * currentArrow.transform.right + (Vector3)new Vector2(newWindSpeed/3f, 0); 
                            }
                            break;
                        default:
                            break;
                    }
                }

            }else if(platform == RuntimePlatform.WindowsEditor){
                // The same press logic as touch, with the pause-corner test inverted to guard the
                // block.
                if(Input.GetMouseButtonDown(0)){
                    if(!(Input.mousePosition.x > (Screen.width - Screen.width/15 - 128*pxMultiplier) && Input.mousePosition.y < Screen.width/10)){

                    needsTutorial = false;

                    startPos = Input.mousePosition;
                    endPos = Input.mousePosition;
                    // The mouse path clamps to the raw clamp, without pxMultiplier.
                    direction = Vector2.ClampMagnitude(endPos - startPos, clamp);
                    angle = 0;
                    directionChosen = false;

                        if(numberOfArrows > 0 || infiniteArrows){
                        currentArrow = (GameObject)Instantiate(arrow, new Vector3(transform.position.x+2.3f, transform.position.y+.39f, transform.position.z-1.5f), transform.rotation);
                        currentArrow.transform.parent = transform;
                        lastArrow = currentArrow;
                        notched = true;
                        }else
                            currentArrow = null;
                    }
                }else if(Input.GetMouseButtonUp(0)){
                        if(currentArrow && notched){
                            directionChosen = true;
                            endPos = Input.mousePosition;
                            direction = Vector2.ClampMagnitude(endPos - startPos, clamp);

                            //Launch arrow with velocity based on direction of touch

                            bowSpriteRenderer.sprite = bowSprites[6];
                            this.audio.PlayOneShot(firingSound);
                            notched = false;
                            numberOfArrows = Mathf.Max(numberOfArrows - 1, 0);

                            ((ArrowController)(currentArrow.GetComponent(typeof(ArrowController)))).inFlight = true;
                                currentArrow.transform.parent = null;
                            // The speed fraction divides by a fixed 500 instead of clamp, so it
                            // matches the touch path only when clamp is 500 and pxMultiplier is 1.
                            currentArrow.GetComponent<Rigidbody2D>().velocity = direction.magnitude/500f * maxBowSpeed * currentArrow.transform.right + (Vector3)new Vector2(newWindSpeed/3f, 0);
                        }
                }else if(Input.GetMouseButton(0)){
                        if(currentArrow && notched){
                            direction = Input.mousePosition - (Vector3)startPos;
                            endPos = Input.mousePosition - .01f*Vector3.right;
                                direction = Vector2.ClampMagnitude(endPos - startPos, clamp);
                                angle = Vector2.Angle(startPos - endPos, Vector2.right);
                                angle = Mathf.Round(angle*10f)/10f;
                                if(endPos.y > startPos.y)
                                    angle = -angle;

                            transform.eulerAngles = new Vector3(0, 0, angle);

                            //Animation on fire of player arm and bow
                            //Based on distance away from startPos, assignes a different sprite

                            if(direction.magnitude >= 498){ //Max bow sprite
                                armSpriteRenderer.sprite = armSprites[5];
                                bowSpriteRenderer.sprite = bowSprites[5];
                                currentArrow.transform.localPosition = new Vector3(.75f, .39f, -1.5f);
                            }else if(direction.magnitude > 400){
                                armSpriteRenderer.sprite = armSprites[4];
                                bowSpriteRenderer.sprite = bowSprites[4];
                                currentArrow.transform.localPosition = new Vector3(1.0f, .39f, -1.5f);
                            }else if(direction.magnitude > 300){
                                armSpriteRenderer.sprite = armSprites[3];
                                bowSpriteRenderer.sprite = bowSprites[3];
                                currentArrow.transform.localPosition = new Vector3(1.25f, .39f, -1.5f);
                            }else if(direction.magnitude > 200){
                                armSpriteRenderer.sprite = armSprites[2];
                                bowSpriteRenderer.sprite = bowSprites[2];
                                currentArrow.transform.localPosition = new Vector3(1.5f, .39f, -1.5f);
                            }else if(direction.magnitude > 100){
                                armSpriteRenderer.sprite = armSprites[1];
                                bowSpriteRenderer.sprite = bowSprites[1];
                                currentArrow.transform.localPosition = new Vector3(1.9f, .39f, -1.5f);
                            }else{//Min bow sprite
                                armSpriteRenderer.sprite = armSprites[0];
                                bowSpriteRenderer.sprite = bowSprites[0];
                                currentArrow.transform.localPosition = new Vector3(2.3f, .39f, -1.5f);
                            }
                        }

                }
            }



         /*
          * End game conditions check
          */
            if(gameMode == GameMode.Contest && !checkingArrowCount && numberOfArrows <= 0){
                checkingArrowCount = true;
                StartCoroutine(CheckOutOfArrowsCoroutine());
            }

        }

	}

    /// <summary>
    /// Eases x and then y separately toward the current arrow (the notched one too, since it rides
    /// on the player) or else back to cameraBasePosition.
    /// </summary>
    public virtual void FixedUpdate(){
        if(cameraActive){
            if(currentArrow){
                float newX = Mathf.SmoothDamp(mainCamera.transform.position.x, currentArrow.transform.position.x, ref velocity.x, smoothTime);
                mainCamera.transform.position = new Vector3(newX, mainCamera.transform.position.y, mainCamera.transform.position.z);
                float newY = Mathf.SmoothDamp(mainCamera.transform.position.y, currentArrow.transform.position.y, ref velocity.y, smoothTime);
                mainCamera.transform.position = new Vector3(mainCamera.transform.position.x, newY, mainCamera.transform.position.z);
            } else{
                float newX = Mathf.SmoothDamp(mainCamera.transform.position.x, cameraBasePosition.x, ref velocity.x, timeToHome);
                mainCamera.transform.position = new Vector3(newX, mainCamera.transform.position.y, mainCamera.transform.position.z);
                float newY = Mathf.SmoothDamp(mainCamera.transform.position.y, cameraBasePosition.y, ref velocity.y, timeToHome);
                mainCamera.transform.position = new Vector3(mainCamera.transform.position.x, newY, mainCamera.transform.position.z);
            }
        }

        // The window is recentred each step because the camera may still be easing while it is
        // open.
        if(endWindowDisplay){
            Vector3 point = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height/2, Camera.main.nearClipPlane));
            endWindowDisplay.transform.position = new Vector3(point.x, point.y, -10);
        }
    }

	public virtual void OnGUI(){
        // GUI y runs downward, so screen y values are flipped with Screen.height minus y.
        if(notched && currentArrow){
            DrawLine.Draw(new Vector2(startPos.x, Screen.height - startPos.y),
                new Vector2(startPos.x + direction.x, 
                    Screen.height - startPos.y - direction.y),
                new Color(0.9f,0.9f,0.9f,1),2f*pxMultiplier);
            GUI.Label(new Rect(startPos.x + 10*pxMultiplier, Screen.height - startPos.y - 15*pxMultiplier, 100*pxMultiplier, 20*pxMultiplier), angle.ToString("F1"), arrowGuideStyle);
            // The power label is the drag length over 5 logical pixels, so a 500-pixel draw reads
            // 100.0.
            GUI.Label(new Rect(startPos.x + direction.x - 50*pxMultiplier, Screen.height - startPos.y - direction.y - 100*pxMultiplier, 100*pxMultiplier, 20*pxMultiplier), (direction.magnitude/(5f*pxMultiplier)).ToString("F1"), arrowGuideStyle);
        }

        GUI.Label(new Rect(10*pxMultiplier, 10*pxMultiplier, 200*pxMultiplier, 50*pxMultiplier), "Score: " + (points).ToString(), HUDStyle);


        // Puts the distance label 100 pixels from the right edge, but no further right than 7
        // units short of the target.
        float distanceLabelX = Mathf.Min(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width - 100*pxMultiplier, 0, 0)).x, targetDistance - 7);

        // Measures from the last arrow, or from the player if there is none. While notched it
        // measures from 0, so it shows the target distance itself; a target at 32 with an arrow at
        // 27.5 shows "4.5ft >".
        float distanceCheck = !lastArrow ? transform.position.x : lastArrow.transform.position.x;
        distanceCheck = !notched ? distanceCheck : 0;



        
        switch(this.gameMode){
            case GameMode.TimeAttack:

            GUI.Label(new Rect(10*pxMultiplier, 50*pxMultiplier, 200*pxMultiplier, 50*pxMultiplier), "Time: " + (this.timeRemaining).ToString("F1"), HUDStyle);



            // HUDStyle also draws the score, so its alignment is set back to UpperLeft after this
            // label.
            HUDStyle.alignment = TextAnchor.UpperRight;


            // The label's y sits at the screen height of world y 1.5, kept at least 50 scaled
            // pixels above the bottom.
            GUI.Label(new Rect(Camera.main.WorldToScreenPoint(new Vector3(distanceLabelX, 0, 0)).x, Mathf.Min(Screen.height - Camera.main.WorldToScreenPoint(new Vector3(0, 1.5f, 0)).y, Screen.height - 50*pxMultiplier), 100*pxMultiplier, 50*pxMultiplier), "" + (Mathf.Abs(targetDistance - distanceCheck)).ToString("F1") + "ft >", HUDStyle);
            HUDStyle.alignment = TextAnchor.UpperLeft;
                break;
            case GameMode.Contest:
                // D1 prints the integer with at least one digit.
                GUI.Label(new Rect(10*pxMultiplier, 50*pxMultiplier, 200*pxMultiplier, 50*pxMultiplier), "Arrows: " + (this.numberOfArrows).ToString("D1"), HUDStyle);

                HUDStyle.alignment = TextAnchor.UpperRight;


                GUI.Label(new Rect(Camera.main.WorldToScreenPoint(new Vector3(distanceLabelX, 0, 0)).x, Mathf.Min(Screen.height - Camera.main.WorldToScreenPoint(new Vector3(0, 1.5f, 0)).y, Screen.height - 50*pxMultiplier), 100*pxMultiplier, 50*pxMultiplier), "" + (Mathf.Abs(targetDistance - distanceCheck)).ToString("F1") + "ft >", HUDStyle);
                HUDStyle.alignment = TextAnchor.UpperLeft;

                break;

            case GameMode.Fruit:
                break;
        }

        if(displayCountdown){
            if(this.countdown > 3){
                GUI.Label(new Rect(Screen.width/2 - 100*pxMultiplier, Screen.height/2 - 50*pxMultiplier, 200*pxMultiplier, 100*pxMultiplier), this.startMessage, otherGUIStyle);

            }else if(this.countdown > 0){
                GUI.Label(new Rect(Screen.width/2 - 100*pxMultiplier, Screen.height/2 - 50*pxMultiplier, 200*pxMultiplier, 100*pxMultiplier), this.countdown.ToString(), otherGUIStyle);
            }else
                GUI.Label(new Rect(Screen.width/2 - 100*pxMultiplier, Screen.height/2 - 50*pxMultiplier, 200*pxMultiplier, 100*pxMultiplier), "Start!", otherGUIStyle);
        }

        if(congratsDisplay)
            GUI.Label(new Rect(Screen.width/2 - 100*pxMultiplier, Screen.height/2 - 50*pxMultiplier, 200*pxMultiplier, 100*pxMultiplier), "Success!", otherGUIStyle);
        // The hit count is spelled out only when a round needs more than one hit.
        if(nextRoundDisplay)
            if(targetHitCount > 1)
                GUI.Label(new Rect(Screen.width/2 - 100*pxMultiplier, Screen.height/2 - 50*pxMultiplier, 200*pxMultiplier, 100*pxMultiplier), "Hit the Target\n" + targetHitCount + " Times", otherGUIStyle);
            else
                GUI.Label(new Rect(Screen.width/2 - 100*pxMultiplier, Screen.height/2 - 50*pxMultiplier, 200*pxMultiplier, 100*pxMultiplier), "Hit the Target!", otherGUIStyle);


        if(displayEnd)
            GUI.Label(new Rect(Screen.width/2 - 100*pxMultiplier, Screen.height/2 - 50*pxMultiplier, 200*pxMultiplier, 100*pxMultiplier), endMessage, otherGUIStyle);
	}


    /// <summary>
    /// Routes Unity's application-pause message to pauseGame, which does nothing unless play is
    /// live.
    /// </summary>
    public virtual void OnApplicationPause(){
        this.pauseGame();
    }
}
