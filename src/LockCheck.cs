/*
 * Divides the saved driven value by 1000 and sets a flag for each threshold it has reached. The
 * thresholds are not checked in order, and each one is independent of the others. Flags are only
 * ever set to 1 and never cleared. A missing key reads as 0, which sets nothing.
 */
using UnityEngine;

public class LockCheck : MonoBehaviour 
{
	private float mf_distDriven;
	void Start () 
	{
		mf_distDriven = PlayerPrefs.GetFloat(GameSaveData.prefs_driven)/1000;
		CheckingDistanceTravelled();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	private void CheckingDistanceTravelled()
	{
		if (mf_distDriven >= 100) 
		{
			PlayerPrefs.SetInt (GameSaveData.prefs_v2, 1);
		}
		if(mf_distDriven >= 500) 
		{
			PlayerPrefs.SetInt(GameSaveData.prefs_v3,1);
		}
		if (mf_distDriven >= 2000) 
		{
			PlayerPrefs.SetInt (GameSaveData.prefs_v4, 1);
			// Reaching 2000 also sets the unlocked-car count to 10, replacing whatever value was
			// stored.
			PlayerPrefs.SetInt(GameSaveData.prefs_unlockedCars, 10);
		}
		if (mf_distDriven >= 50) 
		{
			PlayerPrefs.SetInt (GameSaveData.prefs_v5, 1);
		}
		if (mf_distDriven >= 250) 
		{
			PlayerPrefs.SetInt (GameSaveData.prefs_v6, 1);
		}
		if (mf_distDriven >= 600) 
		{
			PlayerPrefs.SetInt (GameSaveData.prefs_v7, 1);
		}
		if (mf_distDriven >= 400)
		{
			PlayerPrefs.SetInt (GameSaveData.prefs_v8,1);
		}
		if (mf_distDriven >= 1000) 
		{
			PlayerPrefs.SetInt (GameSaveData.prefs_v9,1);
		}
		if (mf_distDriven >= 1450) 
		{
			PlayerPrefs.SetInt (GameSaveData.prefs_v10,1);
		}
	}
}
