/*
 * Runs one driving level: start-up, win, fail, pause, resume, retry and leaving. Awake finds the
 * car and the pause and play-area UI by tag. Start hides the pop-ups, turns on a single control
 * scheme and records the car's starting pose. For stunt scenes it also turns the scene name into a
 * level number. LevelWinPage and LevelFail stop the car, hide the play area, play a sound and
 * schedule an ad-page action after 0.4 seconds. The retry methods clear both the local flags and
 * the StaticVariables flags and put the car back.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
	/// <summary>
	/// Set in OnEnable only when the field is empty, so the first enabled instance keeps it.
	/// OnDisable sets it back to null.
	/// </summary>
	public static LevelManager mscript_levelManager;
	//Control GameObjects
	private GameObject mg_tiltControl;
	private GameObject mg_steerControl;
	private GameObject mg_btnControl;

	//Player
	private GameObject mg_playerCar;
	//PausePage
	private GameObject mg_pausePage;
	//Play Area
	private GameObject mg_playArea;

	//LevelCondition
	public bool mb_failed = false;
	public bool mb_win = false;

	public UIparent mscript_levelWinUI;
	public UIparent mscript_levelFailUI;

	public GameObject levelFailUI;
	public GameObject rateMeUI;
	public GameObject rateMeClose;
	//Player Retry Position
	private Vector3 mv_retryPosi;
	private Vector3 mv_startPosi;
	//Player Retry Rotation
	private Quaternion mq_retryRot;
	private Quaternion mq_startRot;

	//Level Number
	private string ms_currentLvl;
	/// <summary>
	/// This stays 0 for non-stunt levels, so a win there never raises the saved unlock count.
	/// </summary>
	private int mi_nextLvl;

	//Rate Video Show
	public static int RateMeCount;

	private void OnEnable ()
	{
		if(mscript_levelManager==null)
		{
			mscript_levelManager = this;
		}
	}

	private void OnDisable ()
	{
		if(mscript_levelManager!=null)
		{
			mscript_levelManager =null;
		}
	}

	void Awake()
	{
		// Steering is forced on at every level load, before ControlAssign runs. A tilt setting
		// still takes priority over it.
		StaticVariables.sv_steeringControl = true;
		//Player
		mg_playerCar = GameObject.FindGameObjectWithTag("Player").gameObject;
		mg_pausePage = GameObject.FindGameObjectWithTag("PausePage").gameObject;
		mg_playArea = GameObject.FindGameObjectWithTag("PlayAreaUI").gameObject;
	}

	// Use this for initialization
	void Start ()
	{
        rateMeUI.SetActive(false);
		mg_pausePage.SetActive(false);
		//Level Conditions
		mb_failed = false;
		mb_win = false;

		//Controls
		Controls ();
		// ControlAssign uses the three objects that Controls has just looked up, so it must be
		// called after Controls.
		ControlAssign ();

		//Level Variables Set
		SetStartPosition();

		if(StaticVariables.sv_levelTypeStunt)
		{

			// The scene name must be one of these six. Otherwise ms_currentLvl stays null and the
			// Substring call below throws. The numbering is not sequential: StuntScene03 maps to
			// Level4.
			if ( StaticVariables.sv_levelName == "StuntScene01" )
			{
				ms_currentLvl ="Level1";
			}
			else 
				if ( StaticVariables.sv_levelName == "StuntScene02" )
			{
				ms_currentLvl ="Level2";
			}
			else 
				if ( StaticVariables.sv_levelName == "StuntScene03" )
			{
				ms_currentLvl ="Level4";
			}
			else 
				if ( StaticVariables.sv_levelName == "StuntScene04" )
			{
				ms_currentLvl ="Level6";
			} 
			else 
				if ( StaticVariables.sv_levelName == "StuntScene05" )
			{
				ms_currentLvl ="Level8";
			}
			else 
				if ( StaticVariables.sv_levelName == "StuntScene06" )
			{
				// Substring(5) removes "Level", leaving the number. For "Level10" that gives 10,
				// so mi_nextLvl is 11.
				ms_currentLvl ="Level10";
			}

			//get the level number by removing the first 5 characters
            string input = ms_currentLvl.Substring(5);
			//save the value as int
			int output = int.Parse(input);
			//add the value and put in static for saving it
			mi_nextLvl = output + 1;
		}
    }

	// Update is called once per frame
	void Update ()
	{

	}

	//Control Function
	public void Controls()
	{
		//Assigning Level scripts
		mg_btnControl = GameObject.FindGameObjectWithTag("Button");
		mg_tiltControl = GameObject.FindGameObjectWithTag("Tilt");
		mg_steerControl = GameObject.FindGameObjectWithTag("Steer");
	}

	public void ControlAssign()
	{
		// All three controls are turned off first so that at most one is left on. The checks run
		// tilt, then steering, then buttons. If no flag is set, all three stay off.
		mg_tiltControl.SetActive(false);
		mg_steerControl.SetActive(false);
		mg_btnControl.SetActive(false);
		if (StaticVariables.sv_tiltControl == true) 
		{
			mg_tiltControl.SetActive(true);
			mg_steerControl.SetActive(false);
			mg_btnControl.SetActive(false);
		} else
			if (StaticVariables.sv_steeringControl == true) 
		{
			mg_tiltControl.SetActive(false);
			mg_steerControl.SetActive(true);
			mg_btnControl.SetActive(false);
		} else 
			if (StaticVariables.sv_btnController == true) 
		{
			mg_tiltControl.SetActive(false);
			mg_steerControl.SetActive (false);
			mg_btnControl.SetActive (true);
		}
		if (ControlEnabled.mstatic_controls!=null) 
		{
			ControlEnabled.mstatic_controls.Controls();
		}
	}

	/// <summary>
	/// The retry pose and the start pose both begin at the car's current pose. SaveLevelPoint later
	/// replaces only the retry pose.
	/// </summary>
	public void SetStartPosition()
	{
		mv_retryPosi = mg_playerCar.transform.position;
		mq_retryRot = mg_playerCar.transform.rotation;
		mv_startPosi = mg_playerCar.transform.position;
		mq_startRot = mg_playerCar.transform.rotation;
	}

	public void LevelWinPage(bool called)
	{
		// The flag makes repeat calls do nothing until a retry clears it. The flag takes the
		// argument's value, so a call with false leaves the guard open.
		if(!mb_win)
		{
			mb_win = called;
			StaticVariables.sv_levelComplete = true;

			//See car
			mg_playArea.SetActive(false);
			mg_playerCar.rigidbody.velocity = Vector3.zero;
			// The saved count only ever goes up. With mi_nextLvl at 11, Level10 has just been won,
			// which unlocks the all-levels achievement.
			if (PlayerPrefs.GetInt(GameSaveData.prefs_unlockedLevels) < mi_nextLvl)
			{
				if(mi_nextLvl - 1 == 10)
				{
					AchievementHandler.mscript_achievements.CompletedAllLevels ();
				}
				PlayerPrefs.SetInt ( GameSaveData.prefs_unlockedLevels, mi_nextLvl);
			}

			print ("LevelComplete"); 
			AudioSource.PlayClipAtPoint(SoundsManager._instance._levelWin,Vector3.zero);
			// Invoke finds the method by its name string. Renaming levelCompleteAdd without
			// changing this string silently stops the call.
			Invoke("levelCompleteAdd",0.4f);

            // RateMeShow is missing or 0 until the rating prompt is turned off. The static counter
            // lasts across scene loads but not across app restarts. On exactly the third win the
            // rating UI replaces the win panel; every other win shows the win panel.
            if (PlayerPrefs.GetInt("RateMeShow") == 0)
            {
                RateMeCount++;
                if (RateMeCount == 3)
                {
                    Debug.Log("Rate Me Popup");
                    RateGame();
                }
                else

                {
                    mscript_levelWinUI.MoveInGUI();
                }
            }
            else
            {
                mscript_levelWinUI.MoveInGUI();
            }
		}
	}

	public void LevelFail(bool called)
	{
		if(!mb_failed)
		{
			mb_failed = called;
			StaticVariables.sv_levelFailed = true;

			//See car
			mg_playArea.SetActive(false);
			mg_playerCar.rigidbody.velocity = Vector3.zero;
			mscript_levelFailUI.MoveInGUI();
			print ("LevelFail"); 
			AudioSource.PlayClipAtPoint(SoundsManager._instance._levelFail,Vector3.zero);
			Invoke("levelfailAdd",0.4f);

		}

	}
	private void levelCompleteAdd()
	{
		if ( gameConfigs.mee) //the manager was setup already
		{
			gameConfigs.mee.runActions( gameConfigs.LEVELCOMPLETE_page );
		}

	}
	private void levelfailAdd()
	{
		if (gameConfigs.mee) //the manager was setup already
		{
			gameConfigs.mee.runActions(gameConfigs.LEVELFAIL_page);
		}

	}

	//Level Gui Functions
	//Retry Whole Game
	public void RetryWholeLevel()
	{
		// PauseGame sets the time scale to 0, so a retry from the pause page must set it back to
		// 1.
		Time.timeScale = 1;
		mg_pausePage.SetActive(false);
		//Can see the car
		StaticVariables.sv_levelFailed = false;
		StaticVariables.sv_levelComplete = false;
		mb_failed = false;
		mb_win = false;

		mscript_levelFailUI.MoveOutGUI();
		mscript_levelWinUI.MoveOutGUI();
		// A full retry goes back to the start pose and clears the velocity. RetryStunt uses the
		// latest save point instead, or the start pose if none has been set.
		mg_playerCar.transform.position = mv_startPosi;
		mg_playerCar.transform.rotation = mq_startRot;
		mg_playerCar.rigidbody.velocity = Vector3.zero;
		mg_playArea.SetActive(true);
	}

	public void PauseGame()
	{
		mg_pausePage.SetActive(true);
		mg_playArea.SetActive(false);
		Time.timeScale = 0;
	}
	//Resume the Game
	public void ResumeGame()
	{
		Time.timeScale = 1;
		mg_pausePage.SetActive(false);
		mg_playArea.SetActive(true);
	}
	//Back to the Game or Menu
	public void BackToGame()
	{
		StaticVariables.sv_levelFailed = false;
		StaticVariables.sv_levelComplete = false;
		mb_failed = false;
		mb_win = false;
		// LoadingScene reads sv_LoadScene to decide which scene to load next.
		StaticVariables.sv_LoadScene = "Traffic";
		Application.LoadLevel("LoadingScene");
	}
	//Start Retry Game
	public void RetryStunt()
	{
		Time.timeScale=1;
		mg_pausePage.SetActive(false);
		StaticVariables.sv_levelFailed = false;
		StaticVariables.sv_levelComplete = false;
		mb_failed = false;
		mb_win = false;
		mscript_levelFailUI.MoveOutGUI();
		mscript_levelWinUI.MoveOutGUI();
		mg_playerCar.transform.position = mv_retryPosi;
		mg_playerCar.transform.rotation = mq_retryRot;
		mg_playArea.SetActive(true);
	}

	/// <summary>
	/// Each call overwrites the pose that RetryStunt will return to.
	/// </summary>
	public void SaveLevelPoint(Transform savePoint)
	{
		mv_retryPosi=savePoint.position;
		mq_retryRot = savePoint.rotation;
	}
    public void RateGame()
    {
        rateMeUI.gameObject.SetActive(true);
      
    }
}
