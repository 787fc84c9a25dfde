using UnityEngine;

/// <summary>
/// Applies this level's objectives to GameManager whenever the object is enabled.
/// </summary>
public class SetLevelObjectives : MonoBehaviour 
{
   /// <summary>
   /// ======to activate the level set objecttive set to 0======
   /// </summary>
	public float mf_thisLevelPoints;
   public bool mb_timer;
   public float mf_setTime;
   public Transform mt_startPosi;

	// Use this for initialization
	void OnEnable()
	{
		// Runs on every enable, so GameManager.mstatic_gameManager must already be set, and
		// re-enabling applies the values again.
		StartCheckPoint();
	}
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

   public void StartCheckPoint()
   {
      GameManager.mstatic_gameManager.mf_CheckPoints = mf_thisLevelPoints;
      // Timed levels pass both the time and the start point. Others pass only the start point.
      if(mb_timer == true)
      {
         GameManager.mstatic_gameManager.SetTimerInLevel(mf_setTime, mt_startPosi);
      }
      else
      {
         GameManager.mstatic_gameManager.SetStartPosition(mt_startPosi);
      }
   }
}
