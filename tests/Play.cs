using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the start's scenes with typed commands, as a player would
static class Play
{
	// Clears what carries across scene loads, lets the test set its own state, then loads the scene
	public static void Start(string scene, Action before = null)
	{
		Scenes.Register();
		PlayerPrefs.DeleteAll();
		foreach (FieldInfo f in typeof(StaticVariables).GetFields()) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		ClickEventManager.levelcmplt_val = ClickEventManager.level_fail_val = 0;
		SoundControl.Sound = true;
		AudioListener.volume = 1;
		Time.timeScale = 1;
		LevelManager.RateMeCount = 0;
		MobileNativeDialog.open = null;
		if (before != null) before();
		Engine.Load(scene);
	}

	// What the commands printed; no script may throw
	public static string Run(params string[] lines)
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try { foreach (string line in lines) Commands.Run(line); }
		finally { Console.SetOut(console); }
		Assert.False(output.ToString().Contains("Exception"), output.ToString());
		return output.ToString();
	}

	public static GameObject Obj(string name) { return Engine.Find(name); }
	public static T Get<T>(string name) where T : class { return Engine.Find(name).GetComponent<T>(); }
	public static float X(string name) { return Engine.Find(name).transform.position.x; }
	public static bool Shown(string name) { return Get<GUITexture>(name).enabled; }
}
