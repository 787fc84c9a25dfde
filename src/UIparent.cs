using UnityEngine;

//Parent of one GUI page; pages are placed off the screen and slide in and out
public class UIparent : MonoBehaviour
{
	//slide the page onto the screen
	public void MoveInGUI()
	{
		iTween.MoveTo(gameObject, iTween.Hash("x", 0, "Delay", 0, "time", 1, "easetype", iTween.EaseType.easeInOutSine));
	}

	//slide the page one screen width to the right, so nothing on it can be tapped
	public void MoveOutGUI()
	{
		iTween.MoveTo(gameObject, iTween.Hash("x", 1, "Delay", 0, "time", 1, "easetype", iTween.EaseType.easeInOutSine));
	}
}
