using UnityEngine;

public class LevelDetector : MonoBehaviour {
	
	GUITexture mgui_playGame;
	float pageWidth = 1280;
	float pageHeight= 800;
	
	public Transform mt_levelCarPosi;
	//The game car that needs to be teleported at the choosen level, at the start level for repeat and start purpose
	//find it in the start of the level, the car is already instantiated earlier
	public GameObject mg_gameCar;
	
	//Both are things that need to be deactivated to activated within a selected gameobject, which should have GameManager attached to it
	public GameObject mg_level;

	bool mb_entered;
	//for sniper-level or stunt levels....
	string ms_level;
	
	void OnEnable () 
	{
		//Start off with Gui button to play the game
		mgui_playGame = GameObject.FindGameObjectWithTag("PlayGame").guiTexture;
		GuiTextureSizer(mgui_playGame);
		//Level, to continue to the next level is off by default
		mgui_playGame.enabled = false;

		// Only these six activator names get a stunt scene. Any other object tagged Stunt keeps
		// ms_level empty.
		if(gameObject.tag == "Stunt")
		{	
			if(gameObject.name == "StuntLvl1_Activator"){ms_level = "StuntScene01";}
			else if(gameObject.name == "StuntLvl2_Activator"){ms_level = "StuntScene02";}
			else if(gameObject.name == "StuntLvl4_Activator"){ms_level =  "StuntScene03";}
			else if(gameObject.name == "StuntLvl6_Activator"){ms_level =  "StuntScene04";}
			else if(gameObject.name == "StuntLvl8_Activator"){ms_level =  "StuntScene05";}
			else if(gameObject.name == "StuntLvl10_Activator"){ms_level =   "StuntScene06";}
		}
	}
	
	void Start ()
	{	
		mb_entered = false;
		
		mg_gameCar = GameObject.FindGameObjectWithTag("Player").gameObject;
	}

	/// <summary>
	/// Mouse input is used in the editor and touch input on mobile. Both paths require the button
	/// to be visible and the car to be inside this trigger.
	/// </summary>
	void Update () 
	{
		//normal; running it in the editor...
		if(!StaticVariables.forMobile)
		{
			//Touch 0 is the mouse or first touch...
			if (Input.GetMouseButtonUp(0))
			{	
				//button level detector...
				if(mgui_playGame.GetScreenRect().Contains(Input.mousePosition) && mgui_playGame.enabled && mb_entered)
				{	
					//If its not a stunt the level is goin to be a normal level
					if (gameObject.tag != "Stunt") 
					{
						StaticVariables.sv_levelName = gameObject.tag;
						StaticVariables.sv_levelTypeStunt = false;
						LevelStart();				
					}
					else
					{
						StaticVariables.sv_levelName = ms_level;
						StaticVariables.sv_levelTypeStunt = true;
						
						//Only the first level is all free to play...
						if(gameObject.name == "StuntLvl1_Activator")
						{
							//Thats when stunt level begins ....
							StaticVariables.sv_LoadScene = ms_level; 
							Application.LoadLevel ("LoadingScene");
						}
						else
						{
							StuntStart();
						}
						Debug.Log ("The Level your entering is: " + ms_level);
					}
				}
			}
		}
		//mobile - mobile; touch input...
		else
		{
			if(Input.touchCount > 0)
			{
				for(int i = 0; i < Input.touchCount; i++)
				{
					Rect r;	
					r = mgui_playGame.GetScreenRect();
					//Same as the mouse script...
					if(r.Contains(Input.GetTouch(i).position) && mgui_playGame.enabled && mb_entered)
					{
						// Only the Began phase starts a level, so a touch held on the button fires
						// once.
						if(Input.GetTouch(i).phase == TouchPhase.Began)
						{
							Debug.Log("Tag level: "+gameObject.tag);
							
							if (gameObject.tag != "Stunt") 
							{
								StaticVariables.sv_levelName = gameObject.tag;
								StaticVariables.sv_levelTypeStunt = false;
								LevelStart();				
							}
							else
							{
								StaticVariables.sv_levelName = ms_level;
								StaticVariables.sv_levelTypeStunt = true;
								
								//Only the first level is all free to play...
								if(gameObject.name == "StuntLvl1_Activator")
								{
									//Thats when stunt level begins ....
									StaticVariables.sv_LoadScene = ms_level; 
									Application.LoadLevel ("LoadingScene");
								}
								else
								{
									StuntStart();
								}
								Debug.Log ("The Level your entering is: " + ms_level);
							}
						}
					}
				}
			}
		}
	}
	
	void OnTriggerEnter (Collider in_lvl) 
	{
		//When the player car hits this collider which is placed in front of the level....
		if(in_lvl.gameObject.tag == "PlayerBody")
		{				
			//To know that he has entered the level...
			mb_entered = true;
			//And automatically the 'lev Gui' button will be shown on the screen...
			mgui_playGame.enabled = true;
		}
		
	}
	
	/// <summary>
	/// Leaving the trigger hides the play button, so the level can only be started while the car is
	/// inside it.
	/// </summary>
	void OnTriggerExit(Collider out_lvl)
	{
		if(out_lvl.gameObject.tag == "PlayerBody"){ mb_entered = false; mgui_playGame.enabled = false;}
	}
	
	//Make it fit into its space what ever the screen....
	void GuiTextureSizer(GUITexture GUITextureName)
	{
		GUITextureName.pixelInset = new Rect(0,0,(Screen.width)*(GUITextureName.texture.width/pageWidth), (Screen.height)*(GUITextureName.texture.height/pageHeight));
	}
	
	/// <summary>
	/// Each activator starts only when the saved unlocked count reaches its level number. Otherwise
	/// nothing happens. Every branch sets the retry position and calls LevelInfo before moving the
	/// car to the level start.
	/// </summary>
	public void LevelStart()
	{	
		if(PlayerPrefs.GetInt(GameSaveData.prefs_unlockedLevels)>= 3 && gameObject.name == "CheckPointLvl3_Activator")
		{
			StaticVariables.sv_rateNow = false;
			mb_entered =false;
			//Set the retry position of the level in the gameManager
			GameManager.mstatic_gameManager.mv_retryPosi = mt_levelCarPosi.position;
			//Values are being assigned to the lvl parent that is about to start on the 3D gameworld, kind of attached everytime, to manage Win/Firls.....
			GameManager.mstatic_gameManager.LevelInfo(gameObject, mg_level);
			//Now ready to activate the level... with levelstart script, it activates and deactivates the right oens of the levels and all.
			mg_level.SetActive(true);					
			
			//The entering collider variable should be off...
			mgui_playGame.enabled = false;
			
			mg_gameCar.transform.position = new Vector3(mt_levelCarPosi.position.x, mt_levelCarPosi.position.y, mt_levelCarPosi.position.z);
			//Make the car not to move, with its own velocity vector3 space....
			mg_gameCar.rigidbody.velocity = Vector3.zero;
		}
		else if(PlayerPrefs.GetInt(GameSaveData.prefs_unlockedLevels)>= 5 && gameObject.name == "CheckPointLvl5_Activator")
		{			
			StaticVariables.sv_rateNow = true;
			mb_entered =false;
			//Set the retry position of the level in the gameManager
			GameManager.mstatic_gameManager.mv_retryPosi = mt_levelCarPosi.position;
			//Values are being assigned to the lvl parent that is about to start on the 3D gameworld, kind of attached everytime, to manage Win/Firls.....
			GameManager.mstatic_gameManager.LevelInfo(gameObject, mg_level);
			//Now ready to activate the level... with levelstart script, it activates and deactivates the right oens of the levels and all.
			mg_level.SetActive(true);					
			
			//The entering collider variable should be off...
			mgui_playGame.enabled = false;
			
			mg_gameCar.transform.position = new Vector3(mt_levelCarPosi.position.x, mt_levelCarPosi.position.y, mt_levelCarPosi.position.z);
			//Make the car not to move, with its own velocity vector3 space....
			mg_gameCar.rigidbody.velocity = Vector3.zero;
		}
		else if(PlayerPrefs.GetInt(GameSaveData.prefs_unlockedLevels)>= 7 && gameObject.name == "CheckPointLvl7_Activator")
		{	
			StaticVariables.sv_rateNow = true;
			mb_entered =false;
			//Set the retry position of the level in the gameManager
			GameManager.mstatic_gameManager.mv_retryPosi = mt_levelCarPosi.position;
			//Values are being assigned to the lvl parent that is about to start on the 3D gameworld, kind of attached everytime, to manage Win/Firls.....
			GameManager.mstatic_gameManager.LevelInfo(gameObject, mg_level);
			//Now ready to activate the level... with levelstart script, it activates and deactivates the right oens of the levels and all.
			mg_level.SetActive(true);					
			
			//The entering collider variable should be off...
			mgui_playGame.enabled = false;
			
			mg_gameCar.transform.position = new Vector3(mt_levelCarPosi.position.x, mt_levelCarPosi.position.y, mt_levelCarPosi.position.z);
			//Make the car not to move, with its own velocity vector3 space....
			mg_gameCar.rigidbody.velocity = Vector3.zero;
		}
		else if(PlayerPrefs.GetInt(GameSaveData.prefs_unlockedLevels)>= 9 && gameObject.name == "CheckPointLvl9_Activator")
		{
			StaticVariables.sv_rateNow = false;
			mb_entered =false;
			//Set the retry position of the level in the gameManager
			GameManager.mstatic_gameManager.mv_retryPosi = mt_levelCarPosi.position;
			//Values are being assigned to the lvl parent that is about to start on the 3D gameworld, kind of attached everytime, to manage Win/Firls.....
			GameManager.mstatic_gameManager.LevelInfo(gameObject, mg_level);
			//Now ready to activate the level... with levelstart script, it activates and deactivates the right oens of the levels and all.
			mg_level.SetActive(true);					
			
			//The entering collider variable should be off...
			mgui_playGame.enabled = false;
			
			mg_gameCar.transform.position = new Vector3(mt_levelCarPosi.position.x, mt_levelCarPosi.position.y, mt_levelCarPosi.position.z);
			//Make the car not to move, with its own velocity vector3 space....
			mg_gameCar.rigidbody.velocity = Vector3.zero;
		}
	}
	
	//StartCode FT stunt levels
	public void StuntStart()
	{
		//When the second stunt level is unlocked
		if(PlayerPrefs.GetInt(GameSaveData.prefs_unlockedLevels)>= 2 && gameObject.name == "StuntLvl2_Activator")
		{
			StaticVariables.sv_rateNow = true;
			//Thats when stunt level begins ....
			StaticVariables.sv_LoadScene = ms_level; 
			Application.LoadLevel ("LoadingScene");
		}
		
		//When the fourth level is unlocked....
		else if(PlayerPrefs.GetInt(GameSaveData.prefs_unlockedLevels)>= 4 && gameObject.name == "StuntLvl4_Activator")
		{
			StaticVariables.sv_rateNow = false;
			//Thats when stunt level begins ....
			StaticVariables.sv_LoadScene = ms_level; 
			Application.LoadLevel ("LoadingScene");
		}
		
		//When the sixth level is unlocked....
		else if(PlayerPrefs.GetInt(GameSaveData.prefs_unlockedLevels)>= 6 && gameObject.name == "StuntLvl6_Activator")
		{
			StaticVariables.sv_rateNow = false;
			//Thats when stunt level begins ....
			StaticVariables.sv_LoadScene = ms_level; 
			Application.LoadLevel ("LoadingScene");
		}
		
		//When the eighth level is unlocked....
		else if(PlayerPrefs.GetInt(GameSaveData.prefs_unlockedLevels)>= 8 && gameObject.name == "StuntLvl8_Activator")
		{
			StaticVariables.sv_rateNow = false;
			//Thats when stunt level begins ....
			StaticVariables.sv_LoadScene = ms_level; 
			Application.LoadLevel ("LoadingScene");
		}
		
		//When the tenth level is unlocked....
		else if(PlayerPrefs.GetInt(GameSaveData.prefs_unlockedLevels)>= 10 && gameObject.name == "StuntLvl10_Activator")
		{
			StaticVariables.sv_rateNow = true;
			//Thats when stunt level begins ....
			StaticVariables.sv_LoadScene = ms_level; 
			Application.LoadLevel ("LoadingScene");
		}
	}
}
