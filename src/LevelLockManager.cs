/*
 * Hides the lock meshes on the level-select screen according to the saved count of unlocked
 * levels. Start calls SetLocks once. SetLocks reads the same PlayerPrefs key and takes a single
 * branch. A value N from 2 to 9 disables renderers 0 through N-2, and any value of 10 or more
 * disables renderers 0 through 8. Renderers are only ever disabled here, so calling SetLocks again
 * with a lower saved value does not bring any lock back.
 */
using UnityEngine;

public class LevelLockManager : MonoBehaviour 
{
	//Mesh Renderer
	public MeshRenderer[] mrend_lock;
	// Use this for initialization
	void Start ()
	{
        SetLocks();
	}

    /// <summary>
    /// The branches are checked in rising order, so the first bound that fits wins. A value of 5
    /// fails the checks for 2, 3 and 4 and matches the check for 5, which disables locks 0 to 3.
    /// </summary>
    public void SetLocks()
    {
		// A missing key reads as 0: below 2 no level is unlocked and every lock stays. Lock 0 hides
		// from 2 on.
		if(PlayerPrefs.GetInt (GameSaveData.prefs_unlockedLevels) < 2 ) return;
		if(PlayerPrefs.GetInt (GameSaveData.prefs_unlockedLevels) <= 2 )
		{
			mrend_lock[0].enabled =false;
		}
		else if(PlayerPrefs.GetInt (GameSaveData.prefs_unlockedLevels) <= 3 )
		{
			mrend_lock[0].enabled =false;
			mrend_lock[1].enabled =false;
		}
		else if(PlayerPrefs.GetInt (GameSaveData.prefs_unlockedLevels) <= 4 )
		{
			mrend_lock[0].enabled =false;
			mrend_lock[1].enabled =false;
			mrend_lock[2].enabled =false;
		}
		else if(PlayerPrefs.GetInt (GameSaveData.prefs_unlockedLevels) <= 5 )
		{
			mrend_lock[0].enabled =false;
			mrend_lock[1].enabled =false;
			mrend_lock[2].enabled =false;
			mrend_lock[3].enabled =false;
		}
		else if(PlayerPrefs.GetInt (GameSaveData.prefs_unlockedLevels) <= 6 )
		{
			mrend_lock[0].enabled =false;
			mrend_lock[1].enabled =false;

			mrend_lock[2].enabled =false;
			mrend_lock[3].enabled =false;
			mrend_lock[4].enabled =false;
		}
		else if(PlayerPrefs.GetInt (GameSaveData.prefs_unlockedLevels) <= 7 )
		{
			mrend_lock[0].enabled =false;
			mrend_lock[1].enabled =false;
			mrend_lock[2].enabled =false;
			mrend_lock[3].enabled =false;
			mrend_lock[4].enabled =false;
			mrend_lock[5].enabled =false;
		}
		else if(PlayerPrefs.GetInt (GameSaveData.prefs_unlockedLevels) <= 8 )
		{
			mrend_lock[0].enabled =false;
			mrend_lock[1].enabled =false;
			mrend_lock[2].enabled =false;
			mrend_lock[3].enabled =false;
			mrend_lock[4].enabled =false;
			mrend_lock[5].enabled =false;
			mrend_lock[6].enabled =false;
		}
		else if(PlayerPrefs.GetInt (GameSaveData.prefs_unlockedLevels) <= 9 )
		{
			mrend_lock[0].enabled =false;
			mrend_lock[1].enabled =false;
			mrend_lock[2].enabled =false;
			mrend_lock[3].enabled =false;
			mrend_lock[4].enabled =false;
			mrend_lock[5].enabled =false;
			mrend_lock[6].enabled =false;
			mrend_lock[7].enabled =false;
		}
		else if(PlayerPrefs.GetInt (GameSaveData.prefs_unlockedLevels) >= 10 )
		{
			// Every value from 2 to 9 is handled above, so this branch catches everything else.
			// The array must hold at least 9 renderers, or the indexing throws
			// IndexOutOfRangeException.
			mrend_lock[0].enabled =false;
			mrend_lock[1].enabled =false;
			mrend_lock[2].enabled =false;
			mrend_lock[3].enabled =false;
			mrend_lock[4].enabled =false;
			mrend_lock[5].enabled =false;
			mrend_lock[6].enabled =false;
			mrend_lock[7].enabled =false;
			mrend_lock[8].enabled =false;
		}
    }
}
