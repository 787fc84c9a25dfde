using UnityEngine;

//Button animation: the button's texture blinks while the effect is on
public class BtnEffect : MonoBehaviour
{
	bool mb_effect;
	float mf_blinkTime;

	void Update ()
	{
		if(mb_effect)
		{
			mf_blinkTime += Time.deltaTime;
			//flip the texture every half second
			if(mf_blinkTime >= 0.5f)
			{
				mf_blinkTime = 0;
				guiTexture.enabled = !guiTexture.enabled;
			}
		}
	}

	public void BtnEffectOn()
	{
		mb_effect = true;
		mf_blinkTime = 0;
	}

	//stop the animation and leave the button shown
	public void BtnEffectOff()
	{
		mb_effect = false;
		guiTexture.enabled = true;
	}
}
