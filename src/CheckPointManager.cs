using UnityEngine;

//Holds the level's check points
public class CheckPointManager : MonoBehaviour
{
	public static CheckPointManager mscript_chckpnt;
	public GameObject[] mg_checkPoints;

	void OnEnable(){ if(mscript_chckpnt == null) mscript_chckpnt = this; }
	void OnDisable(){ if(mscript_chckpnt != null) mscript_chckpnt = null; }

	//1 makes every check point active again, so that they can be collected again
	public void CheckPointControl(int _state)
	{
		foreach(GameObject mg_checkPoint in mg_checkPoints)
		{
			mg_checkPoint.SetActive(_state == 1);
		}
	}
}
