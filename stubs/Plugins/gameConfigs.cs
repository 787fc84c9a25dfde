// Stand-in for the publisher's ad SDK: it prints the page it is asked to run; mee is set while a
// gameConfigs object is in the scene.
using UnityEngine;

public class gameConfigs : MonoBehaviour
{
	public static gameConfigs mee;
	public const string MENU_page = "MENU", LEVELCOMPLETE_page = "LEVELCOMPLETE", LEVELFAIL_page = "LEVELFAIL";

	void OnEnable() { mee = this; }
	void OnDisable() { if (mee == this) mee = null; }

	public void runActions(string page) { print("gameConfigs.runActions " + page); }
}
