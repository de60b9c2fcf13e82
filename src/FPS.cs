/*
 * Runs a first-person shooting level in Unity. Start reads the level's objective counters, time
 * limit and enemy count from LevelSelection arrays indexed by GameConstants.levelNo - 1. It also
 * wires the pause and game-over dialog buttons, loads sounds and textures, and starts a Timer.
 * While the shared GameConstants flags say the game is started, not over and not paused, Update
 * counts down the level clock, turns the camera rig or toggles the scope from touch or mouse
 * input, and fires rate-limited raycasts from the screen centre. Enemy hits decrement the
 * objective counters and the last kill ends in a slow-motion bullet. MissionSuccessfull or
 * MissionFailed then update PlayerPrefs and load the Game Over scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FPS : MonoBehaviour {
    public float fireRate = 0.5f; // 2 bullets per second
    public float speed = 120; // camera rotation
    /// <summary>
    /// Pitch limits in degrees, applied to rotationY in OnTouchMoved. SetPlayerLimits can replace
    /// them along with minX and maxX.
    /// </summary>
    private float minY = -80; // looking down
    private float MaxY = 70; // looking up
    /// <summary>
    /// Yaw limits set only through SetPlayerLimits. The yaw computed in OnTouchMoved is not clamped
    /// against them.
    /// </summary>
    private float minX;  // looking left
    private float maxX; // looking right
    public GameObject[] Detonators;
    RaycastHit hit;
    public GameObject target_enemy;
    bool isZoom;
    private bool isZooming = false;
    public Texture2D crosshair;
    public Texture2D crosshair2;
    public Texture2D crosshair3;
    /// <summary>
    /// The texture OnGUI draws at crossHairRect. OnTouchMoved picks crosshair2 when the scope is
    /// visible or an unhit enemy is under the centre ray, and crosshair3 over a vehicle. Scope and
    /// mission-end code set it back to crosshair.
    /// </summary>
    public Texture2D selectedCrosshair;
    public Texture2D fireButton;
    public Texture2D zoomButton;
    public Texture2D bar_score;
    public GUISkin skin_text_score;
    public GameObject healthDemageEffect;
    /// <summary>
    /// Fire and zoom button areas in GUI coordinates, with the origin at the top-left. isInBounds
    /// flips touch y to compare against them.
    /// </summary>
    private Rect fireButtonRect;
    private Rect zoomButtonRect;
    private Rect joyStickRect;
    /// <summary>
    /// rotationY accumulates pitch across drags and is clamped to minY..MaxY. rotationX is
    /// recomputed from the rig's current yaw on every move.
    /// </summary>
    float rotationX, rotationY;
    /// <summary>
    /// Both are read only by the level clock. seconds is the Timer's elapsed whole seconds, and ss
    /// and mm are the remaining seconds and minutes that the countdown rolls over.
    /// </summary>
    float minutes;
    int seconds;
    public bool simpleKill = false;
    public Transform nosel;
    private Transform p;
    public GameObject scope, prefab_bullet;
    private GameObject prefab_muzzle;
    Ray ray;
    /// <summary>
    /// Set to 150 before each shot and to 0 on a slow-motion kill. The SetWeaponPosition helper
    /// takes its speed as a parameter instead of this field.
    /// </summary>
    int bulletSpeed = 130;
    /// <summary>
    /// Rounds left in the current magazine. Update decrements it before checking, so a value of -1
    /// means an empty magazine and starts a reload. ReloadCompleteEvent refills it to 30 for the
    /// M16.
    /// </summary>
    public int bulletsPerMagazine = 30;
    /// <summary>
    /// Reserve ammunition. Firing and reloading both require totalBullets + bulletsPerMagazine &gt;
    /// 0.
    /// </summary>
    public int totalBullets = 20;
    public float totalHealth = 10;
    /// <summary>
    /// Created by CreateTimer in Start from the scene's Timer object. It is paused and resumed with
    /// the game's pause state, and its elapsed seconds drive the level clock.
    /// </summary>
    Timer gameTimer; 
    private bool isReloading = false;
    public GameObject LoadingBackground;   
    private GameObject  objectiveText, objectiveDialog;
    GameOverDialog gameOverDialog;
    GamePauseDialog gamePauseDialog;
    DialogButton pauseButton;
    private TextMesh text_kills, text_time, text_points, pause_objective_text, text_jeep;
    public GameObject muzzleFlash;

    public bool playerisfiring = false; 
    public GameObject playerCamera;
    public GameObject prefab_timer;
    /// <summary>
    /// Earliest Time.time at which the next shot may fire. Each shot sets it to Time.time +
    /// fireRate.
    /// </summary>
    internal float nextFire;
	
	public bool isGameEnd = false;
	/// <summary>
	/// Three AudioSources that Start adds to this GameObject. One plays the slow-motion bullet
	/// sound, one plays weapon start-up and reload clips, and one plays looping background music.
	/// </summary>
	AudioSource audio_slowBullet,audio_weaponReload,audio_gamePlayBackgroundMusic;
	public AudioClip startgun,
        sound_fire, reloading,
        civilianDeathSound;
    public GameObject blast;
	 /// <summary>
	 /// Loaded from Resources in Start, not assigned in the inspector.
	 /// </summary>
	 AudioClip  
		sound_explosion1,
		sound_slowBullet , 
		sound_metalHit , 
		sound_buildingHit ,
        sound_reloadWeapon,sound_reloadWeapon1,
		sound_scoreCounter,
		sound_gameplayBackgroundMusic;
    public GameObject cameraTarget;
    private string achievement;
    private GUISkin timeFont;

    private float currentHealth;
    /// <summary>
    /// Fraction of health lost, 1 - currentHealth / totalHealth. DoDamage subtracts it from
    /// localScalex to size the health bar.
    /// </summary>
    private float lifeOffSet;
    private GameObject healthbar;
    private GameObject[] healthBars;
    private GameObject Main_Text_Level;
    private GameObject Main_Text_Score;
    private Rect crossHairRect;
    /// <summary>
    /// Objective counters copied from LevelSelection for the current level in Start. Kills count
    /// them down, and the mission succeeds when their remaining sum reaches zero.
    /// </summary>
    private int killCount;
    private int pointsCount;
    private AudioClip sound_buttonClick;
    private Vector3 previousPosition;
    public System.Collections.Hashtable missionList;
    private int ss;
    private int mm;
    private int headshotKill;
    private int headshotsKillInRow;
    private int jumpKill;
    private int minutesTokill;
    private int secondsTokill;
    private int jeepShots;
    private int deersEscaped;
    public int normalKills;
    private int checkTotalenemy;
    private GameObject zoomBarButton;
    private bool isZoomBarButtonSelected;
    private GameObject kill_text;
    private GameObject jeep_shot_text;
    private GameObject LScratch;
    private GameObject RScratch;
    private int totalKillsToMake;
    /// <summary>
    /// Denominator of the "kills/target" text. It holds the first non-zero target among normal,
    /// headshot, in-row headshot and jump kills.
    /// </summary>
    private int totalNormalKills;
    private float startLoadingDelay;
    public bool isFiring;
    private float localScalex = 1f;
    private int pointsDivider = 1;
    /// <summary>
    /// The first fired shot swaps the background loop from the environment sound to the gameplay
    /// music, then clears this flag.
    /// </summary>
    private bool isFirstBullet = true;
    /// <summary>
    /// False while a zoom or reload transition runs. Zoom toggling and the whole firing block in
    /// Update wait until it returns to true.
    /// </summary>
    private bool enableZoomButtonClick = true;
    public float dampTime = 0.15f;
    private Vector3 velocity = Vector3.zero;

    /// <summary>
    /// Enemies present in each level, indexed by levelNo - 1, with 15 entries. When
    /// checkcurrentKills reaches this number and the objective is not met, the mission fails.
    /// </summary>
    public static int[] totalLevelEnemy = new int[] { 5, 8, 10, 12, 10, 12, 14, 15, 15, 15, 16, 18, 20, 25, 25 };

    void Awake()
    {
        // GameObject.Find only returns active objects, so both dialogs must be active in the scene
        // when Awake runs. Start hides them afterwards.
        gamePauseDialog = GameObject.Find("GamePauseDialog").GetComponent<GamePauseDialog>();
        gameOverDialog = GameObject.Find("GameOverDialog").GetComponent<GameOverDialog>();
    }
	
	// Use this for initialization
	void Start () {

        // Clears the shared GameConstants state before this level reads levelNo and the other
        // values from it.
        GameConstants.Reset();
        currentHealth = totalHealth;
        healthbar = GameObject.Find("bar");
        healthDemageEffect.SetActive(false);
        // The scratch overlays are looked up while still active, because Find cannot see inactive
        // objects, and then hidden.
        LScratch = GameObject.Find("LeftScratch");
        LScratch.SetActive(false);
        RScratch = GameObject.Find("RightScratch");
        RScratch.SetActive(false);
        // Every LevelSelection array is indexed with levelNo - 1, so levelNo is 1-based and must
        // fall inside each array's length.
        normalKills = LevelSelection.normalKill[GameConstants.levelNo - 1];
        headshotKill = LevelSelection.headshotKill[GameConstants.levelNo - 1];
        headshotsKillInRow = LevelSelection.headshotRowKill[GameConstants.levelNo - 1];
        jumpKill = LevelSelection.jumpKill[GameConstants.levelNo - 1];
        minutesTokill = LevelSelection.minutesToKill[GameConstants.levelNo - 1];
        secondsTokill = LevelSelection.secondsToKill[GameConstants.levelNo - 1];

        deersEscaped = 0;

        GameConstants.currentObjectiveText = LevelSelection.missionObjectives[GameConstants.levelNo-1];
			GameConstants.currentObjectivePrice= LevelSelection.missionPrice[GameConstants.levelNo-1];
        ss = LevelSelection.timeSeconds[GameConstants.levelNo - 1];
        mm = LevelSelection.timeMinutes[GameConstants.levelNo - 1];
        // Chooses which objective the kill counter displays. For example, normalKill 0 and
        // headshotKill 4 give totalNormalKills 4, and the text starts at "0/4".
        if (normalKills > 0) {
            totalNormalKills = normalKills;
        } else if (headshotKill > 0) {

            totalNormalKills = headshotKill;

        } else if (headshotsKillInRow > 0) {

            totalNormalKills = headshotsKillInRow;

        } else {
            totalNormalKills = jumpKill;
        }

        checkTotalenemy = totalLevelEnemy[GameConstants.levelNo - 1];
 
			// Rebuilt on every Start, so the table holds exactly these nine key/value pairs.
			missionList = new System.Collections.Hashtable ();
        

			missionList.Add ( "l1m1", 10);
			missionList.Add ( "l1m2", 25);
			missionList.Add ( "l1m3", 30);
			
			missionList.Add ( "l2m1", 20);
			missionList.Add ( "l2m2", 30);
			missionList.Add ( "l2m3", 40);
			
			missionList.Add ( "l3m1", 15);
			missionList.Add ( "l3m2", 30);
			missionList.Add ( "l3m3", 35);

	  	GameConstants.isShowingObjective = false;

       
        GameConstants.totalKills = PlayerPrefs.GetInt("totalkills");
		GameObject textObject = GameObject.Find("HeadshotText");
        // Sets the headshot label's alpha to 0, so it starts fully transparent.
        textObject.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);

        objectiveText = GameObject.Find("ObjectiveText");	//get reference to the objective text
	    pauseButton = GameObject.Find("PauseButton").GetComponent<DialogButton>();
        // Dialog buttons report through TouchDown_Click_Event. Both the pause dialog's quit button
        // and the game-over dialog's next button route to QuitButton_OnClick, which returns to the
        // main menu.
        pauseButton.TouchDown_Click_Event += PauseButton_OnClick;
        gamePauseDialog.pause_resume_button.TouchDown_Click_Event += ResumeGameButton_OnClick;
        gamePauseDialog.pause_quit_button.TouchDown_Click_Event += QuitButton_OnClick;
        gamePauseDialog.pause_restart_button.TouchDown_Click_Event += RestartButton_OnClick;
        gameOverDialog.nextButton.TouchDown_Click_Event += QuitButton_OnClick;
        gameOverDialog.restartButton.TouchDown_Click_Event += RestartButton_OnClick;
       
        gameOverDialog.SetTargetObjectiveText(GameConstants.currentObjectiveText);
        gameOverDialog.SetRewardValue("" + GameConstants.currentObjectivePrice);
        gamePauseDialog.SetTargetObjectiveText(GameConstants.currentObjectiveText);
        kill_text = GameObject.Find("Text_Kill");
        
        TextMesh target = kill_text.GetComponent<TextMesh>();
        target.text = "0" + "/" + totalNormalKills;

        selectedCrosshair = crosshair;
        // Centres the crosshair on screen at 1/1.2 of the texture size as scaled by Utils.getX and
        // getY.
        crossHairRect = new Rect(Screen.width / 2 - (Utils.getX(selectedCrosshair.width)) / 2f / 1.2f, Screen.height / 2 - (Utils.getY(selectedCrosshair.height)) / 2f / 1.16f, Utils.getX(selectedCrosshair.width) / 1.2f, Utils.getY(selectedCrosshair.height) / 1.2f);
        Main_Text_Level = GameObject.Find("Text_Level");
        Main_Text_Score = GameObject.Find("Text_Score");

        Main_Text_Score.GetComponent<TextMesh>().text = PlayerPrefs.GetInt("totalcash", 0) + "";
        Main_Text_Level.GetComponent<TextMesh>().text = PlayerPrefs.GetInt("totalrank", 0) + "";
        // This line overwrites the rank value written just above, so the level label ends up
        // showing the level number.
        Main_Text_Level.GetComponent<TextMesh>().text = GameConstants.levelNo + "";
        Main_Text_Level.SetActive(false);
        Main_Text_Score.SetActive(false);

        pause_objective_text = GameObject.Find("pause_objective_text").GetComponent<TextMesh>();
        pause_objective_text.gameObject.SetActive(false);

        sound_buttonClick = (AudioClip)Resources.Load("Sound/Button Click2", typeof(AudioClip));
        text_time = GameObject.Find("Text_Time").GetComponent<TextMesh>();
        // Must be assigned before CreateTimer below, which instantiates a copy of this object.
        prefab_timer = GameObject.Find("Timer");
        gamePauseDialog.Hide();
        gameOverDialog.Hide();
		
		Screen.orientation = ScreenOrientation.Landscape;
		
		
		sound_explosion1 = (AudioClip) Resources.Load("Sound/NearExplosionA" , typeof(AudioClip));
		sound_slowBullet = (AudioClip) Resources.Load("Sound/Slow Bullet shoot sound effect1" , typeof(AudioClip));
		sound_reloadWeapon  = (AudioClip) Resources.Load("Sound/Gun Loading" , typeof(AudioClip));		
		sound_reloadWeapon1 = (AudioClip) Resources.Load("Sound/Gun Loading1" , typeof(AudioClip));		
		sound_scoreCounter  = (AudioClip) Resources.Load("Sound/countdown" , typeof(AudioClip));
		sound_gameplayBackgroundMusic = (AudioClip) Resources.Load("Sound/EnvironmentSound" , typeof(AudioClip));

        fireButton = (Texture2D)Resources.Load("Images/Gameplay/Fire", typeof(Texture2D));
        zoomButton = (Texture2D)Resources.Load("Images/Gameplay/Zoom", typeof(Texture2D));
        timeFont = (GUISkin)Resources.Load("GUISkins/TimeFont", typeof(Texture2D));
		
        prefab_muzzle = GameObject.Find("Muzzle");

        // Each source is created stopped and non-looping, so it plays only when code calls it.
        audio_slowBullet = gameObject.AddComponent<AudioSource>(); // make a sound src
        audio_slowBullet.clip = sound_slowBullet;					// assign sound
        audio_slowBullet.playOnAwake = false;						//	disable auto play
        audio_slowBullet.Stop();
		audio_slowBullet.loop = false;
        audio_slowBullet.volume=2.0f;
        audio_slowBullet.rolloffMode = AudioRolloffMode.Linear;
	  
        audio_weaponReload = gameObject.AddComponent<AudioSource>(); // make a sound src
        audio_weaponReload.clip = sound_reloadWeapon1;					// assign sound
        audio_weaponReload.playOnAwake = false;						//	disable auto play
        audio_weaponReload.Stop();
        audio_weaponReload.loop = false;
        audio_weaponReload.volume=1.0f;
       audio_weaponReload.rolloffMode = AudioRolloffMode.Linear;
		  
	    audio_gamePlayBackgroundMusic = gameObject.AddComponent<AudioSource>(); // make a sound src
        audio_gamePlayBackgroundMusic.clip = sound_gameplayBackgroundMusic;					// assign sound
        // The environment loop starts right away. Update swaps in the gameplay music on the first
        // shot.
        audio_gamePlayBackgroundMusic.playOnAwake = true;	
        audio_gamePlayBackgroundMusic.Play();
		
		audio_gamePlayBackgroundMusic.loop = true;
		audio_gamePlayBackgroundMusic.rolloffMode = AudioRolloffMode.Linear;
		

        // The fire button starts at x = Screen.width, just off the right edge. withOutObjective
        // and BeginButton_OnClick move it on screen.
        fireButtonRect = new Rect(Screen.width, Screen.height - Utils.getY(fireButton.height + 30), Utils.getY(fireButton.width + 20), Utils.getY(fireButton.height + 20));
        zoomButtonRect = new Rect(Utils.getX(10), Screen.height - Utils.getY(zoomButton.height), Utils.getY(zoomButton.width - 10), Utils.getY(zoomButton.height - 10));
        // The loading overlay is instantiated hidden. The home and restart handlers show it before
        // a scene load, and OnGUI draws nothing while it is active.
        LoadingBackground = (GameObject)Instantiate((GameObject)Resources.Load("Prefabs/Loading", typeof(GameObject)));
        LoadingBackground.SetActive(false);

        scope = GameObject.Find("ScopeChild");
        scope.SetActive(false);
        selectedCrosshair = crosshair;
        // Needs prefab_timer from the Find above. StartGameNowEvent later resets and starts this
        // timer.
        gameTimer = CreateTimer(4);
        // Only the M16 gets fixed stats here: fireRate 0.25 (four shots a second), a 30-round
        // magazine and a faster Single_Shot animation. Other weapons keep their inspector values
        // and a startLoadingDelay of 0.
        if (GameConstants.SelectedWeaponName == WeaponSelectionScript.WeaponType.M16.ToString()) {
            SetWeaponStats(.25f, 30, 2.0f, "Single_Shot");
            startLoadingDelay = 0.6f;
            transform.animation["Idle"].speed = 0.4f;
        }
		

        // Saves the grandparent rig's local position, which resetPosition restores after
        // shakeHelicopter.
        previousPosition = transform.parent.parent.localPosition;

        animation.Stop();
        Utils.makeMultiresObject(objectiveText.transform);
        objectiveText.GetComponent<TextMesh>().text = GameConstants.currentObjectiveText;
        ObjectiveDisplayCompleted();
       StartGameNowEvent(1);
       pauseButton.gameObject.SetActive(true);
       // withOutObjective only acts when the game is marked paused, so this flag must be set right
       // before the call. Without it, firing would stay disabled and objectiveDialog would stay
       // unassigned.
       GameConstants.isGamePaused = true;
       withOutObjective(); //enable PauseButton
	}
	/// <summary>
	/// Starts play without waiting on the objective dialog. It restores time scale, enables firing,
	/// hides the pause-related texts and moves the fire button on screen. It also looks up
	/// objectiveDialog by tag, which only finds an active object, and then hides it. showObjective
	/// relies on that reference being set here first.
	/// </summary>
	public void withOutObjective()
	{
		if (GameConstants.isGamePaused) {
			Time.timeScale = 1.0f;
			PlayButtonSound();
			GameConstants.isGamePaused = false;
			GameConstants.isFireEnabled = true;
			GameConstants.isShowingObjective = false;
            gamePauseDialog.Hide();
            Main_Text_Level.SetActive(false);
            Main_Text_Score.SetActive(false);
             text_time.gameObject.SetActive(true);
            pause_objective_text.gameObject.SetActive(false);
            objectiveDialog = GameObject.FindGameObjectWithTag("GameObjectiveDialog");
			objectiveDialog.SetActive(false);
			// Puts the fire button's right edge about 60 scaled pixels in from the screen edge,
			// where OnGUI draws it and isInBounds tests it.
			fireButtonRect.x = Screen.width - Utils.getX(fireButton.width + 60);
            pauseButton.gameObject.SetActive(true);
		}
	}
    /// <summary>
    /// Starts the weapon animation and, through startGunSound, the start-up sound 0.2 seconds
    /// later.
    /// </summary>
    public void ObjectiveDisplayCompleted()
    {
        animation.Play();
        StartCoroutine(startGunSound());
    }

    IEnumerator startGunSound()
    {
        yield return new WaitForSeconds(0.2f);

        audio.PlayOneShot(startgun);
    }
    /// <summary>
    /// Routes a completion notice named "Reload" to ReloadCompleteEvent. Any other name is ignored.
    /// </summary>
    public void AnimationEventComplete(string name)
    {
        if (name == "Reload") {
            ReloadCompleteEvent(0);
        }
    }
    /// <summary>
    /// animationName must exist in this object's Animation component, or the indexer returns null.
    /// </summary>
    public void SetWeaponStats(float fireRate_, int bulletsPerMagazine_, float animationSpeed, string animationName)
    {
        fireRate = fireRate_;
        bulletsPerMagazine = bulletsPerMagazine_;
        animation[animationName].speed = animationSpeed;
    }
	public void SetPlayerLimits(float minX_, float maxX_, float minY_, float maxY_)
	{
		minX = minX_;
		maxX = maxX_;
		minY = minY_;
		MaxY = maxY_;
	}

    /// <summary>
    /// Returns false when the level has no kill-time limit. Otherwise it compares the time still
    /// remaining with the allocated time minus the time-to-kill. Example: 120 s allocated and 30 s
    /// to kill gives a threshold of 90. With mm = 1, ss = 60 and seconds = 40, the remaining time
    /// is 60 + 20 = 80, which is below 90, so it returns true.
    /// </summary>
    public bool checkMissionTime()
    {
        Debug.Log("2Seconds: " + ss);
        Debug.Log("2Minutes: " + mm);
        if ((minutesTokill + secondsTokill) <= 0) return false;

        int minutesLeftInSeconds = mm * 60;
        int secondsLeft = (ss - seconds);

        int allocatedTime = LevelSelection.timeMinutes[GameConstants.levelNo-1] * 60 + LevelSelection.timeSeconds[GameConstants.levelNo-1];
        Debug.Log("1SecondtoKill: " + secondsTokill);
        Debug.Log("1MinutestoKill: " + minutesTokill);
        int timeToKill = minutesTokill * 60 + secondsTokill;
        Debug.Log("final time: " + timeToKill);

        if ((allocatedTime - timeToKill) > (minutesLeftInSeconds + secondsLeft))
            return true;
        else
            return false;

    }

    /// <summary>
    /// WaitForSeconds runs in scaled time, so this 1.5-second delay does not advance while
    /// Time.timeScale is 0.
    /// </summary>
    IEnumerator ShowMissionFailed()
    {
        yield return new WaitForSeconds(1.5f);
        GameConstants.isGameOver = true;
        MissionFailed();
    }
	/// <summary>
	/// Fails the level. It stops the clock, zeroes the reward shown on the game-over screen, marks
	/// the game over and loads the "Game Over" scene. Callers set isWrongKilled and isTimeUp
	/// themselves to tell that scene why.
	/// </summary>
	public void MissionFailed()
	{
		gameTimer.pause ();
		GameConstants.currentObjectivePrice = 0;
		GameConstants.isGameOver = true;
        transform.animation.Stop();
		showAdsOnGameover();
		Application.LoadLevel ("Game Over");
	}

    IEnumerator callMissionSuccessfull()
    {
        yield return new WaitForSeconds(1.0f);

        MissionSuccessfull();
    }
	/// <summary>
	/// Completes the level. It adds the objective reward to totalCash, saves the cash, advances
	/// level unlocking and loads the "Game Over" scene.
	/// </summary>
	public void MissionSuccessfull()
	{	
		GameConstants.isMissionCompleted = true;
		GameConstants.totalCash += GameConstants.currentObjectivePrice;
		GameConstants.isGameOver = true;
		gameOverDialog.SetTotalPoints(GameConstants.totalCash+"");
        Main_Text_Score.GetComponent<TextMesh>().text = GameConstants.totalCash + "";
		text_time.gameObject.SetActive(false);
        scope.SetActive(false);
        selectedCrosshair = crosshair;
        pauseButton.gameObject.SetActive(false);
        if (GameObject.Find("TimeBar")) GameObject.Find("TimeBar").SetActive(false);
		PlayerPrefs.SetInt ("totalcash" , GameConstants.totalCash);		
		// Unlocking stops at 15 levels. Example: with 3 levels unlocked, finishing level 3 raises
		// the count to 4 and sets nextlevel 4. Replaying level 1 leaves the count at 3 and sets
		// nextlevel 3.
		if( PlayerPrefs.GetInt( "unlockedlevels" ) < 15 )
		{
			if(GameConstants.levelNo+1 > PlayerPrefs.GetInt( "unlockedlevels",1))
			{
				int v = PlayerPrefs.GetInt( "unlockedlevels",1);
				PlayerPrefs.SetInt ("unlockedlevels" , v+1);
				PlayerPrefs.SetInt ("nextlevel" , GameConstants.levelNo+1);
				PlayerPrefs.Save();
			}			
			else 
			{
				PlayerPrefs.SetInt ("nextlevel" , PlayerPrefs.GetInt( "unlockedlevels",1));
				PlayerPrefs.Save();
			}
		}
		PlayerPrefs.Save();
        
        showAdsOnGameover();
        Application.LoadLevel ("Game Over");
	}
    public void showAdsOnGameover()
    {
    }
	/// <summary>
	/// Reloads the scene named "Level" plus the current level number.
	/// </summary>
	public void nextMissionButton_OnClick(GameObject sender)
	{
		PlayButtonSound ();
		GameConstants.isGameOver = false;
		Application.LoadLevel("Level"+(GameConstants.levelNo));
	}
	
	/// <summary>
	/// Plays the clip at "Sound/&lt;weapon&gt;Starting" after startLoadingDelay seconds (0.6 for
	/// the M16, otherwise 0). Stop runs first so a clip already playing is not overlapped.
	/// </summary>
	public void StartLoadingWeapon(int t){
		
		sound_reloadWeapon1 = (AudioClip) Resources.Load("Sound/" + GameConstants.SelectedWeaponName+"Starting" , typeof(AudioClip));		
		audio_weaponReload.Stop();
		audio_weaponReload.clip = sound_reloadWeapon1;	
		audio_weaponReload.PlayDelayed(startLoadingDelay);
	}
	
    /// <summary>
    /// Sets isGameStarted, which gates all of Update's gameplay and OnGUI's drawing.
    /// </summary>
    public void StartGameNowEvent(int s)
    {
        gameTimer.reset();
        gameTimer.StartTimer();
        GameConstants.isGameStarted = true;
    }
    /// <summary>
    /// Besides setting the fire flag, it restores the scope and scoped crosshair for zooming
    /// weapons that are still zoomed. For the RocketLauncher it sets the muzzle flash and its child
    /// particle systems back to playback speed 1.
    /// </summary>
    public void SetFireEnable(bool e)
    {

        GameConstants.isFireEnabled = e;
        if (GameConstants.SelectedWeaponName != "M16" && isZoom)
        {
            scope.SetActive(true);
            selectedCrosshair = crosshair2;
        }

        if (GameConstants.SelectedWeaponName == "RocketLauncher") {
            muzzleFlash.particleSystem.playbackSpeed = 1.0f;
            ParticleSystem[] childSystems = muzzleFlash.GetComponentsInChildren<ParticleSystem>();
            for (var i = 0; i < childSystems.Length; i++) childSystems[i].playbackSpeed = 1.0f;
        }
    }
    /// <summary>
    /// Freezes play by setting Time.timeScale to 0, shows the pause dialog and pauses the level
    /// clock. It stops the slow-bullet sound and pauses the reload sound. It does nothing if the
    /// game is already paused or over.
    /// </summary>
    public void PauseButton_OnClick(GameObject sender)
    {
        if (!GameConstants.isGamePaused && !GameConstants.isGameOver)
        {
            Time.timeScale = 0.0f;
            PlayButtonSound();
            GameConstants.isGamePaused = true;
            gamePauseDialog.Show();
            pause_objective_text.gameObject.SetActive(true);
            Main_Text_Level.SetActive(true);
            Main_Text_Score.SetActive(true);
            text_time.gameObject.SetActive(true);

            gameTimer.pause();
            if (audio_slowBullet.isPlaying)
            {
                audio_slowBullet.Stop();
            }
            if (audio_weaponReload.isPlaying)
            {
                audio_weaponReload.Pause();
            }
        }
    }
    /// <summary>
    /// Pauses play behind the objective dialog, fills in its text and reward, and animates its
    /// begin button. It uses child indices 1 to 3 of objectiveDialog and needs withOutObjective to
    /// have assigned that dialog. Each call adds another BeginButton_OnClick subscription.
    /// </summary>
    public void showObjective()
    {
		GameConstants.isGamePaused = true;
		GameConstants.isFireEnabled = false;
		GameConstants.isShowingObjective = true;
		objectiveDialog.SetActive(true);
        DialogButton dg = objectiveDialog.transform.GetChild(1).GetComponent<DialogButton>();
        dg.TouchDown_Click_Event += BeginButton_OnClick;
        iTween.PunchPosition(dg.gameObject, iTween.Hash("x", .5f, "time", 1, "delay", 0.4f, "looptype", "loop", "easetype", iTween.EaseType.easeOutQuad));
        TextMesh obj = objectiveDialog.transform.GetChild(2).GetComponent<TextMesh>();
        obj.text = GameConstants.currentObjectiveText;
        TextMesh points = objectiveDialog.transform.GetChild(3).GetComponent<TextMesh>();
        points.text = GameConstants.currentObjectivePrice + "";
        gameTimer.pause();
        if (audio_slowBullet.isPlaying)
        {
            audio_slowBullet.Stop();
        }
        if (audio_weaponReload.isPlaying)
        {
            audio_weaponReload.Pause();
        }
    }

    /// <summary>
    /// Closes the objective dialog. It restores time scale, re-enables firing, resumes the clock
    /// and puts the fire button on screen, but only when the game is marked paused.
    /// </summary>
    public void BeginButton_OnClick(GameObject sender)
    {
        if (GameConstants.isGamePaused)
        {
            Time.timeScale = 1.0f;
            PlayButtonSound();
            GameConstants.isGamePaused = false;
            GameConstants.isFireEnabled = true;
            GameConstants.isShowingObjective = false;
            gamePauseDialog.Hide();
            Main_Text_Level.SetActive(false);
            Main_Text_Score.SetActive(false);
            text_time.gameObject.SetActive(true);

            pause_objective_text.gameObject.SetActive(false);

            gameTimer.resume();

            objectiveDialog.SetActive(false);
            fireButtonRect.x = Screen.width - Utils.getX(fireButton.width + 60);
            pauseButton.gameObject.SetActive(true);

        }
    }
    public void QuitButton_OnClick(GameObject sender)
    {
        GameConstants.Action = 1;
        HomeButton_OnClick(null);
       
    }

    /// <summary>
    /// Undoes PauseButton_OnClick. It restores time scale, hides the dialog, resumes the clock and
    /// restarts enemy animations.
    /// </summary>
    public void ResumeGameButton_OnClick(GameObject sender)
    {
        if (GameConstants.isGamePaused)
        {
            Time.timeScale = 1.0f;
            PlayButtonSound();
            GameConstants.isGamePaused = false;
            gamePauseDialog.Hide();

            Main_Text_Level.SetActive(false);
            Main_Text_Score.SetActive(false);
            text_time.gameObject.SetActive(true);

            pause_objective_text.gameObject.SetActive(false);
            gameTimer.resume();
            Enemy.resumeAnimations();
        }
    }
    /// <summary>
    /// Shows the loading overlay, resets GameConstants and increments the ad_flag and rateus
    /// counters in PlayerPrefs. On iPhone or Android it also logs a click event, then it loads
    /// MainMenu.
    /// </summary>
    public void HomeButton_OnClick(GameObject sender)
    {
        LoadingBackground.SetActive(true);
        GameConstants.Reset();

        PlayButtonSound();
        PlayerPrefs.SetInt("ad_flag", PlayerPrefs.GetInt("ad_flag", 0) + 1);
        PlayerPrefs.SetInt("rateus", PlayerPrefs.GetInt("rateus", 0) + 1);
        PlayerPrefs.Save();
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            FlurryAgent.Instance.logEvent("Maine Menu Button Click");
        }
        Application.LoadLevel("MainMenu");
    }

    public void RestartButton_OnClick(GameObject sender)
    {
        PlayButtonSound();
        LoadingBackground.SetActive(true);
        // Time.timeScale is global and survives scene loads, so it is reset here in case the
        // restart came from the pause dialog, which set it to 0.
        Time.timeScale = 1;
        GameConstants.Reset();
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            FlurryAgent.Instance.logEvent("Replay Button Click ");
        }
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Persists GameConstants.totalKills under the key that Start reads back into the same field.
    /// </summary>
    public void SetTotalKills(int kil)
    {
        PlayerPrefs.SetInt("totalkills", GameConstants.totalKills);
        PlayerPrefs.Save();
    }
    public void setPointsText(int p)
    {
    }
    /// <summary>
    /// Removes one health point unless the slow-motion finishing bullet is in flight. The bar's x
    /// scale becomes localScalex - lifeOffSet. Example: with totalHealth 10, the third hit leaves 7
    /// points, an offset of 0.3 and a scale of 0.7. At 0 health the mission fails as a wrong kill.
    /// </summary>
    public void DoDamage()
    {
        if (!GameConstants.isSlowMotionBullet)
        {
            currentHealth = currentHealth - 1;
            lifeOffSet = 1 - currentHealth / totalHealth;
            healthbar.transform.localScale = new Vector3(localScalex - lifeOffSet, healthbar.transform.localScale.y, healthbar.transform.localScale.z);
            healthDemageEffect.SetActive(true);
            // Sets the damage overlay fully opaque. Update lowers its alpha by 0.02 per frame, so
            // it clears in 50 frames.
            healthDemageEffect.transform.renderer.sharedMaterial.color = new Color(1, 1, 1, 1);
            if (currentHealth <= 0)
            {
                GameConstants.isWrongKilled = true;
                GameConstants.isMissionCompleted = false;
                GameConstants.isTimeUp = false;
                MissionFailed();
            }
        }

    }
    public void resetPosition()
    {
        transform.parent.parent.localPosition = previousPosition;
    }
    public void shakeHelicopter()
    {
        // Shakes the rig's world position by up to 1 unit in x and 0.4 in y. On completion it
        // calls resetPosition on this object to return to the saved position.
        iTween.ShakePosition(transform.parent.parent.gameObject, iTween.Hash("x", 1.0f, "y", 0.4f, "islocal", false, "oncomplete", "resetPosition", "oncompletetarget", this.gameObject));
    }
    /// <summary>
    /// Handles a civilian killed by an explosion. It plays a slow blood effect 3 units above them,
    /// disables their Animator and lets physics move their rigidbody. The called flag makes only
    /// the first such death start the delayed mission failure.
    /// </summary>
    public void OnBlastCivilian(GameObject CivilianObject)
    {
        Debug.Log("On Blast Civilian");

        GameObject particle = (GameObject)GameObject.Instantiate(Resources.Load("3D/BulletImpacts/Resources/effects/impactBlood"), new Vector3(CivilianObject.transform.position.x, CivilianObject.transform.position.y + 3, CivilianObject.transform.position.z), Quaternion.identity);
        particle.transform.LookAt(nosel);
        particle.particleSystem.Play();
        particle.particleSystem.playbackSpeed = .01f;
        Destroy(particle, 2);
        CivilianObject.transform.GetComponent<Animator>().enabled = false;
        CivilianObject.rigidbody.isKinematic = false;
        if (!called)
        {
            GameConstants.isWrongKilled = true;
            GameConstants.isMissionCompleted = false;
            GameConstants.isTimeUp = false;
            StartCoroutine(ShowMissionFailed());
            called = true;
        }
    }

    /// <summary>
    /// Same as OnBlastCivilian for police, using Swat.HitMePolice, with its own calledPoliceDeath
    /// flag so failure is started once.
    /// </summary>
    public void OnBlastPoliceMan(GameObject PoliceMan)
    {

        GameObject particle = (GameObject)GameObject.Instantiate(Resources.Load("3D/BulletImpacts/Resources/effects/impactBlood"), new Vector3(PoliceMan.transform.position.x, PoliceMan.transform.position.y + 3, PoliceMan.transform.position.z), Quaternion.identity);
        particle.transform.LookAt(nosel);
        particle.particleSystem.Play();
        particle.particleSystem.playbackSpeed = .01f;
        Destroy(particle, 2);

        PoliceMan.transform.GetComponent<Swat>().HitMePolice();
        if (!calledPoliceDeath)
        {
            GameConstants.isWrongKilled = true;
            GameConstants.isTimeUp = false;
            StartCoroutine(ShowMissionFailed());
            calledPoliceDeath = true;
        }

    }
    /// <summary>
    /// Counts an explosion kill against the objectives. Blast kills never count as headshots, so a
    /// level with a headshots-in-row target fails on any blast kill.
    /// </summary>
    public void onBlast(GameObject enemy)
    {
        enemyScript3 = enemy.GetComponent<Enemy>();

        if (headshotsKillInRow <= 0)
        {
            checkcurrentKills++;
            // A blast kill counts only while normal kills beyond the headshot quota remain.
            // Example: with 5 normal and 2 headshot, three blast kills bring normal to 2, and
            // further blast kills no longer count.
            if (normalKills - headshotKill > 0)
            {
                normalKills--;
                TextMesh target = kill_text.GetComponent<TextMesh>();
                target.text = (totalNormalKills - normalKills) + "/" + totalNormalKills;
            }

            // A positive remainder marks the enemy as killed by blast. Otherwise the objective is
            // met, so the body-hit reaction plays and the success branch runs.
            int tem_normalKills = normalKills + headshotKill;
            if (tem_normalKills > 0)
            {
                enemyScript3.killByBlast = true;
            }
            else
            {
                enemyScript3.isHitInBody = true;
                enemyScript3.HitMe();
            }
            if (tem_normalKills <= 0)
            {
                scope.SetActive(false);
                selectedCrosshair = crosshair;
                enemyScript3.HitMe();
                SetFireEnable(true);
                pauseButton.SetActive(false);
                StartCoroutine(callMissionSuccessfull());
            }
            else if (checkcurrentKills == checkTotalenemy)
            {
                UnityEngine.Debug.Log("Mission Fail");
                GameConstants.isWrongKilled = true;
                GameConstants.isMissionCompleted = false;
                GameConstants.isTimeUp = false;
                StartCoroutine(ShowMissionFailed());
            }
        }
        else
        {
            enemyScript3.isHitInBody = true;
            enemyScript3.HitMe();
            gameOverDialog.SetTargetObjectiveText("Headshots in a row failed.");
            GameConstants.isWrongKilled = true;
            GameConstants.isMissionCompleted = false;
            GameConstants.isTimeUp = false;
            StartCoroutine(ShowMissionFailed());

        }
    }
    /// <summary>
    /// Waits 2 seconds of scaled time, then starts the hoMove component on this object's root.
    /// </summary>
    IEnumerator luncherFire()
    {
        yield return new WaitForSeconds(2f);
        transform.root.GetComponent<hoMove>().StartMove();
	}
    // Update is called once per frame
    void Update()
    {
        // Fades the damage overlay a little every frame, clamped at 0, even while paused or after
        // game over.
        healthDemageEffect.renderer.material.color = new Color(1, 1, 1, Mathf.Clamp01(healthDemageEffect.renderer.material.color.a - 0.02f));
        if (GameConstants.isGameStarted && !GameConstants.isGameOver && !GameConstants.isGamePaused)
		{
            // Escape pauses the game during play, which also covers the Android back button.
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                PauseButton_OnClick(null);
            }
			// The level clock runs only while firing is enabled. The timer is paused whenever
			// firing is disabled, for example during the slow-motion kill or the objective dialog.
			if(GameConstants.isFireEnabled)
			{
				gameTimer.resume ();
				UnityEngine.Debug.Log("after FireEnabled");
				seconds = gameTimer.GetElapsedTime ();
				int tempTime = ss - seconds;
				// When the seconds run out with minutes left, 60 seconds are borrowed from a
				// minute. Example: mm = 1 and ss = 30 reach 0 at 30 s elapsed, giving ss = 90 and
				// mm = 0, displayed as "0:60". Reaching 0 again at 90 s means time is up. The
				// check needs exact equality with the timer's elapsed value.
				if (tempTime == 0)
				{
					if(mm != 0)
					{
						ss = ss + 60;
						mm--;
					}
					else
					{
						gameOverDialog.SetTargetObjectiveText("Time's Up !");
                        MissionFailed();
						GameConstants.isTimeUp = true;
					    GameConstants.isWrongKilled = false;
                        GameConstants.isMissionCompleted = false;
					    GameConstants.isGameOver = true;
                        return;
					}
				}
                // Seconds are not zero-padded, so five seconds left in minute one shows as "1:5".
                text_time.text = mm + ":" + (ss - seconds);
			}
			else
			{
				gameTimer.pause ();
			}
			
			
			
			// The input and firing block is skipped while firing is disabled, during a reload, and
			// while a zoom transition is running.
			if (GameConstants.isFireEnabled && !isReloading && enableZoomButtonClick) {
				// Shots always travel along the ray through the screen centre, wherever the screen
				// is touched.
				ray = Camera.main.ViewportPointToRay (new Vector3(0.5f, 0.5f, 0));
				int n = Input.touchCount;
				// Cleared each frame, so firing continues only while a touch or mouse press keeps
				// setting it.
				isFiring = false;
				if (n > 0) {
					// Only the first touch drives looking and zoom toggling. The loop below lets
					// any touch on the fire button trigger firing.
					Touch t = Input.GetTouch (0);
					if (t.phase == TouchPhase.Began) {
						OnTouchDown (t.position);
					}		
					if (t.phase == TouchPhase.Moved) {
						OnTouchMoved (t.position);
					} else if (t.phase == TouchPhase.Ended) {
						OnTouchUp (t.position);
					}
				}
			    for(int i=0; i<n; i++) 
			    {
			        Touch t  = Input.GetTouch(i);
			        if(t.phase == TouchPhase.Began || t.phase == TouchPhase.Moved)
			        {
			            if(isInBounds(fireButtonRect, t.position)) 
			             {
                       isFiring = true;
					   playerisfiring = true;
			             }
			        }
			    }

                // In the editor and on desktop, the mouse stands in for touch and Space for the
                // fire button. OnTouchDown also checks Space, so holding it keeps firing.
                if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android) {

                    if (Input.GetMouseButtonDown(0) || Input.GetKey(KeyCode.Space)) {
                        OnTouchDown(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                    } else if (Input.GetMouseButton(0)) {
                        OnTouchMoved(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                    } else {
                        OnTouchUp(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                    }
                }
				// A shot fires when firing is requested, ammunition remains in total and fireRate
				// has passed since the last shot.
				if(isFiring && (totalBullets + bulletsPerMagazine) > 0) {
					if (Time.time > nextFire) {
                        if (scope.activeSelf) Camera.main.animation.Play();
						nextFire = Time.time + fireRate;
						// Decremented before the check. The shot after the last round drives it to
						// -1 and starts a reload instead of firing.
						bulletsPerMagazine--;
            
						if (bulletsPerMagazine < 0) {
							if ((totalBullets + bulletsPerMagazine) > 0) {
								isReloading = true;
								Camera.main.fieldOfView = 60;
								isFiring = false;

        							if(isZoom) {
									zoomOut();	// check if isZoom is true and call zoomOut()
        							}
									else {
        							    Reload();
									}
							}
						} else {
                            bulletSpeed = 150;
                            audio.PlayOneShot(sound_fire);
							
							 animation.Play("Single_Shot");
							
							if(isFirstBullet)
							{
							 audio_gamePlayBackgroundMusic.clip =(AudioClip) Resources.Load("Sound/GamePlayBackgroundMusic" , typeof(AudioClip));	
							 audio_gamePlayBackgroundMusic.Play();
							 isFirstBullet = false;
							}
							
							// The muzzle flash is spawned at the nozzle only when unscoped and is
							// destroyed after 1.5 seconds.
							if(!scope.activeSelf)
							{
								GameObject effectInstance = (GameObject)Instantiate(prefab_muzzle, nosel.position, nosel.rotation);
								 Destroy(effectInstance, 1.5f);
							}
							// Casts an unlimited-range ray against all layers. The first collider
							// hit decides the effect and the outcome of the shot.
							if (Physics.Raycast(ray, out hit, Mathf.Infinity)) {
								if (hit.collider != null) {
									
									GameObject effectInstance = null;
                                    // The impact effect is chosen by the collider's tag. Its
                                    // rotation is replaced below by LookAt(nosel), so the effect
                                    // faces the gun.
                                    if (hit.collider.tag == "Dirt")
                                    {
                                        effectInstance = (GameObject)GameObject.Instantiate(Resources.Load("3D/BulletImpacts/Resources/effects/impactDirt"), hit.point, Quaternion.Euler(hit.normal));
                                    }
                                    else if (hit.collider.tag == "Water")
                                    {
                                        effectInstance = (GameObject)GameObject.Instantiate(Resources.Load("3D/BulletImpacts/Resources/effects/impactWater2"), hit.point, Quaternion.Euler(hit.normal));
                                    }
                                    else if (hit.collider.tag == "Plane")
                                    {
                                        effectInstance = (GameObject)GameObject.Instantiate(Resources.Load("3D/BulletImpacts/Resources/effects/impactMetal"), hit.point, Quaternion.Euler(hit.normal));
                                    }
                                    else if (hit.collider.transform.root.tag == "PersonCollider")
                                    {

                                        Debug.Log("Civilian is Dead");
                                        effectInstance = (GameObject)GameObject.Instantiate(Resources.Load("3D/BulletImpacts/Resources/effects/impactBlood"), hit.point, Quaternion.Euler(hit.normal));
                                        effectInstance.transform.LookAt(nosel);
                                        effectInstance.particleSystem.Play();
                                        effectInstance.particleSystem.playbackSpeed = .08f;
                                        Destroy(effectInstance, 2);
                                        audio.PlayOneShot(civilianDeathSound);
                                        hit.collider.transform.root.rigidbody.isKinematic = false;
                                        hit.collider.transform.root.GetComponent<Animator>().enabled = false;
                                        GameConstants.isWrongKilled = true;
                                        GameConstants.isMissionCompleted = false;
                                        GameConstants.isTimeUp = false;
                                        StartCoroutine(ShowMissionFailed());
                                    }
                                    else if (hit.collider.transform.root.tag == "PoliceMan")
                                    {

                                        effectInstance = (GameObject)GameObject.Instantiate(Resources.Load("3D/BulletImpacts/Resources/effects/impactBlood"), hit.point, Quaternion.Euler(hit.normal));
                                        effectInstance.transform.LookAt(nosel);
                                        effectInstance.particleSystem.Play();
                                        effectInstance.particleSystem.playbackSpeed = .08f;
                                        Destroy(effectInstance, 2);
                                        hit.collider.transform.root.GetComponent<Swat>().HitMePolice();
                                        GameConstants.isWrongKilled = true;
                                        GameConstants.isMissionCompleted = false;
                                        GameConstants.isTimeUp = false;
                                        StartCoroutine(ShowMissionFailed());

                                    }


										
									if(effectInstance != null) {
										effectInstance.transform.LookAt(nosel);
										effectInstance.particleSystem.Play ();
										
										Destroy(effectInstance, 2);
									}
                                    // Jets and barrels take damage on each hit. When DoDamage
                                    // returns true, a detonator spawns at the hit point (force
                                    // 2400 and radius 15 for jets, 2100 and 10 for barrels) and
                                    // the blast sound plays if it is set.
                                    if (hit.collider.tag == "Plane")
                                    {
                                        Debug.Log("jeep Blast");
                                        JetF16 jet = hit.collider.GetComponent<JetF16>();

                                        if (jet.DoDamage())
                                        {
                                            GameObject detonator = (GameObject)Instantiate(Detonators[1], hit.point, hit.transform.rotation);
                                            detonator.GetComponent<DetonatorForce>().power = 2400;
                                            detonator.GetComponent<DetonatorForce>().radius = 15;
                                            if (null != blast)
                                            {
                                                blast.transform.GetComponent<AudioSource>().Play();
                                            }
                                        }

                                    }
                                    else if (hit.collider.tag == "Barrel")
                                    {
                                        OilTank barrel = hit.collider.GetComponent<OilTank>();


                                        if (barrel.DoDamage())
                                        {
                                            GameObject detonator = (GameObject)Instantiate(Detonators[0], hit.point, hit.transform.rotation);
                                            detonator.GetComponent<DetonatorForce>().power = 2100;
                                            detonator.GetComponent<DetonatorForce>().radius = 10;
                                            if (null != blast)
                                            {
                                                blast.transform.GetComponent<AudioSource>().Play();
                                            }
                                        }
                                    }
									Enemy enemy = null;
                                    // Enemy colliders sit under the object holding the Enemy
                                    // component. A hit on an already-hit enemy is ignored.
                                    if (hit.collider.tag == "EnemyCollider")
                                    {

                                        enemy = hit.collider.transform.parent.GetComponent<Enemy>();																			
										if(!enemy.isHit)
										{
											playerisfiring = true;
										// A collider name containing "Head" counts a headshot and
										// flags the enemy. Only colliders whose names contain
										// "Enemy" lower its health.
										if (hit.collider.name.Contains("Head"))
										{
                                            GameConstants.totalHeadshots++;

											GameConstants.wasHeadShot=true;
											enemy.isHitInHead = true;
										}
											if (hit.collider.name.Contains("Enemy")) {
												enemy.decreaseHealth ();
											}
                                            if (enemy.GetHealth() <= 0)
                                            {
                                               
                                                // The kill counts toward checkcurrentKills, which is
                                                // compared with totalLevelEnemy below.
                                                checkcurrentKills++;

                                                // Body kills reduce normalKills only while it
                                                // exceeds headshotKill. Headshots reduce
                                                // headshotKill and normalKills together. Example:
                                                // with 5 normal and 2 headshot, one body kill shows
                                                // "1/5", then a headshot leaves 3 and 1 and shows
                                                // "2/5".
                                                if (normalKills - headshotKill > 0 && hit.collider.name.Contains("Body"))
                                                {
                                                    normalKills--;
                                                    TextMesh target = kill_text.GetComponent<TextMesh>();
                                                    target.text = (totalNormalKills - normalKills) + "/" + totalNormalKills;
                                                    enemy.isHitInBody = true;
                                                }

                                                if (hit.collider.name.Contains("Head"))
                                                {
                                                    if (headshotKill > 0)
                                                    {
                                                        headshotKill--;
                                                        normalKills--;
                                                        TextMesh target = kill_text.GetComponent<TextMesh>();
                                                        target.text = (totalNormalKills - normalKills) + "/" + totalNormalKills;
                                                    }
                                                    else if (normalKills > 0)
                                                    {
                                                        normalKills--;
                                                        TextMesh target = kill_text.GetComponent<TextMesh>();
                                                        target.text = (totalNormalKills - normalKills) + "/" + totalNormalKills;
                                                    }


                                                }
                                                // With a headshots-in-row target, each headshot kill
                                                // counts down. Any body kill fails the mission at
                                                // once.
                                                if (headshotsKillInRow > 0)
                                                {
                                                    if (hit.collider.name.Contains("Head"))
                                                    {
                                                        headshotsKillInRow--;

                                                        TextMesh target = kill_text.GetComponent<TextMesh>();
                                                        target.text = (totalNormalKills - headshotsKillInRow) + "/" + totalNormalKills;
                                                    }
                                                    else
                                                    {
                                                        gameOverDialog.SetTargetObjectiveText("Headshots in a row failed.");
                                                        GameConstants.isWrongKilled = true;
                                                        GameConstants.isMissionCompleted = false;
                                                        GameConstants.isTimeUp = false;
                                                        StartCoroutine(ShowMissionFailed());
                                                    }
                                                }

                                                // Sums every objective counter that is still
                                                // outstanding. Zero means this kill completed the
                                                // mission.
                                                int total = normalKills + headshotKill + headshotsKillInRow + jumpKill + jeepShots;
                                                if (total > 0 && !GameConstants.wasHeadShot)
                                                {
                                                    enemy.isHitInBody = true;
                                                    enemy.HitMe();
                                                }
                                                // The final kill disables firing and hides the pause
                                                // button. A slow-motion bullet then flies from the
                                                // nozzle to the hit collider, the enemy's walk
                                                // animation slows to 0.1 and the slow-bullet sound
                                                // plays. isSlowMotionBullet also stops DoDamage.
                                                if (total <= 0)
                                                {
                                                    isGameEnd = true;
                                                    scope.SetActive(false);
                                                    selectedCrosshair = crosshair;
                                                    GameConstants.islastBUllet = true;
                                                    GameConstants.isFireEnabled = false;
                                                    bulletSpeed = 0;
                                                    pauseButton.SetActive(false);

                                                    #region bullet_slow_motion_kill
                                                    GameObject bullet = (GameObject)Instantiate(prefab_bullet, nosel.position, nosel.rotation);
                                                    bullet.SetActive(true);
                                                    Bullet bulletScript = bullet.GetComponent<Bullet>();
                                                    bulletScript.setTargetObject(hit.collider.gameObject);
                                                    bulletScript.showCamera();
                                                    GameConstants.isSlowMotionBullet = true;
                                                    enemy.transform.GetChild(0).animation["Walk"].speed = 0.1f;
                                                    audio_slowBullet.PlayOneShot(sound_slowBullet);
                                                    #endregion //bullet_slow_motion_kill

                                                }
                                                else
                                                {
                                                    // A non-final headshot plays the same slow-motion
                                                    // bullet with isGameEnd false, then clears
                                                    // wasHeadShot so the next kill is judged fresh. A
                                                    // non-final body kill just plays a short blood
                                                    // effect and the hit reaction.
                                                    if (GameConstants.wasHeadShot) {
                                                        isGameEnd = false;
                                                        if (scope.activeSelf) {
                                                            scope.SetActive(false);
                                                        }
                                                        selectedCrosshair = crosshair;
                                                        GameConstants.isFireEnabled = false;
                                                        bulletSpeed = 0;

                                                        #region bullet_slow_motion_kill
                                                        GameObject bullet = (GameObject)Instantiate(prefab_bullet, nosel.position, nosel.rotation);
                                                        bullet.SetActive(true);
                                                        Bullet bulletScript = bullet.GetComponent<Bullet>();
                                                        bulletScript.setTargetObject(hit.collider.gameObject);
                                                        bulletScript.showCamera();
                                                        GameConstants.isSlowMotionBullet = true;
                                                        enemy.transform.GetChild(0).animation["Walk"].speed = 0.1f;
                                                        audio_slowBullet.PlayOneShot(sound_slowBullet);
                                                        #endregion //bullet_slow_motion_kill

                                                        GameConstants.wasHeadShot = false;
                                                    } else {
                                                        effectInstance = (GameObject)GameObject.Instantiate(Resources.Load("3D/BulletImpacts/Resources/effects/impactBlood"), hit.point, Quaternion.Euler(hit.normal));
                                                        effectInstance.transform.LookAt(nosel);
                                                        effectInstance.particleSystem.Play();
                                                        effectInstance.particleSystem.playbackSpeed = .04f;
                                                        Destroy(effectInstance, 1);
                                                        enemy.HitMe();
                                                        enemy.isHitInBody = true;
                                                    }
                                                    if (checkcurrentKills == checkTotalenemy)
                                                    {
                                                        UnityEngine.Debug.Log("Mission Fail");
                                                        GameConstants.isWrongKilled = true;
                                                        GameConstants.isMissionCompleted = false;
                                                        GameConstants.isTimeUp = false;
                                                        StartCoroutine(ShowMissionFailed());
                                                    }
                                                }
                                            }
										}
                                    }
								}
							}
						}
					}
				}
			}
		}
    }
    /// <summary>
    /// Ends a reload. It clears isReloading, refills the magazine to 30 for the M16, and either
    /// zooms back in when a reload interrupted the scope or re-enables the zoom button.
    /// </summary>
    public void ReloadCompleteEvent(int r)
    {
        isReloading = false;
        if (GameConstants.SelectedWeaponName == WeaponSelectionScript.WeaponType.M16.ToString()) {
            bulletsPerMagazine = 30;
        }
        if (isZoom) {
          zoomIn();
        } else
        	enableZoomButtonClick = true;
    }
	
    /// <summary>
    /// If a reload is pending it starts it, leaving the zoom button disabled. Otherwise it marks
    /// the zoom as fully off.
    /// </summary>
    public void ZoomOutCompleteEvent(int r)
    {
      
		if (isReloading) {
			Reload ();
		} else {
			enableZoomButtonClick = true;
			isZoom = false;
			
		}

    }
    /// <summary>
    /// Unscopes immediately by setting the field of view to 60, hiding the scope and showing the
    /// weapon's child objects again. A pending reload takes over from here. Otherwise zoom clicks
    /// are re-enabled and isZoom is cleared.
    /// </summary>
    private void zoomOut()
    {
        Camera.main.fieldOfView = 60;
        scope.SetActive(false);
        selectedCrosshair = crosshair;

        for (int i = 0; i < transform.childCount; i++) {
            transform.GetChild(i).gameObject.SetActive(true);
        }

        if (isReloading) {
			Reload ();
		}else
		{
			
        		enableZoomButtonClick = true;
				isZoom =false;
				
		}
    }
	/// <summary>
	/// Hides the weapon's child objects and shows the scope. It then tweens the field of view 37
	/// degrees narrower over 0.6 seconds, for example from 60 to 23, through UpdateFieldOfView.
	/// ZoomInCompleteEvent2 runs when the tween ends.
	/// </summary>
	public void ZoomInCompleteEvent()
	{
		for(int i=0; i<transform.childCount; i++) {
			transform.GetChild(i).gameObject.SetActive(false);
		}
       scope.SetActive(true);
        selectedCrosshair = crosshair2;
 iTween.ValueTo(gameObject, iTween.Hash("from", Camera.main.fieldOfView, "to", Camera.main.fieldOfView - 37, "time", 0.6, "onUpdate", "UpdateFieldOfView", "oncomplete", "ZoomInCompleteEvent2"));   
	}
    /// <summary>
    /// Called by name from the zoom tween's onUpdate with each interpolated value.
    /// </summary>
    public void UpdateFieldOfView(float view)
    {
        Camera.main.fieldOfView = view;
    }
    /// <summary>
    /// Called by name when the zoom tween completes. It re-enables zoom clicks and records the
    /// zoomed state.
    /// </summary>
    public void ZoomInCompleteEvent2()
    {
        enableZoomButtonClick = true;
        isZoom = true;
    }
    private void zoomIn()
    {
        ZoomInCompleteEvent();
    }
    /// <summary>
    /// Plays the Reload animation and the inspector reload clip, plus
    /// "Sound/&lt;weapon&gt;Reloading" on the reload source 0.15 seconds later. isReloading is
    /// cleared only when AnimationEventComplete receives "Reload".
    /// </summary>
    private void Reload()
    {
        animation.Play("Reload");
        audio.PlayOneShot(reloading);

		sound_reloadWeapon1 = (AudioClip) Resources.Load("Sound/" + GameConstants.SelectedWeaponName+"Reloading" , typeof(AudioClip));		
		audio_weaponReload.Stop();
		audio_weaponReload.clip = sound_reloadWeapon1;	
		audio_weaponReload.PlayDelayed(0.15f);
    }
    /// <summary>
    /// Handles a new press. Weapons other than the M16 toggle zoom from the zoom button when no
    /// transition or reload is running. The fire button or Space requests firing if any ammunition
    /// remains. A press elsewhere records the drag start in sx and sy.
    /// </summary>
    private void OnTouchDown(Vector2 touch)
    {
        if (GameConstants.SelectedWeaponName != "M16" && isInBounds(zoomButtonRect, touch) && enableZoomButtonClick && !isReloading)
        {
            isZoom = !isZoom;
            enableZoomButtonClick = false;
            if (isZoom) {
                zoomIn();
            }
            else
            {
                zoomOut();
            }

        }
        if (isInBounds(fireButtonRect, touch) ||Input.GetKey(KeyCode.Space)) {
            if (totalBullets + bulletsPerMagazine > 0) {
                isFiring = true;
				playerisfiring = true;
				
            }
        } else if (!isInBounds(fireButtonRect, touch) && !isInBounds(zoomButtonRect, touch)) {
            sx = touch.x;
            sy = touch.y;
        }
    }
    /// <summary>
    /// sx and sy hold the last touch position between OnTouchDown and OnTouchMoved calls.
    /// OnTouchMoved briefly reuses them for the delta.
    /// </summary>
    float sx, sy;
    float colorVar = 0.0f;
	public Enemy enemyScript3;
	/// <summary>
	/// Total enemy kills so far from shots and blasts. The mission fails when it reaches
	/// totalLevelEnemy before the objective is met.
	/// </summary>
	int checkcurrentKills;
	/// <summary>
	/// Ensure the delayed failure starts only once for civilian blasts and once for police blasts.
	/// </summary>
	bool called,calledPoliceDeath;
    /// <summary>
    /// Accumulated drag offsets, clamped to -190..370 horizontally and -330..110 vertically.
    /// </summary>
    private float maxOffsetX = 0;
    private float maxOffsetY = 0;
    /// <summary>
    /// Updates the crosshair for whatever lies under the centre ray, then turns the rig by the drag
    /// since the last call. A press held on the fire button keeps firing instead.
    /// </summary>
    private void OnTouchMoved(Vector2 touch)
    {
        
        if (scope.renderer.isVisible) selectedCrosshair = crosshair2;
        else selectedCrosshair = crosshair;
        if (Physics.Raycast(ray, out hit, Mathf.Infinity)) {
            if (hit.collider != null) {
                p = hit.collider.transform.parent;
                // Walks up from the hit collider's parent to the first ancestor tagged "Enemy".
                // The crosshair highlights only if that enemy is not already hit.
                while (p != null) {
                    if (p.tag == "Enemy") {
                        Enemy enemy1 = p.GetComponent<Enemy>();
                        if (!enemy1.isHit) {
                            selectedCrosshair = crosshair2;
                        }
                        break;
                    }
                    p = p.parent;
                }
                if (hit.collider.transform.root.tag == "vehicle") {
                    selectedCrosshair = crosshair3;
                }
            }
        }
        if (!isInBounds(fireButtonRect, touch) && !isInBounds(zoomButtonRect, touch))
        {
            // Converts the stored position into this frame's delta, then saves the new position at
            // the end for the next call.
            sx = touch.x - sx;
            sy = touch.y - sy;
            maxOffsetX += sx;
            maxOffsetY += sy;
            // At a field of view above 20, every 5 pixels of drag turns 1 degree, so 50 pixels
            // right adds 10 degrees of yaw. Below 20 it takes 10 pixels per degree. At exactly 20,
            // neither value changes. The default 60 minus the 37-degree zoom gives 23, which uses
            // the 5-pixel rate.
            if (Camera.main.fieldOfView > 20) {
                rotationX = transform.parent.parent.localEulerAngles.y + sx / 5.0f;
                rotationY += sy / 5.0f;
            } else if (Camera.main.fieldOfView < 20) {
                rotationX = transform.parent.parent.localEulerAngles.y + sx / 10.0f;
                rotationY += sy / 10.0f;
            }
            rotationY = Mathf.Clamp(rotationY, minY, MaxY); //80
            // Pitch is applied as -rotationY, so a positive rotationY, up to MaxY, tilts the view
            // upward.
            transform.parent.parent.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
            if (maxOffsetX < -190) {
                maxOffsetX = -190;
            } else if (maxOffsetX > 370) {
                maxOffsetX = 370;
            }
            if (maxOffsetY > 110) {
                maxOffsetY = 110;
            } else if (maxOffsetY < -330) {
                maxOffsetY = -330;
            }
            sx = touch.x;
            sy = touch.y;
        } else if (isInBounds(fireButtonRect, touch)) {
            isFiring = true;
			playerisfiring = true;

        }
    }

    private void OnTouchUp(Vector2 touch)
    {

    }
	
	/// <summary>
	/// Aims the nozzle at hitPoint and gives the bullet's rigidbody bulletSpeed along the nozzle's
	/// forward axis. The bullet is turned toward the shared hit field's point, not the hitPoint
	/// parameter.
	/// </summary>
	void SetWeaponPosition(GameObject bullet, Vector3 hitPoint, float bulletSpeed){
		nosel.LookAt (hitPoint);
		
		if (null != bullet){
			
			bullet.transform.LookAt(hit.point);
			
			bullet.rigidbody.velocity = nosel.TransformDirection(new Vector3(0, 0, bulletSpeed));
			
			}
	}

    /// <summary>
    /// Draws the HUD only during active play with no loading overlay. The crosshair is drawn only
    /// when unscoped, and the fire and zoom buttons are hidden while the objective shows. The zoom
    /// button is drawn only for weapons other than the M16.
    /// </summary>
    void OnGUI()
    {
        if (!LoadingBackground.activeSelf)
        {
            if (!GameConstants.isGamePaused && !GameConstants.isGameOver)
            {
                if (GameConstants.isFireEnabled && GameConstants.isGameStarted)
                {
                    if (!scope.activeSelf)
                        GUI.DrawTexture(crossHairRect, selectedCrosshair);
                    if (!GameConstants.isShowingObjective)
                    {
                       GUI.DrawTexture(fireButtonRect, fireButton);
                        if (GameConstants.SelectedWeaponName != "M16")
                        {
                            GUI.DrawTexture(zoomButtonRect, zoomButton);
                        }
                    }

                }
			}	
		}
    }
    /// <summary>
    /// Screen and touch positions have their origin at the bottom-left, while GUI Rects use the
    /// top-left. y is flipped before testing, so a touch at y = 50 on a 1080-pixel screen is tested
    /// at 1030.
    /// </summary>
    private bool isInBounds(Rect rect, Vector2 position)
    {
        Vector2 touchPos = new Vector2(position.x, Screen.height - position.y);
        return rect.Contains(touchPos);
    }

    /// <summary>
    /// Instantiates a copy of prefab_timer and gives its Timer component the requested duration.
    /// prefab_timer must already be assigned.
    /// </summary>
    private Timer CreateTimer(int delay_)
    {
        GameObject prefabTimer = (GameObject)Instantiate(prefab_timer, Vector3.zero, Quaternion.identity);
        Timer script = (Timer)prefabTimer.GetComponent("Timer");
        script.SetTimeDuration(delay_);
        return script;
    }
    private void PlayButtonSound()
    {
        audio.PlayOneShot(sound_buttonClick);
    }

    /// <summary>
    /// Ends the analytics session when the application quits.
    /// </summary>
    void OnApplicationQuit() {
        FlurryAgent.Instance.onEndSession();
    }
}
