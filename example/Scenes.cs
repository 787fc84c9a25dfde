// The scenes, built in code as the Unity editor would hold them: the project's components with the
// inspector values they need, placeholder textures and clips, one object a line.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builders for each scene. They only create objects and set fields; Engine.Load wakes the scene
/// after the builder returns, so every field set here is in place before any Awake.
/// </summary>
public static class Scenes
{
	// The car models and prefabs, in the order CarDisplay and GameManager index them
	static readonly string[] carNames = { "Car01", "Car02", "Car03", "FastCar", "BlackSUV", "RedSUV", "GreenJeep", "RedJeep", "BlueJeep", "ArmyJeep" };

	/// <summary>
	/// Must run before the first Engine.Load, which ignores unregistered names. StuntScene01 to
	/// StuntScene06 share the Stunt builder, so those six scenes are identical.
	/// </summary>
	public static void Register()
	{
		Add("Menu", Menu);
		Add("LoadingScene", Loading);
		Add("Traffic", Traffic);
		for (int i = 1; i <= 6; i++) Add("StuntScene0" + i, Stunt);
	}

	/// <summary>
	/// Wraps the builder so that each load prints the scene name first; adding the same name again
	/// replaces the earlier builder.
	/// </summary>
	static void Add(string name, Action build) { Engine.AddScene(name, () => { Console.WriteLine("scene " + name); build(); }); }

	static void Menu()
	{
		// The display car is tagged Player, with its body collider and four wheels as children so
		// they move with it.
		GameObject car = O("MenuCar", null, "Player", 0, 0, 10);
		Add<Rigidbody>(car);
		Add<Collider>(O("PlayerBody", car, "PlayerBody"));
		foreach (string wheel in new[] { "BackLeft", "BackRight", "FrontLeft", "FrontRight" }) Add<Wheel>(O(wheel, car, wheel));
		// Add<Collider> returns the collider, and its gameObject then takes IntroCarStop.
		Add<IntroCarStop>(Add<Collider>(O("CarStopPoint", null, null, 0, 0, 10)).gameObject);

		GameObject cam = O("MainCamera", null, null, 0, 3, 0);
		ShowCarIntro intro = Add<ShowCarIntro>(cam);
		InCamera follow = Add<InCamera>(cam);
		// Disabled before the scene wakes, so it gets Awake but no OnEnable until a script enables
		// it.
		follow.enabled = false;
		follow.target = car.transform;
		intro.mscript_cam = follow;
		intro.mt_car = car.transform;
		intro.mt_iniCam = O("IniCam", null, null, 0, 3, 2).transform;
		intro.mt_dummy = O("CamDummy", null, null, 0, 3, 0).transform;
		intro.mt_settingsLook = O("SettingsLook", null, null, -10, 2, 10).transform;
		intro.mt_storeLook = O("StoreLook", null, null, 10, 2, 10).transform;
		intro.mt_GameModeLook = O("GameModeLook", null, null, 0, 2, 20).transform;
		intro.mt_CarSelectionLook = O("CarSelectionLook", null, null, 0, 0, 10).transform;
		// Each camera path registers under its pathName when the scene wakes; the tween starts
		// from the camera's own position, so each path lists only the points after it.
		Path("CamSettings", new Vector3(-3, 3, 2), new Vector3(-5, 3, 6));
		Path("CamStore", new Vector3(3, 3, 2), new Vector3(5, 3, 6));
		Path("CamGameMode", new Vector3(0, 4, 4), new Vector3(0, 4, 12));
		Path("CamCarSelection", new Vector3(2, 2, 4), new Vector3(0, 2, 5));

		MenuHandler menu = Add<MenuHandler>(O("MenuHandler"));
		// Every page starts at x 1, one screen to the right, and MoveInGUI slides it to x 0.
		menu.ms_introUI = Page("IntroUI");
		menu.ms_optionUI = Page("OptionUI");
		menu.ms_settingsUI = Page("SettingsUI");
		menu.ms_storeUI = Page("StoreUI");
		menu.ms_gameModeUI = Page("GameModeUI");
		menu.ms_carSelectUI = Page("CarSelectUI");
		GameObject introUI = menu.ms_introUI.gameObject, carSelectUI = menu.ms_carSelectUI.gameObject;
		// Placed under IntroUI, so its position is relative to the page; y -0.282 puts it below
		// the bottom edge.
		menu.mgui_slider = Gui("Slider", introUI, 0.5f, -0.282f);
		menu.mg_slider = menu.mgui_slider.gameObject;
		menu.mtex_sliderBtn = menu.mgui_slider.texture;
		menu.mtex_slider = Tex("SliderOpen");
		menu.btn_slideUp = Gui("SlideUp", introUI, 0.5f, 0.05f).gameObject;
		// These buttons are children of the slider, so they move with it.
		menu.btn_slideDown = Gui("SlideDown", menu.mg_slider, 0, 0.25f).gameObject;
		menu.btn_Setting = Sized(Gui("SettingsBtn", menu.mg_slider, -0.2f, 0.15f));
		menu.btn_store = Sized(Gui("StoreBtn", menu.mg_slider, 0, 0.15f));
		menu.btn_MoreGame = Sized(Gui("MoreGamesBtn", menu.mg_slider, 0.2f, 0.15f));
		menu.mscript_RemoveAds = Add<BtnEffect>(Gui("RemoveAdsBtn", introUI, 0.9f, 0.1f).gameObject);
		menu.mscript_UnlockCars = Add<BtnEffect>(Gui("UnlockCarsBtn", carSelectUI, 0.1f, 0.1f).gameObject);
		menu.mg_vehicleSlider = Gui("VehicleSwitch", carSelectUI, 0.5f, 0.1f).gameObject;
		// KmText and LockText have no parent, so page slides do not move them.
		menu.mg_kmText = Text("KmText", null, 0.9f, 0.92f).gameObject;
		menu.mg_lockText = Text("LockText", null, 0.575f, 0.87f).gameObject;
		menu.mgui_finger = Gui("Finger", carSelectUI, 0.5f, 0.3f);
		Add<Credits>(Gui("CreditsTex", menu.ms_settingsUI.gameObject, 0.5f, 0.5f).gameObject);

		CarDisplay display = Add<CarDisplay>(O("CarDisplay", null, null, 0, 0, 10));
		// One child per car name, in carNames order, so CarShow(1) shows Car01 and sets
		// sv_carSelectedNumber to 0.
		display.mg_cars = carNames.Select(n => O(n, display.gameObject)).ToArray();
		SoundControl sound = Add<SoundControl>(Gui("SoundBtn", null, 0.9f, 0.9f).gameObject);
		sound.Btn_Sound = sound.guiTexture;
		sound.Sound_On_Texture = Tex("SoundOn");
		sound.Sound_Off_Texture = Tex("SoundOff");
		Add<LockCheck>(O("LockCheck"));
		Add<RotateObj>(O("LevelStar", null, null, 2, 1, 10));
		// Menu, Traffic and Stunt end with Common; the loading scene gets no SoundsManager or
		// gameConfigs.
		Common();
	}

	static void Loading()
	{
		// One 1024 by 640 texture is the screen for both LoadingScene and LoadGame.
		GUITexture screen = Gui("LoadingScreen", null, 0, 0, null, 1024, 640);
		Add<LoadingScene>(screen.gameObject)._loadingScreen = screen;
		LoadGame load = Add<LoadGame>(O("LoadGame"));
		load.LoadingScreen = screen;
		load.Text_Per = Text("LoadingText", null, 0.5f, 0.1f);
		load.mf_load = 0.1f;
	}

	static void Traffic()
	{
		GameObject managerObj = O("GameManager");
		GameManager manager = Add<GameManager>(managerObj);
		// GameManager and LevelLockManager share one object.
		manager._locks = Add<LevelLockManager>(managerObj);
		// Range(2, 9) counts from 2 to 10, giving nine renderers, Lock2 to Lock10.
		manager._locks.mrend_lock = Enumerable.Range(2, 9).Select(n => Add<MeshRenderer>(O("Lock" + n))).ToArray();
		// The ten cars are prefabs in carNames order, outside the scene's object list, so
		// Engine.Find and the scene wake skip them. Index 0 is Car01, matching the number
		// CarDisplay stores.
		manager.mg_carArray = carNames.Select(n => Car(n, true)).ToArray();
		manager.mt_iniPosi = O("StartPoint", null, null, 0, 0, 5).transform;
		Controls();
		Add<MeshRenderer>(O("Arrow", null, "ArrowDirection", 0, 2, 0));
		manager.mg_timerUIDisplay = O("TimerDisplay");
		Text("Timer", manager.mg_timerUIDisplay, 0.5f, 0.95f, "Timer");
		manager.mg_levelNotUI = O("LevelTypeUI");
		Gui("PlayGame", null, 0.45f, 0.1f, "PlayGame");
		manager.mg_levelParent = O("LevelParent");
		List<GameObject> checkPoints = new List<GameObject>();
		// Levels 3, 5, 7 and 9 each get an activator tagged Level plus the number at x n*10 (x 50
		// for level 5), a car position, and a level root holding the objectives, the start and two
		// check points. CheckPointManager therefore gets eight check points.
		foreach (int n in new[] { 3, 5, 7, 9 })
		{
			GameObject activator = O("CheckPointLvl" + n + "_Activator", manager.mg_levelParent, "Level" + n, n * 10, 0, 20);
			LevelDetector detector = Add<LevelDetector>(Add<Collider>(activator).gameObject);
			detector.mt_levelCarPosi = O("Lvl" + n + "CarPosi", null, null, n * 10, 0, 30).transform;
			// Created inactive, so the level's scripts do not wake until the level is switched on.
			detector.mg_level = O("Lvl" + n, null, null, n * 10, 0, 40, false);
			SetLevelObjectives objectives = Add<SetLevelObjectives>(detector.mg_level);
			objectives.mf_thisLevelPoints = 2;
			// Every level here is worth 2 points with 75 s set; level 9 alone runs without the
			// timer.
			objectives.mb_timer = n != 9;
			objectives.mf_setTime = 75;
			objectives.mt_startPosi = O("Lvl" + n + "Start", detector.mg_level).transform;
			// Check points sit at local z 50 and 100 under the level root and stay hidden while it
			// is inactive.
			checkPoints.Add(O("Lvl" + n + "Check1", detector.mg_level, null, 0, 0, 50));
			checkPoints.Add(O("Lvl" + n + "Check2", detector.mg_level, null, 0, 0, 100));
		}
		foreach (int n in new[] { 1, 2, 4, 6, 8, 10 })
			Add<LevelDetector>(Add<Collider>(O("StuntLvl" + n + "_Activator", manager.mg_levelParent, "Stunt", -n * 10, 0, 20)).gameObject);
		Add<CheckPointManager>(O("CheckPointManager")).mg_checkPoints = checkPoints.ToArray();
		manager.mscript_levelWinUI = Page("LevelWinUI");
		manager.mscript_levelFailUI = Page("LevelFailUI");
		manager.mgui_tuts = Gui("Tutorial", null, 0.5f, 0.5f, null, 640, 400);
		// The tutorial texture starts disabled.
		manager.mgui_tuts.enabled = false;
		manager.mtext_dCount = Text("DiamondCount", null, 0.1f, 0.95f);
		RainInScene rain = Add<RainInScene>(O("Rain"));
		rain.mf_rainTime = 20;
		O("RainFx", rain.gameObject);
		Add<Light>(O("EnvLight", null, "Light")).intensity = 0.5f;
		Add<AudioSource>(O("RainSound", null, "RainSound")).clip = Clip("Rain");
		Add<HandBrake>(O("HandBrake"));
		Add<AchievementHandler>(O("AchievementHandler"));
		Common();
	}

	static void Stunt()
	{
		// LevelManager with its win, fail and rate-me UI, then the car, controls and two save
		// points.
		LevelManager manager = Add<LevelManager>(O("LevelManager"));
		manager.mscript_levelWinUI = Page("LevelWinUI");
		manager.mscript_levelFailUI = Page("LevelFailUI");
		// The fail panel starts inactive.
		manager.levelFailUI = O("LevelFailPanel", null, null, 0, 0, 0, false);
		manager.rateMeUI = O("RateMeUI");
		RateMeUI rate = Add<RateMeUI>(manager.rateMeUI);
		// 1280 by 800 matches the screen size the engine reports.
		rate.ScreenWidth = 1280;
		rate.ScreenHeight = 800;
		rate.OkBtn = Gui("OkBtn", manager.rateMeUI, 0.4f, 0.3f);
		rate.CloseBtn = Gui("CloseBtn", manager.rateMeUI, 0.6f, 0.3f);
		manager.rateMeClose = rate.CloseBtn.gameObject;
		// Not a prefab here: the stunt car stays in the scene and wakes with it.
		Car("StuntCar", false);
		Controls();
		Add<SavePoint>(Add<Collider>(O("SavePoint1", null, null, 0, 0, 50)).gameObject);
		Add<SavePoint>(Add<Collider>(O("SavePoint2", null, null, 20, 0, 100)).gameObject);
		Add<AchievementHandler>(O("AchievementHandler"));
		Common();
	}

	// The player car; a prefab is not in the scene
	static GameObject Car(string name, bool prefab)
	{
		GameObject car = O(name, null, "Player");
		Add<Rigidbody>(car);
		Add<CarController>(car);
		Add<ControlEnabled>(car);
		Add<Collider>(O("PlayerBody", car, "PlayerBody"));
		// Asset takes the car and its PlayerBody child out of the scene's object list.
		if (prefab) Engine.Asset(car);
		return car;
	}

	static void Controls()
	{
		// Empty tagged objects; the Button, Tilt and Steer tags are the same strings
		// ControlEnabled stores.
		O("PausePage", null, "PausePage");
		O("PlayAreaUI", null, "PlayAreaUI");
		O("ButtonControl", null, "Button");
		O("TiltControl", null, "Tilt");
		O("SteerControl", null, "Steer");
	}

	static void Common()
	{
		SoundsManager sounds = Add<SoundsManager>(O("SoundsManager"));
		sounds._levelWin = Clip("LevelWin");
		sounds._levelFail = Clip("LevelFail");
		sounds._afterStart = Clip("AfterStart");
		Add<gameConfigs>(O("gameConfigs"));
	}

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are relative to the parent. With the
	/// defaults, the object is active at the local origin.
	/// </summary>
	static GameObject O(string name, GameObject parent = null, string tag = null, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		GameObject g = new GameObject(name);
		// A null tag leaves the object's default tag.
		if (tag != null) g.tag = tag;
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// Returns the added component so that calls can chain onto its gameObject.
	/// </summary>
	static T Add<T>(GameObject g) where T : Component, new() { return g.AddComponent<T>(); }

	// A GUI page, authored one screen-width to the right
	static UIparent Page(string name) { return Add<UIparent>(O(name, null, null, 1, 0)); }

	// A GUI texture with its inset centred on its position
	static GUITexture Gui(string name, GameObject parent, float x, float y, string tag = null, int width = 128, int height = 64)
	{
		// x and y become the localPosition, which is a screen fraction for a GUI with no parent.
		GUITexture gui = Add<GUITexture>(O(name, parent, tag, x, y));
		gui.texture = Tex(name, width, height);
		// Integer halves centre the inset: 128 by 64 gives (-64, -32), and an odd width such as
		// 129 gives -64 and leaves 65 pixels to the right.
		gui.pixelInset = new Rect(-width / 2, -height / 2, width, height);
		return gui;
	}

	/// <summary>
	/// Adds GuiTextureResolution and hands back the same texture for assignment.
	/// </summary>
	static GUITexture Sized(GUITexture gui) { Add<GuiTextureResolution>(gui.gameObject); return gui; }
	static GUIText Text(string name, GameObject parent, float x, float y, string tag = null) { return Add<GUIText>(O(name, parent, tag, x, y)); }
	/// <summary>
	/// Placeholder textures carry only a name and a size; the defaults match Gui's.
	/// </summary>
	static Texture Tex(string name, int width = 128, int height = 64) { return new Texture { name = name, width = width, height = height }; }
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	static void Path(string name, params Vector3[] nodes)
	{
		// pathName is set during the build, before the scene wakes and the path registers under
		// that name; the nodes are appended to the component's initially empty list.
		iTweenPath path = Add<iTweenPath>(O(name));
		path.pathName = name;
		path.nodes.AddRange(nodes);
	}
}
