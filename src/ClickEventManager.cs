//Set to 1 by a finished level's menu button, so that the menu opens on the car selection
public static class ClickEventManager
{
	public static int levelcmplt_val;
	public static int level_fail_val;
}
