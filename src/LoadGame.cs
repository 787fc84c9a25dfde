/*
 * Shows a loading screen whose percentage climbs, then loads the scene named in
 * StaticVariables.sv_LoadScene. Start stretches the screen texture over the full display and
 * starts three coroutines. They hand off to each other every mf_load seconds in an endless cycle,
 * changing the number of dots in the text. Update schedules PercentageInc, which raises the
 * counter by one up to 100. Once streaming is complete and the counter reaches 100, the scene is
 * loaded. loadLevel is a separate async path, and nothing in this class calls it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadGame : MonoBehaviour
{
	public GUITexture LoadingScreen;
    private int PercentageVale;
    public GUIText Text_Per; 
	public float mf_load;
    
	public GUITexture progressBar;
	public string levelName = string.Empty;

	private float loadProgress;
	// Use this for initialization
	void Start ()
	{
		levelName = StaticVariables.sv_LoadScene;

		LoadingScreen.pixelInset = new Rect(0, 0,Screen.width, Screen.height);
		LoadingScreen.transform.localPosition = Vector3.zero;
	
		StartCoroutine(Loading1 (mf_load));
	}

	void Update()
	{
		if(Application.GetStreamProgressForLevel(levelName)==1f)
		{
				
			// Loading waits for both conditions: streaming must be complete and the counter must
			// be at 100.
			if (PercentageVale == 100)
			{
				Invoke ("LoadLevel", 0f);
			}
			InvokeRepeating("PercentageInc",1f,0.01f);
		} else
		{
			InvokeRepeating("PercentageInc",0.01f,0.01f);
		}
	}

	private void LoadLevel()
	{
		Application.LoadLevel (levelName);
		
	}

    public void loadLevel(string levelName)
    {
        StartCoroutine(DisplayLoadingScreen(levelName));
    }
	
	private IEnumerator DisplayLoadingScreen(string levelToLoad)
    {
        AsyncOperation async = Application.LoadLevelAsync(levelToLoad);	

		while (!async.isDone)
		{
			loadProgress = async.progress;	
			print ("PercentageVale : "  + loadProgress);
			Text_Per.text = "Loading" + loadProgress;

			yield return null;
		}
	}
	private void PercentageInc()
    {
        // The counter stops at 100, which the load check above relies on.
        if (PercentageVale < 100)
        {
            PercentageVale += 1;
            Text_Per.text = "Loading..." + PercentageVale + "%";
        }
    }
	
	IEnumerator Loading1 (float _delay)
	{
		yield return new WaitForSeconds (_delay);
		// The coroutines and PercentageInc all write the same text, so whichever writes last is
		// what shows.
		Text_Per.text = "Loading." + PercentageVale + "%";
		StartCoroutine(Loading2 (mf_load));
	}
	
	IEnumerator Loading2 (float _delay)
	{
		yield return new WaitForSeconds (_delay);
		Text_Per.text = "Loading.." + PercentageVale + "%";
		StartCoroutine(Loading3 (mf_load));
	}
	
	IEnumerator Loading3 (float _delay)
	{
		yield return new WaitForSeconds (_delay);
		Text_Per.text = "Loading..." + PercentageVale + "%";
		 // Loading3 starts Loading1 again, so the dot cycle runs until the scene changes.
		 StartCoroutine(Loading1 (mf_load));	
	}
}
