/*
 * Sets the time scale back to 1 and stretches the loading texture across the screen. It waits
 * until the scene named in sv_LoadScene is fully streamed, then loads that scene 0.5 seconds
 * later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadingScene : MonoBehaviour 
{
	private float GUIPageWidth = 1280;
	private float GUIPageHeight = 800;


	float min;
	float max;
    public GUITexture _loadingScreen;

	// Use this for initialization
	void Start () 
	{
		// A pause sets the time scale to 0, and WaitForSeconds would never finish unless it is set
		// back to 1.
		Time.timeScale =1; 
		GuiTextureSizer(_loadingScreen);
	}
	
	// Update is called once per frame
	void Update () {
		float progress = Application.GetStreamProgressForLevel (StaticVariables.sv_LoadScene);
		if (min <= progress) {
			min++;
		}
		
		if(Application.GetStreamProgressForLevel (StaticVariables.sv_LoadScene)==1f)
		{
			// The coroutine is started on each frame that streaming reports complete.
			StartCoroutine (LoadGame (0.5f));
		}
	}
	
	IEnumerator LoadGame(float _time)
	{
		yield return new WaitForSeconds (_time);
		Application.LoadLevel (StaticVariables.sv_LoadScene);
	}
	
    void GuiTextureSizer(GUITexture GUITextureName)
    {
		// The texture is only resized when it is present.
		if (GUITextureName.guiTexture.texture != null)
        {
        	GUITextureName.pixelInset = new Rect(0f, 0f, Screen.width, Screen.height);
        }
    }
}
