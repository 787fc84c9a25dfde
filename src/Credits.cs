using UnityEngine;

//Sits on the credits texture of the settings page
public class Credits : MonoBehaviour
{
	public static Credits mscript_abt;

	void OnEnable(){ if(mscript_abt == null) mscript_abt = this; }
	void OnDisable(){ if(mscript_abt != null) mscript_abt = null; }

	//hide the credits texture
	public void RemoveCredits()
	{
		guiTexture.enabled = false;
	}
}
