//Static variables that carry the game state across the scene loads
public class StaticVariables
{
	//car chosen in the car selection
	public static int sv_carSelectedNumber;
	public static string sv_carSelected;
	//game mode chosen is the scene to load
	public static string sv_gameModeSelected;
	//level being played and the scene the loading screen loads
	public static string sv_levelName;
	public static string sv_LoadScene;
	//level state
	public static bool sv_tutorialSeen;
	public static bool sv_levelComplete;
	public static bool sv_levelFailed;
	public static bool sv_levelTypeStunt;
	public static bool sv_rateNow;
	//achievements unlocked
	public static bool sv_noviceTH;
	public static bool sv_mediocreTH;
	//controls chosen in the settings
	public static bool sv_tiltControl;
	public static bool sv_steeringControl;
	public static bool sv_btnController;
	//menu camera
	public static bool sv_cameraInPosi;
	//touch input instead of the mouse
	public static bool forMobile;
}
