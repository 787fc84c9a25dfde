using UnityEngine;

/// <summary>
/// Rate prompt. Either button hides it and shows the level fail UI.
/// </summary>
public class RateMeUI : MonoBehaviour 
{
   private float DivideX;                               //center variables
   private float DivideY;
   private float DivideWidth;
   private float DivideHeight;

   public float ScreenWidth;                         //screenPref var
   public float ScreenHeight;                        //screenPref var
   public GUITexture[] allTextures;                  //store all the UI texts
   public GUITexture OkBtn;
   public GUITexture CloseBtn;

   void Start () 
   {
      // The inspector array is replaced by every GUITexture under this object.
      allTextures = transform.GetComponentsInChildren<GUITexture>();
      SetUIResolution();                            //screen resolution function
      // Close stays hidden for 3 s, so early taps can only hit OK.
      CloseBtn.gameObject.SetActive(false);         //hide close btn untill ok btn is found
      Invoke ("CloseBtnOn", 3f);                    //invoke close btn later
   }

   void CloseBtnOn()
   {
      CloseBtn.gameObject.SetActive(true);          //enable close btn
   }
	void Update () 
   {
      if (Input.GetMouseButtonUp (0)) 
      {
         if (OkBtn.GetScreenRect().Contains(Input.mousePosition)) 
         {
            print ("ok btn");
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.carsgame&hl=en");   //open play store
            // RateMeShow set to 1 records that OK was pressed.
            PlayerPrefs.SetInt("RateMeShow",1);
            LevelManager.mscript_levelManager.rateMeUI.SetActive(false);

            LevelManager.mscript_levelManager.levelFailUI.SetActive(true);    //show the level fail UI
         }
         if(CloseBtn.gameObject.activeSelf && CloseBtn.GetScreenRect().Contains(Input.mousePosition))
         {
            print ("Close btn");
            LevelManager.mscript_levelManager.rateMeUI.SetActive(false);     //close the ui
            LevelManager.mscript_levelManager.levelFailUI.SetActive(true);   //show the level fail UI
         }
      }
	}

//============================devider function to adjust resolution=================
   void SetUIResolution()
   {
      foreach (GUITexture texture in allTextures) 
      {
         // Insets are authored for ScreenWidth by ScreenHeight and scaled by ratio. For example,
         // with a design width of 800 and x of 200, the divider is 4, so x becomes 400 on a
         // 1600-pixel screen. A zero component gives an infinite divider and stays 0.
         DivideX = ScreenWidth / texture.pixelInset.x;
         DivideY = ScreenHeight / texture.pixelInset.y;
         DivideWidth = ScreenWidth / texture.pixelInset.width;
         DivideHeight = ScreenHeight / texture.pixelInset.height;
         texture.pixelInset = new Rect(Screen.width / DivideX, (Screen.height / DivideY) ,  Screen.width / DivideWidth, Screen.height / DivideHeight);         
      }
   }
}
