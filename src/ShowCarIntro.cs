using UnityEngine;
using System.Collections;

/// <summary>
/// Menu camera. Update picks position and aim separately, and in each chain only the first true
/// flag acts.
/// </summary>
public class ShowCarIntro : MonoBehaviour 
{
	/// <summary>
	/// mscript_camControl === used to control the camera
	/// </summary>
	public static ShowCarIntro mscript_camControl;
	public Transform mt_car;                        //player
	public Transform mt_iniCam,                     //camera in orginal position
						  mt_settingsLook,            //camera settings
						  mt_storeLook,               //camera store
						  mt_GameModeLook,            //camera gamemode
                    mt_CarSelectionLook;        //camera car selection

   bool mb_introDisplay;                           //launch the UI
   bool mb_rotateArnd;                             //revolve the main menu UI
   bool mb_lookSettings,                           //look at settings
		  mb_lookStore,                               //look at store
		  mb_lookGM;                                  //look at game mode
   bool mb_lookCS;                                 //look at car selection

   bool mb_iniCamPosi;                             //back to start button ( the rotating screen )
   public InCamera mscript_cam;                    //the camera script

   public Transform mt_dummy;                      //empty gameobject for cincia
	
	/// <summary>
	/// Only the first enabled instance registers. Disabling any instance clears the reference.
	/// </summary>
	void OnEnable()
	{
		if(mscript_camControl == null)
		{
			mscript_camControl = this;
		}
	}
	
	void OnDisable()
	{
		if(mscript_camControl != null)
		{
			mscript_camControl = null;
		}
	}
	// Use this for initialization
	void Start () 
   {
      StaticVariables.sv_cameraInPosi = true;         // single camera
      MenuHandler.mscript_menu.CarSelectionTextNo();  //get rid of the km n lock not needed

		// CameraIn does nothing when returning from a level, so the intro plays only on a fresh
		// start.
		StartCoroutine(CameraIn(2f));                   //invoke introdisplay, which shows the screen
	}
	
	// Update is called once per frame
	void Update () 
   {
      // Orbiting takes precedence over drifting back, at 15 degrees per second around the car.
      if(mb_rotateArnd == true)                       //rotate around in the given universal axis
      {
         transform.RotateAround (mt_car.position, -Vector3.up, 15f * Time.deltaTime);         
      }
      else if(mb_iniCamPosi == true)                  //camera in intro world position
      {
         // Moves about 2% of the remaining distance per frame at 60 fps, easing in.
         transform.position = Vector3.Lerp(transform.position, mt_iniCam.position, Time.deltaTime * 1.25f);
      }

      // Aiming at the car turns faster (5) than the page looks (2). It also outranks them, so
      // LookAtCar clears the page flags.
      if(mb_introDisplay == true)                     //after 2 sec from introUI, the rotate look at 7 sec
		{
			Quaternion lookRotation = Quaternion.LookRotation(mt_car.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * 5f);
		}
		else if(mb_lookSettings == true)                //settings UI active
		{
			Quaternion lookRotation = Quaternion.LookRotation(mt_settingsLook.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * 2f);
		}
		else if(mb_lookStore == true)                   //store UI active
		{
			Quaternion lookRotation = Quaternion.LookRotation(mt_storeLook.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * 2f);
		}
		else if(mb_lookGM == true)                      //game mode UI active
		{
			Quaternion lookRotation = Quaternion.LookRotation(mt_GameModeLook.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * 2f);
		}
      else if(mb_lookCS == true)
      {
         Quaternion lookRotation = Quaternion.LookRotation(mt_CarSelectionLook.position - transform.position);
         transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * 2f);
      }
	}

	public void MenuUI()
	{
		MenuHandler.mscript_menu.IntroUI();          //call intro UI
	}

	public void SettingsUI()
	{
		MenuHandler.mscript_menu.SettingsPage();     //call setting UI
	}

	public void StoreUI()
	{
		MenuHandler.mscript_menu.StorePage();        //call store UI
	}

	public void GameModeUI()
	{
		MenuHandler.mscript_menu.GameMode();         //call gamemode UI
	}

   public void CarSelectionUI()
   {
      MenuHandler.mscript_menu.CarSelection();
   }

	/// <summary>
	/// Clearing the orbit and intro flags stops Update from circling and aiming at the car. The
	/// path name must match a path in the scene, and SettingsUI runs on arrival.
	/// </summary>
	public void SettingsCam()
	{
		mb_rotateArnd = false;
		mb_introDisplay = false;
		mb_lookSettings = true;
      mb_iniCamPosi = false;
		MenuHandler.mscript_menu.RemoveOptionBtn();                //settings btn removal

      // move the camera along the pre created camera path for settings
      // callback SettingsUI() brings the UI in
		iTween.MoveTo(gameObject,iTween.Hash("Name","CameraSettings","Path",iTweenPath.GetPath("CamSettings"),
                                   "time",2,"delay", 0,
                                "easetype", iTween.EaseType.easeOutSine,
                                "OnComplete", "SettingsUI", "OnCompleteTarget", gameObject));
	}

	public void StoreCam()
	{
		mb_rotateArnd = false;
		mb_introDisplay = false;
		mb_lookStore = true;
      mb_iniCamPosi = false;
		MenuHandler.mscript_menu.RemoveOptionBtn();

		iTween.MoveTo(gameObject,iTween.Hash("Name","CameraStore","Path",iTweenPath.GetPath("CamStore"),
                                   "time",2,"delay", 0,
                                "easetype", iTween.EaseType.easeOutSine,
                                "OnComplete", "StoreUI", "OnCompleteTarget", gameObject));
	}

	/// <summary>
	/// Settings and store are checked before game mode in Update, so their flags must already be
	/// false for this look to apply. LookAtCar clears them.
	/// </summary>
	public void GameModeCam()
	{
      mscript_cam.enabled = false;
		mb_rotateArnd = false;
		mb_introDisplay = false;
		mb_lookCS = false; mb_lookGM = true;
      mb_iniCamPosi = false;
		MenuHandler.mscript_menu.RemoveOptionBtn();
      MenuHandler.mscript_menu.VehicleInVisible();                    //remove the vehicle switch UI
      MenuHandler.mscript_menu.CarSelectionTextNo();

		iTween.MoveTo(gameObject,iTween.Hash("Name","CameraGameMode","Path",iTweenPath.GetPath("CamGameMode"),
                                   "time",2,"delay", 0,
                                "easetype", iTween.EaseType.easeOutSine,
                                "OnComplete", "GameModeUI", "OnCompleteTarget", gameObject));
	}

   public void CarSelection()
   {
      mb_lookGM = false; mb_lookCS = true;
      mb_iniCamPosi = false;
      iTween.MoveTo(gameObject,iTween.Hash("Name","CameraCarSelection","Path",iTweenPath.GetPath("CamCarSelection"),
                                   "time",2,"delay", 0,
                                "easetype", iTween.EaseType.easeOutSine,
                                "OnComplete", "CarSelectionUI", "OnCompleteTarget", gameObject));
   }

	/// <summary>
	/// Aims at the car and drifts toward the start position unless the camera is orbiting.
	/// </summary>
	public void LookAtCar()
	{
		mb_lookStore = false;
		mb_lookSettings = false;
		mb_lookGM = false;
      mb_lookCS = false;

      mb_introDisplay = true;
      mb_iniCamPosi = true;
  }
  
  public void RevolveNow()
  {
      mb_iniCamPosi = false;
      mb_rotateArnd = true;                                 //revolve
  }

   /// <summary>
   /// Skipped after a failed level so the camera stays on the car selection route.
   /// </summary>
   public void RevolveIntro()
	{
      if(ClickEventManager.level_fail_val != 1)
      {
         print ("in start if");
         MenuUI();                                             //bring intro UI
         StartCoroutine(RotateDelay(1.5f));                    //revoe after certain time
      }
   }

   /// <summary>
   /// The tween moves mt_dummy, not the camera. Its 2 s duration only delays RevolveIntro.
   /// </summary>
   public void IntroCam()
   {
      LookAtCar();                                                        //the screen appears first for 2 seconds only then camera will move

      iTween.MoveTo(mt_dummy.gameObject,iTween.Hash("x",mt_iniCam.position.x, "y", mt_iniCam.position.y ,"z",mt_iniCam.position.z,
                                "time",2,"delay", 0,
                                 "easetype", iTween.EaseType.easeOutCirc,
                                 "OnComplete", "RevolveIntro", "OnCompleteTarget", gameObject));
   }

   /// <summary>
   /// With a time of 0, RevolveIntro follows almost immediately.
   /// </summary>
   public void MoveCameraFront()
   {
      iTween.MoveTo(mt_dummy.gameObject,iTween.Hash("x",mt_iniCam.position.x, "y", mt_iniCam.position.y ,"z",mt_iniCam.position.z,
                                "time",0,"delay", 0,
                                 "easetype", iTween.EaseType.easeOutSine,
                                 "OnComplete", "RevolveIntro", "OnCompleteTarget", gameObject));
   }

	IEnumerator CallMenu(float _delay)
	{
		yield return new WaitForSeconds(_delay);
		RevolveIntro();
	}

	/// <summary>
	/// Fresh start sequence: after 2 s the camera aims at the car, after 2 more s the intro UI
	/// appears, and 1.5 s later the orbit begins.
	/// </summary>
	IEnumerator CameraIn(float _delay)
	{
 		if(ClickEventManager.level_fail_val != 1 && ClickEventManager.levelcmplt_val != 1)
      {
         yield return new WaitForSeconds(_delay);
         mscript_cam.enabled = true;
         mb_introDisplay = true;
         StartCoroutine(CallMenu(2f));
      }
	}
   IEnumerator RotateDelay(float _delay)
   {
      // InCamera is off while the camera drifts back and stays off until GameModeCam or CameraIn
      // changes it.
      mscript_cam.enabled = false;
      mb_iniCamPosi = true;

      yield return new WaitForSeconds(_delay);
      RevolveNow();
   }
}
