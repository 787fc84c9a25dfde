/*
 * Mutes and unmutes all game audio from an on-screen button. A static flag shared by every
 * instance sets the button texture each frame, and a mouse release on the button flips the flag
 * and sets AudioListener.volume to 0 or 1.
 */
using UnityEngine;

public class SoundControl : MonoBehaviour {

   public GUITexture Btn_Sound;
   public Texture Sound_Off_Texture;
   public Texture Sound_On_Texture;
   /// <summary>
   /// Static, so every instance and later scene reads one shared mute state.
   /// </summary>
   public static bool Sound = true;

	// Use this for initialization
	void Start () 
    {
        this.guiTexture.texture = Sound_On_Texture;
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (Sound == true)
        {
            this.guiTexture.texture = Sound_On_Texture;
        }
        if (Sound == false)
        {
            this.guiTexture.texture = Sound_Off_Texture;
        }

        if (Input.GetMouseButtonUp(0))
        {
            MouseButtonClick(Input.mousePosition);
        }
	}

    private void MouseButtonClick(Vector3 MousePosi)
    {
        // Only a release inside the button's screen rectangle while the button is active toggles
        // the sound.
        if (Btn_Sound.GetScreenRect().Contains(MousePosi) && Btn_Sound.gameObject.activeInHierarchy)
        {
            if (Sound == true)
            {
                Sound = false;
                this.guiTexture.texture = Sound_Off_Texture;
                AudioListener.volume = 0;
                print("Sound Off");
            }
            else
            {
                Sound = true;
                this.guiTexture.texture = Sound_On_Texture;
                AudioListener.volume = 1f;

                print("Sound On");
            }
        }
    }
}
