using UnityEngine;

public class SavePoint : MonoBehaviour 
{
	// Use this for initialization
	void Start () {
	
	}

   /// <summary>
   /// Only the PlayerBody collider counts. The checkpoint hands over its own transform as the saved
   /// position, then destroys itself so it saves only once.
   /// </summary>
   void OnTriggerEnter(Collider _savePoint)
   {
      if(_savePoint.tag == "PlayerBody")       //when car pass through save point trigger
      {
         LevelManager.mscript_levelManager.SaveLevelPoint(this.gameObject.transform); //store the actual pos of the car in leel manager
         Destroy(gameObject);                 //save poit trigger destroy after clonning the pass
      }
   }
}
