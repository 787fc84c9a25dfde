using UnityEngine;
using System.Collections;

/// <summary>
/// Main menu controller. Camera and other scripts reach it through mscript_menu, so only one
/// instance should be enabled at a time.
/// </summary>
public class MenuHandler : MonoBehaviour 
{
	//-------------------------------mono instances-----------------------
	public static MenuHandler mscript_menu;			//main script

	//-------------------------------UI GameObjects-----------------------
	public UIparent ms_introUI;						//intro UI
   public UIparent ms_optionUI;						//option UI wer the buttons are

	public UIparent ms_settingsUI;					//settings UI
	public UIparent ms_storeUI;						//store UI
	public UIparent ms_gameModeUI;					//gamemode UI
   public UIparent ms_carSelectUI;						//car selection UI

   //-------------------------------mono gameobjects---------------------
   public GameObject mg_slider;                 //UI object to be slided up n down
   public GameObject btn_slideUp,btn_slideDown; //slide btns
   public GameObject mg_vehicleSlider;             //vehicle swith UI
   public GameObject mg_kmText,mg_lockText;           //texts to be diaplayed in car selection screen
	public GUITexture btn_Setting;				//Settings btn
	public GUITexture btn_store;					//store btn
	public GUITexture btn_MoreGame;				//more games btn
   public GUITexture mgui_slider;               //texture changer
   public GUITexture mgui_finger;               //finger to swtich vehicles

   public Texture mtex_slider, mtex_sliderBtn;  //slider n sliderbtn textures for switching

   public BtnEffect mscript_RemoveAds;          //remove ads btn effect
   public BtnEffect mscript_UnlockCars;         //vehicle swtich UI animation

   //-------------------------------mono variables-----------------------
   private Vector3 mv_kmtext, mv_lockText;      //transform variables
   public int car_selection_cnt;                   //native popup show

   //-------------------------------instances----------------------------
	void OnEnable()
	{
		// Only the first enabled instance registers, and later ones leave the existing reference
		// alone.
		if(mscript_menu == null)
		{
			mscript_menu = this;
		}
	}

	/// <summary>
	/// Disabling any instance clears the static reference, so callers get null until another
	/// instance is enabled.
	/// </summary>
	void OnDisable()
	{
		if(mscript_menu != null)
		{
			mscript_menu = null;
		}
	}

	void Awake()
	{
	}

	// Use this for initialization
	void Start ()
	{
      //==================================================================
      //if coming from level complete or level fail
      //==================================================================
      if(ClickEventManager.levelcmplt_val == 1)
      {
         // The flag is reset before use so this return path runs once per return from a level. The
         // camera then goes straight to car selection instead of the intro.
         ClickEventManager.levelcmplt_val = 0;
         print("in levelcomp if=====");
         CarDisplay.mscript_carShow.CarShow(1);
         CarDisplay.mscript_carShow.ShowCars();
         mscript_menu.RemoveUI(2);
         ShowCarIntro.mscript_camControl.CarSelection();
         mscript_menu.RemoveUI(2);
      }
      else if(ClickEventManager.level_fail_val == 1)
      {
         ClickEventManager.level_fail_val = 0;
         print("in levelfail if=====");
         CarDisplay.mscript_carShow.CarShow(1);
         CarDisplay.mscript_carShow.ShowCars();
         mscript_menu.RemoveUI(2);
         ShowCarIntro.mscript_camControl.CarSelection();
         mscript_menu.RemoveUI(2);
      }
      //==================================================================
      //store and initialize necessary content
      //==================================================================
      CarSelectionTextNo();
      // Positions that CarSelection restores each time the car selection screen opens.
      mv_kmtext = new Vector3(0.9f,0.92f,5f);
      mv_lockText = new Vector3(0.575f,0.87f,5);

      //==================================================================
      //disable all btns
      //==================================================================
      btn_slideDown.guiTexture.enabled = false;
      btn_slideUp.guiTexture.enabled = false;
      mg_vehicleSlider.SetActive(false);
      btn_Setting.enabled = false;
      btn_MoreGame.enabled = false;
      btn_store.enabled = false;

      //==================================================================
      //set default controls type
      //==================================================================
      if (StaticVariables.sv_btnController == false && StaticVariables.sv_tiltControl == false && StaticVariables.sv_steeringControl == false)
       {
           StaticVariables.sv_steeringControl = true;
       }

      //==================================================================
      //sound console
      //==================================================================
      if (gameConfigs.mee)
      {
          gameConfigs.mee.runActions(gameConfigs.MENU_page);
      }
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

   //######################################################################################
   //                    UI functions
   //######################################################################################
	public void IntroUI()
	{
      ms_settingsUI.MoveOutGUI();	        //remove settings UI
      ms_storeUI.MoveOutGUI();			     //remove store UI
      ms_gameModeUI.MoveOutGUI();			  //remove level UI
      ms_introUI.MoveInGUI();				     //move in intro UI
      mscript_RemoveAds.BtnEffectOn();	     //turn on btn effect

      ShowCarIntro.mscript_camControl.LookAtCar();  //displays the screen for the camera and allow rotation
      SliderBtnUp();                                //move UI up
	}

   /// <summary>
   /// The slide-up button is disabled during the one-second tween to y 0 so it cannot be pressed
   /// mid-animation. SliderBtnDown runs when the tween completes.
   /// </summary>
   public void OptionIn()
   {
      btn_slideUp.guiTexture.enabled = false;                    //disble btn
      iTween.MoveTo(mg_slider.gameObject, iTween.Hash("y",0,"Delay", 0, "time", 1,
                   "easetype", iTween.EaseType.easeInOutSine,
                   "OnComplete", "SliderBtnDown", "OnCOmpleteTarget", gameObject));      //slide UI in
   }

   /// <summary>
   /// This flips the slide-down button instead of just enabling it, so two calls in a row leave it
   /// hidden.
   /// </summary>
   public void SliderBtnDown()
   {
      if (btn_slideDown.guiTexture.enabled == true)
         {
             btn_slideDown.guiTexture.enabled = false;
         }
         else
         {
             btn_slideDown.guiTexture.enabled = true;
         }             //enable sldier btn

      mgui_slider.texture = mtex_slider;              //change texture

      //-------------------enable option btns
      btn_Setting.enabled = true;
      btn_MoreGame.enabled = true;
      btn_store.enabled = true;
   }

   
   
   /// <summary>
   /// Buttons are hidden before the slider moves to y -0.282. SliderBtnUp runs when the tween
   /// completes.
   /// </summary>
   public void OptionOut()
   {
      print("Out");
      mgui_slider.texture = mtex_sliderBtn;           //change texture
      //-------------------disable option btns
      btn_Setting.enabled = false;
      btn_MoreGame.enabled = false;
      btn_store.enabled = false;

      btn_slideDown.guiTexture.enabled = false;       //disble btn
      iTween.MoveTo(mg_slider.gameObject, iTween.Hash("y",-0.282,"Delay", 0, "time", 1,
                   "easetype", iTween.EaseType.easeInOutSine,
                   "OnComplete", "SliderBtnUp", "OnCOmpleteTarget", gameObject));   //slide UI out

   }

   /// <summary>
   /// Shows the slide-up button. OptionOut's tween and IntroUI call this.
   /// </summary>
   public void SliderBtnUp()
   {
      mscript_RemoveAds.BtnEffectOn();                 //turn on remove ads btn effect
      btn_slideUp.guiTexture.enabled = true;           //enable sldier btn
   }

   public void SettingsPage()
   {
      mscript_RemoveAds.BtnEffectOff();                 //turn off remove ads btn effect
      // The page swap is delayed by 0.05 s.
      StartCoroutine(SettingsDelay(0.05f));             //delay to bring UI in
   }

   IEnumerator SettingsDelay(float _delay)
   {
      yield return new WaitForSeconds(_delay);          //delay to bring UI in
      ms_introUI.MoveOutGUI();                          //remove intro UI
      ms_settingsUI.MoveInGUI();                        //bring settings UI in
   }

   public void StorePage()
   {
      mscript_RemoveAds.BtnEffectOff();                 //turn off remove ads btn effect
      StartCoroutine(StoreDelay(0.05f));                //delay to bring UI in
   }

   IEnumerator StoreDelay(float _delay)
   {
      yield return new WaitForSeconds(_delay);          //delay to bring UI in
      ms_introUI.MoveOutGUI();                          //remove intro UI     
      ms_storeUI.MoveInGUI();                           //bring store UI in
   }

   /// <summary>
   /// Called by name through Invoke in RemoveUI, so renaming it stops that call without an error.
   /// </summary>
   private void RemoveSlider()
   {
      ms_introUI.MoveOutGUI();                          //remove UI after animation is complete
   }

	public void GameMode()
	{
      AudioSource.PlayClipAtPoint(SoundsManager._instance._afterStart, Vector3.zero); //sound console

      //-------------------------disable vehicle switch UI
      mscript_RemoveAds.BtnEffectOff();                 //remove ads btn effect
      mscript_UnlockCars.BtnEffectOff();                //removed car unlock btn effect
      btn_slideUp.guiTexture.enabled = false;           //remove UI not needed

      ms_gameModeUI.MoveInGUI();                        //bring game mode or level selection UI
      ms_carSelectUI.MoveOutGUI();							 //remove car selection UI
	}

   /// <summary>
   /// The counter rises on every visit. On the third visit the unlock prompt appears if not all
   /// cars are unlocked, and only then is the counter reset. For example, visits 1 and 2 show
   /// nothing and visit 3 prompts and sets it to 0.
   /// </summary>
   public void CarSelection()
   {
      car_selection_cnt = car_selection_cnt + 1;
      if(car_selection_cnt >= 3 )      //if car selection came after game mode
      {
      
         // 10 is the value CallPlayerPrefs stores once all cars are unlocked.
         if(PlayerPrefs.GetInt(GameSaveData.prefs_unlockedCars) != 10)
         {
            print ("on native popup car");
            MobileNativeDialog dialog = new MobileNativeDialog("Unlock All Cars", "Do you want to Unlock All Cars?");
            dialog.OnComplete += OnDialogClose;
            car_selection_cnt = 0;
         } 
      }

      print ("on car selection");
      // The texts go back to the positions saved in Start before VehicleVisible fades them in.
      mg_kmText.transform.position = mv_kmtext;           //pos reset
      mg_lockText.transform.position = mv_lockText;          //pos reset

      ms_gameModeUI.MoveOutGUI();                            //remove game mode UI
      ms_carSelectUI.MoveInGUI();                            //bring car selection UI

      // The finger hint fades out over 0.5 s after a 2 s delay.
      iTween.FadeTo(mgui_finger.gameObject, iTween.Hash("alpha", 0, "time", 0.5f, "delay", 2f));    //remove finger texture
      //preselected vehicle
      StaticVariables.sv_carSelected = "Car01";            //default vehicle selected
      StaticVariables.sv_carSelectedNumber = 0;            //no of vehicle
      StartCoroutine(VehicleVisible(1f));                  //bring the vehicle switch UI after animation
   }

   //=================native popup for unlocking all cars================
   void OnDialogClose(MNDialogResult result) {
      switch(result)
      {
      case MNDialogResult.YES:
         GoogleIAB.purchaseProduct (OBMENOInApps.Instance.allSkus[1]);
         print ("Yes button pressed");
         break;
      case MNDialogResult.NO:
         print ("No button pressed");
         break;
      }
   }
   //----------------------------------------------------------------------

   public void RemoveUI(int _page)
   {                             //a function to remove multiple pages by calling single function
      if(_page == 0)
      {
         btn_slideDown.guiTexture.enabled = false;
         // The intro UI leaves 0.18 s later, called by method name.
         Invoke ("RemoveSlider",0.18f);                         //invoke it delay
      }
      else if(_page == 1)
      {
         ms_settingsUI.MoveOutGUI();                         //remove settings nui
         Credits.mscript_abt.RemoveCredits();                //remove credit(abt script) texture
         ms_storeUI.MoveOutGUI();                            //remove store UI
      }
      else if(_page == 2)
      {
         ms_gameModeUI.MoveOutGUI();                         //remove game mode UI
      }
      else if(_page == 3)
      {
         ms_carSelectUI.MoveOutGUI();							 //remove car selection UI
      }
   }

   IEnumerator VehicleVisible(float _delay)
   {
      yield return new WaitForSeconds(_delay);                     //removed after certain time
      mscript_UnlockCars.BtnEffectOn();                            //bring in vehicle switch effect
      mg_vehicleSlider.SetActive(true);                            //vehicle switch UI
      CarSelecttionTextShow();                                     //move texts in
   }

   public void VehicleInVisible()
   {
      mg_vehicleSlider.SetActive(false);                              //remove vehicle switch UI
   }

   public void CarSelecttionTextShow()
   {
      iTween.FadeTo(mg_kmText.gameObject, iTween.Hash("alpha", 1, "time", 0.5, "delay", 0));    //move in texts
      iTween.FadeTo(mg_lockText.gameObject, iTween.Hash("alpha", 1, "time", 0.5, "delay", 0));
   }

   /// <summary>
   /// A time of 0 hides both texts at once.
   /// </summary>
   public void CarSelectionTextNo()
   {
      iTween.FadeTo(mg_kmText.gameObject, iTween.Hash("alpha", 0, "time", 0, "delay", 0));     //remove texts
      iTween.FadeTo(mg_lockText.gameObject, iTween.Hash("alpha", 0, "time", 0, "delay", 0));
   }

   public void StopRemoveAdsAnimation()
   {
      mscript_RemoveAds.BtnEffectOff();                //remove ads btn effect
   }

   public void StopCarUnlockAnimation()
   {
      mscript_UnlockCars.BtnEffectOff();               //remove car unlock UI animation when not needed
   }

   public void RemoveOptionBtn()
   {
      btn_Setting.enabled = false;                 //remove settings btn
      btn_MoreGame.enabled = false;                //remove moreGame btn
      btn_store.enabled = false;                   //remove store btn
      mgui_slider.texture = mtex_sliderBtn;        //change to sldeinbtn texture
   }
	/// <summary>
	/// Car01 or no selection always starts. Any other car starts only when its unlock pref equals
	/// 1, and a locked or unknown car does nothing. LoadingScene receives the chosen mode through
	/// sv_LoadScene.
	/// </summary>
	public void StartGame()
	{
      //preselected vehicle
      if(StaticVariables.sv_carSelected == null || StaticVariables.sv_carSelected == "Car01")     //if car 1 started
      {
         // A null selection is stored as Car01.
         StaticVariables.sv_carSelected = "Car01";                                               //tecord
         StaticVariables.sv_LoadScene = StaticVariables.sv_gameModeSelected;                     //move scene, game mode to loding scene
         Application.LoadLevel("LoadingScene");                                                  //load scene
      }
      else if(StaticVariables.sv_carSelected == "Car02" && PlayerPrefs.GetInt(GameSaveData.prefs_v2) == 1)   //if car was locked and unlocked after game complete
      {
         StaticVariables.sv_LoadScene = StaticVariables.sv_gameModeSelected;                     //same above
         Application.LoadLevel("LoadingScene");
      }
      else if(StaticVariables.sv_carSelected == "Car03" && PlayerPrefs.GetInt(GameSaveData.prefs_v3) == 1)
      {
         StaticVariables.sv_LoadScene = StaticVariables.sv_gameModeSelected;
         Application.LoadLevel("LoadingScene");
      }
      else if(StaticVariables.sv_carSelected == "FastCar" && PlayerPrefs.GetInt(GameSaveData.prefs_v4) == 1)
      {
         StaticVariables.sv_LoadScene = StaticVariables.sv_gameModeSelected;
         Application.LoadLevel("LoadingScene");
      }
      else if(StaticVariables.sv_carSelected == "BlackSUV" && PlayerPrefs.GetInt(GameSaveData.prefs_v5) == 1)
      {
         StaticVariables.sv_LoadScene = StaticVariables.sv_gameModeSelected;
         Application.LoadLevel("LoadingScene");
      }
      else if(StaticVariables.sv_carSelected == "RedSUV" && PlayerPrefs.GetInt(GameSaveData.prefs_v6) == 1)
      {
         StaticVariables.sv_LoadScene = StaticVariables.sv_gameModeSelected;
         Application.LoadLevel("LoadingScene");
      }
      else if(StaticVariables.sv_carSelected == "GreenJeep" && PlayerPrefs.GetInt(GameSaveData.prefs_v7) == 1)
      {
         StaticVariables.sv_LoadScene = StaticVariables.sv_gameModeSelected;
         Application.LoadLevel("LoadingScene");
      }
      else if(StaticVariables.sv_carSelected == "RedJeep" && PlayerPrefs.GetInt(GameSaveData.prefs_v8) == 1)
      {
         StaticVariables.sv_LoadScene = StaticVariables.sv_gameModeSelected;
         Application.LoadLevel("LoadingScene");
      }
      else if(StaticVariables.sv_carSelected == "BlueJeep" && PlayerPrefs.GetInt(GameSaveData.prefs_v9) == 1)
      {
         StaticVariables.sv_LoadScene = StaticVariables.sv_gameModeSelected;
         Application.LoadLevel("LoadingScene");
      }
      else if(StaticVariables.sv_carSelected == "ArmyJeep" && PlayerPrefs.GetInt(GameSaveData.prefs_v10) == 1)
      {
         StaticVariables.sv_LoadScene = StaticVariables.sv_gameModeSelected;
         Application.LoadLevel("LoadingScene");
      }
	}

   //====================================unlocking all cars for promo code event================
   public void CallPlayerPrefs()
   {
      print("U have entered PROMOCODE");
      PlayerPrefs.SetInt(GameSaveData.prefs_v1,1);                        //car 02 to display in store,car selection UI
      PlayerPrefs.SetInt(GameSaveData.prefs_v2,1);						
      PlayerPrefs.SetInt(GameSaveData.prefs_v3,1);
      PlayerPrefs.SetInt(GameSaveData.prefs_v4,1);
      PlayerPrefs.SetInt(GameSaveData.prefs_v5,1);
      PlayerPrefs.SetInt(GameSaveData.prefs_v6,1);
      PlayerPrefs.SetInt(GameSaveData.prefs_v7,1);
      PlayerPrefs.SetInt(GameSaveData.prefs_v8,1);
      PlayerPrefs.SetInt(GameSaveData.prefs_v9,1);
      PlayerPrefs.SetInt(GameSaveData.prefs_v10,1);                        //car 11

      PlayerPrefs.SetInt(GameSaveData.prefs_unlockedLevels,10);           //unlock level
      PlayerPrefs.SetInt(GameSaveData.prefs_unlockedCars,10);             //unlock cars
   }

}
