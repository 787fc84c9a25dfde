using UnityEngine;

/// <summary>
/// Toggles rain on or off each time mf_rainTime runs out. The light eases toward 0.1 while it rains
/// and toward 0.5 otherwise.
/// </summary>
public class RainInScene : MonoBehaviour 
{
   GameObject mg_rain;                 //rain gameobject
   Light ml_environmentLight;          //directional light
   public float mf_rainTime;           //random timer for rain/no rain
   public float mf_saveTime;           //to store the time
   bool mb_rain;                       //rain on or off
   bool mb_dark;                       //dark if rain is on
   AudioSource maudio_rain;            //rain sound

	// Use this for initialization
	void Start () 
   {
      // The starting value is kept so every cycle restarts with the same duration.
      mf_saveTime = mf_rainTime;
      mb_rain = false;
      mb_dark = false;
      // The rain object must be the first child.
      mg_rain = transform.GetChild(0).gameObject;
      mg_rain.SetActive (false);

      // The scene needs objects tagged Light and RainSound, otherwise the lookups throw.
      ml_environmentLight = GameObject.FindGameObjectWithTag("Light").GetComponent<Light>();
      maudio_rain = GameObject.FindGameObjectWithTag("RainSound").audio;
	}
	
	// Update is called once per frame
	void Update () 
   {
      mf_rainTime -= Time.deltaTime;  

      if(mf_rainTime <= 0 && mb_rain == false)
      {
         mb_rain = true;
         RainControll();
      }

      //change environment light
      if(mb_dark == false)
      {  //off
         // Lerp by deltaTime closes only part of the gap each frame, so the intensity approaches
         // the target without a hard jump.
         ml_environmentLight.intensity = Mathf.Lerp (ml_environmentLight.intensity,0.5f,Time.deltaTime);
      }
      else
      {  //on
         ml_environmentLight.intensity = Mathf.Lerp (ml_environmentLight.intensity,0.1f,Time.deltaTime);
      }
	}

   public void RainControll()
   {
      if(mg_rain.activeInHierarchy == true)           //on and off
      {
         mg_rain.SetActive(false);
         mb_dark = false;
         maudio_rain.Stop ();
      }
      else
      {
         mg_rain.SetActive(true);
         mb_dark = true;
         maudio_rain.Play ();
      }

      mf_rainTime = mf_saveTime;                   //assign the original random time
      // Clearing mb_rain lets Update fire the next toggle once the timer reaches zero again.
      mb_rain = false;                             //stop the timer
   }
}
