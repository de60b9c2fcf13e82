/*
 * Drives a level's on-screen dialogs and pause flow. Start gives tagged light poles box colliders,
 * reads the current level's targets from the LevelSelection tables, hooks the DialogButton touch
 * events to the handlers below, and shows the objective dialog while iTween slides the police
 * objective panel in and back out. Pause freezes time with Time.timeScale 0 and sets the shared
 * GameConstants.isGamePaused flag, and Resume clears both. Begin, Resume, Restart and Main Menu
 * all set the time scale back to 1. Restart and Main Menu also call GameConstants.Reset before
 * loading a scene. The handlers use objects looked up in Start, so Start must run before any
 * button is tapped.
 */
using System;
using UnityEngine;

public class GUIcontrol : MonoBehaviour
{
    /// <summary>
    /// The same GameObject that carries pauseButton, kept so it can stay hidden until Begin is
    /// tapped.
    /// </summary>
    private GameObject pausedButton;
    public GameObject gamePauseDialog;
    public GameObject gameObjectiveDialog;
    public GameObject PoliceManControler;
    public GameObject PoliceMan;
    public GameObject policeManObjectiveDialog;
    public GameObject policeJeepObjectiveDialog;
    public GameObject healthDemageEffect;
    public GameObject scopeChild;
    public GameObject LoadingBackground;
    private DialogButton pauseButton;
    private DialogButton beginButton;
    private DialogButton resumeButton;
    private DialogButton restartButton;
    private DialogButton mainmenuBUtton;
    private TextMesh Kill_Text;
    public GameObject HeahShotText;
    /// <summary>
    /// These per-level targets are copied from the LevelSelection tables in Start.
    /// </summary>
    private int headshotKill;
    private int headshotsKillInRow;
    private int jumpKill;
    private int minutesTokill;
    private int secondsTokill;
    private int jeepShots;
    private int deersEscaped;
    private int ss;
    private int mm;
    private int totalNormalKills;
    public int normalKills;
    private bool timescaleForJeep;
    /// <summary>
    /// Start overwrites this with every object tagged LightPole, so values set in the Inspector are
    /// replaced.
    /// </summary>
    public GameObject[] lightPole;

    /// <summary>
    /// Holds only the collider most recently added in Start's loop.
    /// </summary>
    private BoxCollider cb;
    

    // for particular Level 
    private String[] policeManObjectiveText={
                                     "Go Enter into Terrorist  \nArea and kill 5 Terrorists",
                                    "Reach to Firing Point and \nkill 8 Terrorists",
                                    "Reach to Firing Point \nand kill 10 Terrorists",
                                    "Go Enter into Terrorists \nArea and kill 12 Terrorists",
                                    "Reach to Firing Point \nand kill 10 Terrorist",
                                    "Reach to Firing Point \nand kill 12 Terrorist",
                                    "Go Enter into Terrorist \nArea and kill 14 Terrorists",
                                    "Reach to Firing Point \nand kill 15 Gangster",
                                    "Reach to Firing Point \nand kill 15 Gangster",
                                    "Go Enter into Terrorist\n Area and kill 15 Gangster",
                                    "Reach to Firing Point \nand kill 16 Terrorists",
                                    "Reach to Firing Point \nand kill 18 Terrorist",
                                    "Reach to Firing Point \nand kill 20 Terrorists",
                                    "Reach to Firing Point \nand kill 25 Gangster",
                                    "Go Enter into Terrorist\n Area and kill 25 Terrorists"
                                    };
    private String[] policeJeepObjectiveText={
                                    "Go Reach to crime scene \t\nand find all the Criminals ",
                                    "Go Reach to crime scene \t\nand find all the Thieves",
                                    "Go Reach to crime scene \t\nand Search Bad Guys",
                                    "Go Reach to crime scene \t\nand find all the Murderers",
                                    "Go Reach to crime scene \t\nand Search All the Terrorists",
                                    "Go Reach to crime scene \t\nand Finish All the Terrorists",
                                    "Go Reach to crime scene \t\nand Find the Prisoners",
                                    "Go Reach to crime scene \t\nand find whole Gangsters Squad",
                                    "Go Reach to crime scene \t\nand Rescue whole city",
                                    "Go Reach to crime scene \t\nand Finish All Gangsters",

                                    };
    /// <summary>
    /// When PoliceMan is active, these short texts go on the objective bar and the pause dialog.
    /// </summary>
    private String smallJeepObjTxt ="Go To Crime Scene";
    private String smallManObjTxt="Find Criminals";
    private void Start()
	{
        // FindGameObjectsWithTag returns an empty array when no object has the tag, and then the
        // loop adds nothing.
        lightPole = GameObject.FindGameObjectsWithTag("LightPole");
        for (int i = 0; i < lightPole.Length; i++)
        {
            // A new BoxCollider is added each time Start runs. Its X and Y size and center are
            // kept, while its Z depth and Z center are replaced with fixed values.
            cb = lightPole[i].AddComponent("BoxCollider") as BoxCollider;
            cb.size = new Vector3(cb.size.x, cb.size.y, 0.2414495f);
            cb.center = new Vector3(cb.center.x, cb.center.y, 0.1207657f);
        }

        // levelNo counts from 1, so level 1 reads index 0. A levelNo of 0, or one past the end of
        // a table, throws IndexOutOfRangeException.
        normalKills = LevelSelection.normalKill[GameConstants.levelNo - 1];
		headshotKill = LevelSelection.headshotKill[GameConstants.levelNo - 1];
		headshotsKillInRow = LevelSelection.headshotRowKill[GameConstants.levelNo - 1];
		jumpKill = LevelSelection.jumpKill[GameConstants.levelNo - 1];
        minutesTokill = LevelSelection.minutesToKill[GameConstants.levelNo - 1];
		secondsTokill = LevelSelection.secondsToKill[GameConstants.levelNo - 1];
		deersEscaped = 0;
        GameConstants.currentObjectiveText = string.Empty;
		GameConstants.currentObjectivePrice = LevelSelection.missionPrice[GameConstants.levelNo - 1];
		ss = LevelSelection.timeSeconds[GameConstants.levelNo - 1];
		mm = LevelSelection.timeMinutes[GameConstants.levelNo - 1];
		
		// Takes the first positive count in the order normal, headshot, headshot-in-row, jump. For
		// example, normal 0 and headshot 3 gives 3. If the first three are all 0 or less, jumpKill
		// is used as it stands.
		if (normalKills > 0)
		{
			totalNormalKills = normalKills;
		}
		else
		{
			if (headshotKill > 0)
			{
				totalNormalKills = headshotKill;
			}
			else
			{
				if (headshotsKillInRow > 0)
				{
					totalNormalKills = headshotsKillInRow;
				}
				else
				{
					totalNormalKills = jumpKill;
				}
			}
		}
        // GameConstants fields are static and outlive scene reloads, so the pause flag is cleared
        // here.
        GameConstants.isGamePaused = false;
        healthDemageEffect.SetActive(false);
        scopeChild.SetActive(false);
        LoadingBackground.SetActive(false);
        // Only the renderer is disabled, so the headshot text object stays active and can be shown
        // again by enabling it.
        HeahShotText.transform.GetComponent<MeshRenderer>().enabled = false;

        // GameObject.Find skips inactive objects, so the pause button must be found and hooked
        // before it is deactivated two lines later. A missing name makes GetComponent throw
        // NullReferenceException.
        this.pauseButton = GameObject.Find("PauseButton").GetComponent<DialogButton>();
        this.pauseButton.TouchDown_Click_Event += this.PauseButton_OnClick;
        pausedButton = GameObject.Find("PauseButton");
        pausedButton.SetActive(false);

        this.beginButton = GameObject.Find("begin_button").GetComponent<DialogButton>();
        this.beginButton.TouchDown_Click_Event += this.BeginButton_OnClick;

        this.resumeButton = GameObject.Find("pause_resume_button").GetComponent<DialogButton>();
        this.resumeButton.TouchDown_Click_Event += this.ResumeButton_OnClick;

        this.restartButton = GameObject.Find("pause_restart_button").GetComponent<DialogButton>();
        this.restartButton.TouchDown_Click_Event += this.RestartButton_OnClick;

        this.mainmenuBUtton = GameObject.Find("pause_quit_button").GetComponent<DialogButton>();
        this.mainmenuBUtton.TouchDown_Click_Event += this.MainMenuBUtton_OnClick;
        

        // Adding string.Empty turns the numeric price into the label's text.
        GameObject.Find("text_reward").GetComponent<TextMesh>().text = GameConstants.currentObjectivePrice + string.Empty;
        // GameObject.Find only sees active objects, so these lookups depend on the text objects
        // being active when Start runs.
        if (PoliceMan.activeSelf)
        {
            GameObject.Find("pause_objective_text").GetComponent<TextMesh>().text = smallManObjTxt;
            GameObject.Find("ObjectiveTextOnBar").GetComponent<TextMesh>().text = smallManObjTxt;
            GameObject.Find("objective_text").GetComponent<TextMesh>().text = string.Empty;

        }
        
    
		
		gamePauseDialog.SetActive(false);
		gameObjectiveDialog.SetActive(true);
        

        // The text is picked by levelNo - 1 from fifteen entries, so a level above 15 throws.
        policeManObjectiveDialog.transform.GetChild(0).GetComponent<TextMesh>().text = policeManObjectiveText[(GameConstants.levelNo - 1)];
        // The first tween slides the panel to local x -0.4 over 1.5 s. The second tween's 2 s
        // delay counts from this call, so it starts 0.5 s after the slide-in ends and moves the
        // panel to x -20 over 2 s.
        iTween.MoveTo(policeManObjectiveDialog, iTween.Hash("x", -0.4, "islocal", true, "easetype", iTween.EaseType.easeInBack, "time", 1.5f));
        iTween.MoveTo(policeManObjectiveDialog, iTween.Hash("x", -20, "islocal", true, "easetype", iTween.EaseType.easeInElastic, "time", 2f, "delay", 2));

		
    }

    private void Update()
	{
		// A looping punch on the begin button is issued on every frame while the objective dialog
		// is active, and it stops being issued once Begin hides the dialog.
		if (gameObjectiveDialog.activeSelf)
		{
			iTween.PunchPosition(beginButton.gameObject, iTween.Hash("x", 0.5f, "time", 1, "delay", 0.4f, "looptype", "loop", "easetype", iTween.EaseType.easeOutQuad));
		}
	}

    /// <summary>
    /// With PoliceMan active, this waits 3 s, slides the objective panel out, waits 1.5 s, then
    /// enables the controller and the pause button. Otherwise it only waits 3 s. WaitForSeconds
    /// uses scaled time, so it stalls while timeScale is 0.
    /// </summary>
    private System.Collections.IEnumerator startAnyPoliceController()
	{
		if (PoliceMan.activeSelf)
		{
            yield return new WaitForSeconds(3f);
            iTween.MoveTo(policeManObjectiveDialog, iTween.Hash("x", -20f, "islocal", true, "easetype", iTween.EaseType.easeInBack));
            yield return new WaitForSeconds(1.5f);
            PoliceManControler.SetActive(true);
            pausedButton.SetActive(true);

        }
		else
		{
			yield return new WaitForSeconds(3);
		}
		
    }

    public void PauseButton_OnClick(GameObject Sender)
	{
		// Taps are ignored when the game is already paused or over, so a pause is never applied
		// twice.
		if (!GameConstants.isGamePaused && !GameConstants.isGameOver)
		{
			// With timeScale at 0, scaled time and physics stop, while Update keeps running so the
			// dialog stays responsive.
			Time.timeScale = 0;
			GameConstants.isGamePaused = true;
            // The controller's first child is hidden while paused and shown again by Resume.
            // GetChild(0) throws if the controller has no children.
            PoliceManControler.transform.GetChild(0).gameObject.SetActive(false);
			gamePauseDialog.SetActive(true);
			if (PoliceMan.activeSelf)
			{
                GameObject.Find("pause_objective_text").GetComponent<TextMesh>().text = smallManObjTxt;

			}
		}
    }

    public void BeginButton_OnClick(GameObject Sender)
	{
		// Begin sets the time scale but leaves isGamePaused unchanged.
		Time.timeScale = 1f;
		pausedButton.SetActive(true);
		gameObjectiveDialog.SetActive(false);
		
		if (PoliceMan.activeSelf)
		{
                PoliceManControler.SetActive(true);
		}
    }

    public void ResumeButton_OnClick(GameObject Sender)
	{
		Time.timeScale = 1f;
		GameConstants.isGamePaused = false;
        PoliceManControler.transform.GetChild(0).gameObject.SetActive(true);
        gamePauseDialog.SetActive(false);
    }

    public void RestartButton_OnClick(GameObject Sender)
	{
        // The loading background is shown before the scene load. timeScale is global and survives
        // scene loads, so it is set back to 1 first, and the shared game state is reset before the
        // same scene is reloaded.
        LoadingBackground.SetActive(true);
		Time.timeScale = 1f;
		GameConstants.Reset();
        Application.LoadLevel(Application.loadedLevel);
    }

    public void MainMenuBUtton_OnClick(GameObject Sender)
	{
        // Does the same as Restart, but loads the scene named MainMenu.
        LoadingBackground.SetActive(true);
		Time.timeScale = 1f;
		GameConstants.Reset();
        Application.LoadLevel("MainMenu");
    }
}
