using UnityEngine;
using System.Collections;

//This class handles all the game play scripts
public class GameManager : MonoBehaviour {

	//static variable of the manager script
	public static GameManager mstatic_gameManager;

	//static manages variables applied from this script...
	//InGame Controls
	public GameObject mg_tiltControl;
	public GameObject mg_steerControl;
	public GameObject mg_btnControl;
	//player car
	public GameObject mg_playerCar;	
	//In game Menu UI's
	public GameObject mg_pausePage;
	public GameObject mg_playArea;
	public GameObject mg_arrow;
	public GameObject mg_levelSelected;
	public GameObject mg_levelDetector;
	public GameObject mg_carChosen;
	//Make sure check point count is similar to total number of check pots in the level
	public float mf_CheckPoints;
	public float mf_collectedChck;
	//Timer variables
	float mf_timerLevel;
	float mf_min;
	float mf_retryTime;
	//all variables to private aside a list
	bool mb_timerSet = false;
	bool mb_showDirection = false;
	//if level is "Traffic Mode", timer will be used
	private GUIText mtext_timer;
	Transform mt_latestPosi;
	Transform mt_driveDirection;
	
	//This iwll count the collected check points(get daimonds)
	float mf_daimondScore;
	float mf_daimondCount;
	public GUIText mtext_dCount;

	//Game play MPGUIs
	public GameObject mg_timerUIDisplay;
	public GameObject mg_levelNotUI;

	//levelWin/Fail Pages
	public UIparent mscript_levelWinUI;
	public UIparent mscript_levelFailUI;

	//Level Parent Selected
	public GameObject mg_levelParent;
	Renderer mrend_arrow;
	public Transform mt_iniPosi;
	int mi_nextLvl;
	public Vector3 mv_retryPosi;
	public GameObject[] mg_carArray;

	//Scripts for in game tutorial
	public GUITexture mgui_tuts;
	public LevelLockManager _locks;

	//function object setting the static in the class
	void OnEnable(){ if(mstatic_gameManager == null) mstatic_gameManager = this; }
	void OnDisable(){ if(mstatic_gameManager != null) mstatic_gameManager = null; 	}
			                    

	void Awake ()
	{
		// The saved car number indexes mg_carArray directly, so it must be between 0 and the array
		// length minus one, or Awake throws before anything else is set up.
		mg_playerCar = mg_carArray[StaticVariables.sv_carSelectedNumber];
		//Instantiate the Player car in a fixed position and keep the instance
		mg_playerCar = (GameObject)Instantiate(mg_playerCar, mt_iniPosi.position, Quaternion.identity);

		//Find the PausePage Game object which has the tag PausePage
		mg_pausePage = GameObject.FindGameObjectWithTag ("PausePage").gameObject;

		//Find the PlayArea parent which has all buttons aside pause page....
		mg_playArea = GameObject.FindGameObjectWithTag ("PlayAreaUI").gameObject;

		//There is an object with Arrow Icon, to identify the player of his destination
		mg_arrow = GameObject.FindGameObjectWithTag ("ArrowDirection").gameObject;

		//At the start the arrow should not show....
		mrend_arrow = mg_arrow.GetComponent<Renderer>();
		// The arrow stays hidden during free roaming and only becomes visible once SetTimerInLevel
		// starts a level run.
		mrend_arrow.enabled = false;
	}

	//Initialisation; 
	void Start ()
	{
		//for Traffic mode find the timer text and hide the timer display until a level starts
		if(StaticVariables.sv_gameModeSelected == "Traffic")
		{
			// Only Traffic mode looks up the "Timer" object, so Update's timer text relies on this
			// mode having a tagged Timer object in the scene.
			mtext_timer=GameObject.FindGameObjectWithTag("Timer").guiText;
			mg_timerUIDisplay.SetActive(false);
		}

		//Find player car with tag; assign the script attached with that gameobject
		mg_carChosen = GameObject.FindGameObjectWithTag("Player").gameObject;

		//set Pause page offscreen with gui texture
		mg_pausePage.SetActive(false);

		//set timer to false
		mb_timerSet = false;

		//Initialise All controls
		Controls();

		//check if tutorial has been seen, if not the player will see the tutorial ....
		if(!StaticVariables.sv_tutorialSeen)
		{	
			ShowTutorial();
		}
		else
		{
			//Assign control as set by the player in the "Settings menu"
			ControlAssign();	
		}
		// BackToGame calls _locks.SetLocks, so a LevelLockManager must sit on the same GameObject
		// as this script.
		_locks = gameObject.GetComponent<LevelLockManager>();

	}
	
	// Update is called once per frame; Every frame
	void Update () {
		//if Timer is set in the level then only proceed
		if(mb_timerSet)
		{
			//Check if the player has won or failed the Level, check this first,,, 
			//also failed becasue before showing Win-Fail page the script should stop and let the Win-Fail page finish it's course of check and set it "true"
			//.... all of this happens in the levelWin/Fail scripts
			if(!StaticVariables.sv_levelComplete || StaticVariables.sv_levelFailed)
			{
				// The countdown runs on Time.deltaTime, so it freezes while PauseGame holds
				// timeScale at 0.
				mf_timerLevel -= Time.deltaTime;

				// levelFail clears mb_timerSet, so the countdown stops after the first frame at or
				// below zero.
				if(mf_timerLevel <=0)
				{
					levelFail();
				}
				else
				{
					// For example, 75.4 seconds left gives 1 minute and 15 whole seconds, which prints
					// as "1:15".
					float mf_min = Mathf.Floor(mf_timerLevel/60);
					float mf_sec = Mathf.Floor(mf_timerLevel%60);
					
					mtext_timer.text = string.Format("{0:0}:{1:00}", mf_min, mf_sec);
				}
			}
		}
		
		//the arrow turns once PointDirection has given it a target
		if(mb_showDirection && mt_driveDirection != null)
		{
			//Find the quaternion between the arrow and the destination...
			Quaternion lookRotation = Quaternion.LookRotation((mt_driveDirection.position - mg_arrow.transform.position));
			//change player/camera rotation to show up in direction of the level exit
			mg_arrow.transform.rotation = Quaternion.Slerp(mg_arrow.transform.rotation, lookRotation, Time.deltaTime*25);
		}


		// Tapping inside the tutorial image hides it before the 15 second delay is up and assigns
		// the player's chosen controls.
		if (Input.GetMouseButtonDown(0)) 
		{
			if(mgui_tuts.enabled)
			{
				if(mgui_tuts.GetScreenRect().Contains(Input.mousePosition))
				{mgui_tuts.enabled = false; StopCoroutine("RemoveTutorial");
					ControlAssign();
				}
			}
		}
	}

	/// <summary>
	/// Looks up the three control objects by tag and switches them all off. It has to run before
	/// ControlAssign, which uses these references.
	/// </summary>
	public void Controls()
	{
		mg_btnControl = GameObject.FindGameObjectWithTag("Button");
		mg_tiltControl = GameObject.FindGameObjectWithTag("Tilt");
		mg_steerControl = GameObject.FindGameObjectWithTag("Steer");

		//All controls should be set to false in the beginning, used normal to set scripts on the component object
		mg_btnControl.SetActive(false);
		mg_tiltControl.SetActive(false);
		mg_steerControl.SetActive(false);
	}

	/// <summary>
	/// Exactly one control set ends up active, with tilt first, then steering, then buttons. If
	/// none of the three flags is set, all controls stay off.
	/// </summary>
	public void ControlAssign()
	{
		//All controls should be set to false in the beginning, used normal to set scripts on the component object
		mg_tiltControl.SetActive(false);
		mg_steerControl.SetActive(false);
		mg_btnControl.SetActive(false);
		
		if(StaticVariables.sv_tiltControl)
		{
			mg_tiltControl.SetActive(true);
			mg_steerControl.SetActive(false);
			mg_btnControl.SetActive(false);
			
		}
		else if(StaticVariables.sv_steeringControl)
		{
			mg_tiltControl.SetActive(false);
			mg_steerControl.SetActive(true);
			mg_btnControl.SetActive(false);
		}
		else if(StaticVariables.sv_btnController)
		{
			mg_tiltControl.SetActive(false);
			mg_steerControl.SetActive(false);
			mg_btnControl.SetActive(true);			
		}

		// ControlEnabled is notified only when its static instance exists, so this is skipped when
		// it is not enabled.
		if(ControlEnabled.mstatic_controls != null)
		{
			ControlEnabled.mstatic_controls.Controls();
		}
	}

	//if the script finds more than one check point it will set it to the latest check point reached 
	public void SetStartPosition (Transform _startPosi)
	{
		mt_latestPosi = _startPosi;
	}

	//When one checkpoint is reached
	public void CheckPointsCount()
	{
		//Everytime this method is accessed the script will count 1, this applies to the levels with multiple checkpoints and retries
		mf_collectedChck ++;
		
		//if the total check point count which is assigned from the inspector, reaches;
		if(mf_collectedChck >= mf_CheckPoints && !StaticVariables.sv_levelFailed )
		{
			//Assign the win page on the UIscreen and other stuffs as is implemented in the methof
			LevelWinPage();
		}
		
	}

	//From the level detector  the script is used to Check if the cars within the time mentioned as the f_setTime
	public void SetTimerInLevel(float f_setTime, Transform _startPosi)
	{
		//reset the collected checkpoint count
		mf_collectedChck = 0;

		//Make the object deactivate parent of all level objects...
		mg_levelParent.SetActive(false);
		//arrow renderer meaning renderer pn the gameobject to show up
		mrend_arrow.enabled = true;
		//for level selected the player will be shown a direction in 3d game world, with a golden arrow
		mb_showDirection = true;
		//before retry the level should be set off of the entered collider type script
		mg_levelDetector.SetActive(false);
		//hide the level UI from the screen
		mg_levelNotUI.SetActive(false);
		//start the time ddisplayed in game
		mg_timerUIDisplay.SetActive(true);
		//get a transform of the start point of the level, to send the player to when he retries....
		mt_latestPosi = _startPosi;
		//assign the time to the private script variables
		mf_timerLevel = f_setTime;
		//assign retry time to be the same as a proper set time
		mf_retryTime = f_setTime;
		//timer has been set
		mb_timerSet = true;
	}

	//this method will be accessed when the player gets to any checkpoints (would be only one in the "freeroaam mode")
	public void LevelWinPage()
	{
		//level win..
		StaticVariables.sv_levelComplete = true;
		//timer not being shown now...
		mg_timerUIDisplay.SetActive(false);
		//play area stop being shown
		mg_playArea.SetActive(false);
		//Stop the car for some time....
		mg_playerCar.rigidbody.velocity = Vector3.zero;
		//LevelWin page is shown on the screen
		mscript_levelWinUI.MoveInGUI();
		//timer being stopped
		mb_timerSet = false;

		// The next level is read from the characters after the first five of the level name, so
		// those must be a plain integer or int.Parse throws. For example, "Level3" unlocks 4. The
		// saved value is only ever raised, never lowered.
		if(!StaticVariables.sv_levelTypeStunt)
		{ 
			///string get the right name of the level set in the ui, get the proper number for the value and incress it by 1
			string lvl = StaticVariables.sv_levelName.Substring(5);
			int mi_lvl = int.Parse(lvl);
			mi_nextLvl = mi_lvl+1;

			//if the saved value in the prefs is less than the next level then unlock it
			if(PlayerPrefs.GetInt(GameSaveData.prefs_unlockedLevels) < mi_nextLvl)
			{
				PlayerPrefs.SetInt(GameSaveData.prefs_unlockedLevels, mi_nextLvl);
			}
		}
		print("LevelComplete");

		//Win clip sound comes in a point for a second...
		AudioSource.PlayClipAtPoint(SoundsManager._instance._levelWin, Vector3.zero);

		//Only for certain levels
		if(StaticVariables.sv_rateNow) 
		{ 	RateGame();
		}

		// Both the Invoke call and levelCompleteAdd refer to the method by its name as a string,
		// so renaming the method breaks the call silently.
		Invoke("levelCompleteAdd", 0.4f);
	}

	//when the timer ends and player didn't make it at all...
	public void levelFail()
	{
		//this script is only been invoked ones, if the player confronts a situation agian and the level is failed
		//then the script is not running any more....
		if(StaticVariables.sv_levelFailed) return;
		//mark the level as failed
		StaticVariables.sv_levelFailed = true;
		//Display timer GUI off from the screen, special component for Big traffic mode
		mg_timerUIDisplay.SetActive(false);
		//"pause(ButtonArea" or gameUI button area off from the screen
		mg_playArea.SetActive(false);
		//Showing the level fail on the screen, too
		mscript_levelFailUI.MoveInGUI();
		//is set to false so that it doesn't occur again...
		mb_timerSet = false;
		print("LevelFail");
	
		AudioSource.PlayClipAtPoint(SoundsManager._instance._levelFail, Vector3.zero);

		//Run the level fail page actions after a short delay
		Invoke("levelfailAdd", 0.4f);
	}
	
	/// <summary>
	/// These run the win or fail page actions only when the gameConfigs instance is present.
	/// </summary>
	void levelCompleteAdd()
	{
		if(  gameConfigs.mee ){ gameConfigs.mee.runActions( gameConfigs.LEVELCOMPLETE_page );}
	}
	void levelfailAdd()
	{
		if(  gameConfigs.mee ){ gameConfigs.mee.runActions( gameConfigs.LEVELFAIL_page );}
	}


	//Move the car back to the latest checkpoint reached
	public void RetryFromCheckPoint()
	{
		// This does nothing until a start position has been set by SetTimerInLevel or
		// SetStartPosition.
		if(mt_latestPosi != null)
		{
			//Assign the car to the position....
			mg_carChosen.transform.position = new Vector3(mt_latestPosi.position.x, mt_latestPosi.position.y, mt_latestPosi.position.z);
			//Make the car to stop.... so that physics don't apply...
			mg_carChosen.rigidbody.velocity = Vector3.zero;
		}

	}
	
	/// <summary>
	/// Setting timeScale to 0 also stops the level countdown. ResumeGame must restore it to 1.
	/// </summary>
	public void PauseGame()
	{
		//True for the level start UI Activtor prefab gameobject
		mg_pausePage.SetActive(true);
		//But if you happen to press the pause button, sure to diable the playarea UI...
		//so the use can't use any items, even though the page shows up offscreen...
		mg_playArea.SetActive(false);
	
		//Stop the game...
		Time.timeScale = 0f;
	}
	
	public void ResumeGame()
	{
		//for the level start UI Activtor prefab gameobject to run again	
		mg_pausePage.SetActive(false);
		//playarea UI Activator prefab gameobject to run again	
		mg_playArea.SetActive(true);
		//Start the game at its own time scale...
		Time.timeScale = 1f;

	}
	
	/// <summary>
	/// Each diamond adds 5000 to the running score, and the whole running score is then added to
	/// the saved total. The first diamond adds 5000, the second adds 10000, so the saved total
	/// grows to 15000.
	/// </summary>
	public void DaimondScore()
	{
		mf_daimondScore += 5000;
		print ("Daimond Score: "+mf_daimondScore);
		mf_daimondCount ++;
		mtext_dCount.text = ""+mf_daimondCount;
		PlayerPrefs.SetFloat(GameSaveData.prefs_score, PlayerPrefs.GetFloat(GameSaveData.prefs_score) + mf_daimondScore);

		//Only when any legend or good score achievements are NOT "COMPETED"
		if(!StaticVariables.sv_noviceTH || !StaticVariables.sv_mediocreTH)
		{
			//this methods between AchievementHandler, will call all the scripted methods on the global scale
			AchievementHandler.mscript_achievements.DaimondAchievements(PlayerPrefs.GetFloat(GameSaveData.prefs_score));
		}

		//legend achievement once 35 daimonds are collected
		if(mf_daimondCount == 35 && PlayerPrefs.GetInt(GameSaveData.prefs_legend) != 35)
		{
			print ("Legendry Daimond achieved");
			PlayerPrefs.SetInt(GameSaveData.prefs_legend, 35);
		}
	}

	//Leave the current level and return to free driving
	public void BackToGame()
	{
		//Stop showing the direction arrow
		mrend_arrow.enabled = false;
		//for level selected the player will be shown a direction in 3d game world, with a golden arrow
		mb_showDirection = false;
		//get the player position beofre the level starts; everytime the button is clicked not the first time 
		//need to store it the level start position...
		mv_retryPosi = mg_playerCar.transform.position;
		//Active the parent gameobject back in game....
		mg_levelParent.SetActive(true);
		//level won/failed is not checked ..
		StaticVariables.sv_levelFailed = false;
		//checked moved
		StaticVariables.sv_levelComplete = false;
		//reset the checkpoints
		CheckPointManager.mscript_chckpnt.CheckPointControl(1);
		//Level fail page is not visible on the screen now
		mscript_levelFailUI.MoveOutGUI();
		//Level win page is not visible on the screen now
		mscript_levelWinUI.MoveOutGUI();
		//play area buttons are shown again
		mg_playArea.SetActive(true);
		//level UI shown again...
		mg_levelNotUI.SetActive(true);
		//timer also not shown on the screen update
		mg_timerUIDisplay.SetActive(false);
		//Level detector enabled again
		mg_levelDetector.SetActive(true);
		//Warehouselvl1 inactive in the scene again...
		mg_levelSelected.SetActive(false);
		//Set the locks again , only the ones unlocked
		_locks.SetLocks();
	}

	/// <summary>
	/// This records which level and which detector BackToGame and SetTimerInLevel will later switch
	/// on and off.
	/// </summary>
	public void LevelInfo(GameObject levelDetector, GameObject level)
	{
		mg_levelSelected = level;
		mg_levelDetector = levelDetector;
	}

	/// <summary>
	/// RetryTimer needs mt_latestPosi to be set already. It moves that transform itself to the
	/// retry position before passing it on to SetTimerInLevel.
	/// </summary>
	public void RetryTimer()
	{
		print("Retry Checkpoint");
		//set checkpoint count to 0 everytime you hit the retry button...
		mf_collectedChck = 0;
		//so that when player enters the level, the script detects it
		StaticVariables.sv_levelFailed = false; 
		//checked
		StaticVariables.sv_levelComplete = false;
		//Script for Gui moves the page out of the screen...
		mscript_levelFailUI.MoveOutGUI();
		//Script for Gui moves the page out of the screen...
		mscript_levelWinUI.MoveOutGUI();
		//reset the checkpoint looping.... cause it could occur again in certain levels..., 
		//even if the player hit it before... be able to collect it anyway it misses it
		CheckPointManager.mscript_chckpnt.CheckPointControl(1);
		//where you started will be the transform you retry have standed on. mv_retryPosi for the car start
		mt_latestPosi.transform.position = new Vector3(mv_retryPosi.x, mv_retryPosi.y, mv_retryPosi.z);
		//move the car back to the level start
		mg_carChosen.transform.position = new Vector3(mv_retryPosi.x, mv_retryPosi.y, mv_retryPosi.z);
		mg_carChosen.rigidbody.velocity = Vector3.zero;
		//Set timer in level will set the time of the level for the timer...
		// give it the time of the level and the position of the level....
		SetTimerInLevel(mf_retryTime, mt_latestPosi);
		//level countdown that shows level type...
		mg_levelNotUI.SetActive(false);
		//play area buttons are shown again
		mg_playArea.SetActive(true);
		// SetTimerInLevel resets the collected count, timer and flags again. The lines after it
		// only restore the UI.
		mg_timerUIDisplay.SetActive(true);
	}

	public void RateGame()
	{
		//ask until the player has rated the game
		if(PlayerPrefs.GetInt("RateMeShow") == 0)
		{
			MobileNativeDialog dialog = new MobileNativeDialog("Rate This Game", "Do you want to rate this game?");
			dialog.OnComplete += OnRateDialogClose;
		}
	}

	//=================native popup for rating the game================
	void OnRateDialogClose(MNDialogResult result)
	{
		switch(result)
		{
		case MNDialogResult.YES:
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.carsgame&hl=en");   //open play store
			PlayerPrefs.SetInt("RateMeShow",1);
			break;
		case MNDialogResult.NO:
			break;
		}
	}

	public void PointDirection(Transform goDirection)
	{
		mt_driveDirection = goDirection;
		mb_showDirection = true;
	}

	public void ShowTutorial()
	{		//Enable the renderer of the bool is not tutorial seen...
		mgui_tuts.enabled = true;
		//make it we don't ever show this again...
		StaticVariables.sv_tutorialSeen = true;
		//Show tutorial untill; started by name so that a tap can stop it
		StartCoroutine("RemoveTutorial", 15f);
	}

	/// <summary>
	/// If the tap in Update has not closed the tutorial first, it is removed after the delay, which
	/// is 15 seconds from ShowTutorial.
	/// </summary>
	IEnumerator RemoveTutorial(float _delay)
	{
		yield return new WaitForSeconds(_delay);

		//Remove the UI after some good time to let the player know everything....
		mgui_tuts.enabled = false;
		ControlAssign();
	}
}


/// <summary>
/// These strings are PlayerPrefs keys, so changing any of them orphans the progress already saved
/// under the old key.
/// </summary>
public static class GameSaveData
{	//Basic Scores..
	public static string prefs_score ="z1";
	//Unlocked levels
	public static string prefs_unlockedLevels ="z2";
	//Unlocked cars
	public static string prefs_unlockedCars ="z3";
	//String name for the city that has been driven
	public static string prefs_driven ="HOME";
	//String name for the legend
	public static string prefs_legend = "poor";
	
	//String name for the latest check point
	public static string prefs_chckPoint ="none";
	
	//string for the cars
	public static string prefs_v1 ="c1";
	public static string prefs_v2 ="c2";
	public static string prefs_v3 ="c3";
	public static string prefs_v4 ="c4";
	public static string prefs_v5 ="c5";
	public static string prefs_v6 ="c6";
	public static string prefs_v7 ="c7";
	public static string prefs_v8 ="c8";
	public static string prefs_v9 ="c9";
	public static string prefs_v10 ="c10";
	
	
	
}
