/*
 * Publishes the first enabled SoundsManager as _instance, so scripts reach the clips Scenes.Common
 * assigns.
 */
using UnityEngine;

//Holds the game's sound clips
public class SoundsManager : MonoBehaviour
{
	public static SoundsManager _instance;
	public AudioClip _levelWin;
	public AudioClip _levelFail;
	public AudioClip _afterStart;

	void OnEnable(){ if(_instance == null) _instance = this; }
	void OnDisable(){ if(_instance != null) _instance = null; }
}
