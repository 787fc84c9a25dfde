/*
 * Runs the Menu and LoadingScene scenes headless through the statically imported Play helpers and
 * checks their flow. Each test begins with Start, sometimes given an action that sets static or
 * saved state. Run then feeds commands such as wait, press, tap, enter, answer and load, and
 * returns their text output for Contains checks. Obj, Get and Shown read objects, components and
 * visibility back between commands. The waits in each test are set a little past the moment a
 * camera move, page slide or blink is expected to have finished.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
	[Fact]
	public void FreshStartTurnsToTheCarShowsTheIntroThenOrbits()
	{
		Start("Menu");
		Run("wait 2.1");
		Assert.True(Get<InCamera>("MainCamera").enabled);
		Assert.True(Obj("MainCamera").transform.eulerAngles.x > 1);
		Run("wait 3");
		// With a precision of 2, xUnit rounds both values to two decimals, so any position between
		// -0.005 and 0.005 counts as 0.
		Assert.Equal(0, X("IntroUI"), 2);
		Assert.True(Shown("SlideUp"));
		Run("wait 1");
		Vector3 before = Obj("MainCamera").transform.position, car = Obj("MenuCar").transform.position;
		Run("wait 1");
		Vector3 after = Obj("MainCamera").transform.position;
		// Vector3 equality treats a difference under 1e-5 in length as equal, so the camera must
		// have moved more than that in one second.
		Assert.NotEqual(before, after);
		// An unchanged distance to MenuCar, to three decimals, shows that the camera is orbiting
		// the car rather than flying past it.
		Assert.Equal(Vector3.Distance(before, car), Vector3.Distance(after, car), 3);
	}

	[Fact]
	public void CarStopPointStopsTheCarAndBringsTheIntroIn()
	{
		Start("Menu");
		// The trigger entry on CarStopPoint alone, without the 2.1 second wait of a fresh start,
		// should freeze the car and slide the intro in.
		Run("enter CarStopPoint PlayerBody", "wait 1.1");
		Assert.True(Get<Rigidbody>("MenuCar").isKinematic);
		foreach (string wheel in new[] { "BackLeft", "BackRight", "FrontLeft", "FrontRight" }) Assert.False(Get<Wheel>(wheel).enabled);
		Assert.Equal(0, X("IntroUI"), 2);
		Run("wait 4");
		Assert.True(Shown("SlideUp"));
	}

	[Fact]
	public void OptionSliderSlidesInAndOut()
	{
		Start("Menu");
		Run("press MenuHandler OptionIn");
		Assert.False(Shown("SlideUp"));
		Run("wait 1.1");
		// The slider is expected at y 0 when open and at -0.282 when closed, with its texture
		// switching between SliderOpen and Slider.
		Assert.Equal(0, Obj("Slider").transform.position.y, 3);
		Assert.True(Shown("SlideDown") && Shown("SettingsBtn") && Shown("StoreBtn") && Shown("MoreGamesBtn"));
		Assert.Equal("SliderOpen", Get<GUITexture>("Slider").texture.name);
		Run("press MenuHandler OptionOut");
		Assert.False(Shown("SlideDown") || Shown("SettingsBtn") || Shown("StoreBtn") || Shown("MoreGamesBtn"));
		Run("wait 1.1");
		Assert.Equal(-0.282f, Obj("Slider").transform.position.y, 3);
		Assert.True(Shown("SlideUp"));
		Assert.Equal("Slider", Get<GUITexture>("Slider").texture.name);
	}

	[Fact]
	public void SettingsCameraBringsTheSettingsPageAndRemoveUIOneTakesItOut()
	{
		Start("Menu");
		Run("wait 6", "press MainCamera SettingsCam", "wait 3.2");
		// Assert.Equal on Vector3 goes through the stub's Equals, so the camera only has to come
		// within 1e-5 of (-5, 3, 6).
		Assert.Equal(new Vector3(-5, 3, 6), Obj("MainCamera").transform.position);
		Assert.Equal(1, X("IntroUI"), 2);
		Assert.Equal(0, X("SettingsUI"), 2);
		// The RemoveUI argument picks the page: 0 takes out the intro, 1 the settings and store
		// pages, 2 the game mode page and 3 car selection, as this test and
		// RemoveUIHelpersTakeTheirPagesOut expect.
		Run("press MenuHandler RemoveUI 1", "wait 1.1");
		Assert.Equal(1, X("SettingsUI"), 2);
		Assert.Equal(1, X("StoreUI"), 2);
		Assert.False(Shown("CreditsTex"));
	}

	[Fact]
	public void StoreCameraBringsTheStorePage()
	{
		Start("Menu");
		Run("wait 6", "press MainCamera StoreCam", "wait 3.2");
		Assert.Equal(new Vector3(5, 3, 6), Obj("MainCamera").transform.position);
		Assert.Equal(0, X("StoreUI"), 2);
	}

	[Fact]
	public void GameModeCameraBringsTheGameModePageAndStopsTheButtonEffects()
	{
		Start("Menu");
		Run("wait 6.3");
		// Two samples 0.3 seconds apart catch the blinking button hidden at one of them, whatever
		// the phase of the blink.
		bool blinked = !Shown("RemoveAdsBtn");
		Run("wait 0.3");
		Assert.True(blinked || !Shown("RemoveAdsBtn"));
		string output = Run("press MainCamera GameModeCam", "wait 3.2");
		Assert.Equal(new Vector3(0, 4, 12), Obj("MainCamera").transform.position);
		Assert.Equal(0, X("GameModeUI"), 2);
		Assert.Equal(1, X("CarSelectUI"), 2);
		Assert.Contains("sound AfterStart", output);
		// After the game mode camera, both buttons must be shown at two samples 0.3 seconds apart,
		// so their blinking has stopped.
		foreach (string wait in new[] { "wait 0.3", "wait 0.3" })
		{
			Run(wait);
			Assert.True(Shown("RemoveAdsBtn") && Shown("UnlockCarsBtn"));
		}
	}

	[Fact]
	public void CarSelectionBringsThePageSelectsCar01AndShowsTheSwitch()
	{
		Start("Menu");
		Run("wait 6", "press MainCamera CarSelection", "wait 3.1");
		Assert.Equal(0, X("CarSelectUI"), 2);
		// The selected car number is zero-based, so Car01 is 0.
		Assert.Equal("Car01", StaticVariables.sv_carSelected);
		Assert.Equal(0, StaticVariables.sv_carSelectedNumber);
		Run("wait 0.6");
		Assert.True(Obj("VehicleSwitch").activeSelf);
		Assert.Equal(1, Get<GUIText>("KmText").color.a, 2);
		Assert.Equal(1, Get<GUIText>("LockText").color.a, 2);
		Assert.Equal(0.9f, X("KmText"), 3);
		Assert.Equal(0.575f, X("LockText"), 3);
		Run("wait 1");
		Assert.Equal(0, Get<GUITexture>("Finger").color.a, 2);
	}

	[Fact]
	public void ThirdCarSelectionAsksToUnlockAllCarsAndBillingAnswersUnpaid()
	{
		Start("Menu");
		// The first two presses only answer "no dialog is open", so the dialog first appears on
		// the third press.
		string output = Run("press MenuHandler CarSelection", "press MenuHandler CarSelection", "answer yes");
		Assert.Contains("no dialog is open", output);
		output = Run("press MenuHandler CarSelection", "answer yes");
		Assert.Contains("dialog: Unlock All Cars", output);
		Assert.Contains("GoogleIAB.purchaseProduct unlock_all_cars: unpaid", output);
		Assert.Equal(0, PlayerPrefs.GetInt(GameSaveData.prefs_unlockedCars));
		Assert.Equal(0, PlayerPrefs.GetInt(GameSaveData.prefs_v2));
		// Three more presses bring the dialog back, and answering no must not reach the purchase
		// call.
		output = Run("press MenuHandler CarSelection", "press MenuHandler CarSelection", "press MenuHandler CarSelection", "answer no");
		Assert.Contains("No button pressed", output);
		Assert.DoesNotContain("purchaseProduct", output);
	}

	[Fact]
	public void ThePickedCarIsShownAndCar01StartsTheChosenMode()
	{
		Start("Menu", () => StaticVariables.sv_gameModeSelected = "Traffic");
		Run("press CarDisplay CarShow 3", "press CarDisplay ShowCars");
		Assert.True(Obj("Car03").activeSelf);
		Assert.False(Obj("Car01").activeSelf || Obj("ArmyJeep").activeSelf);
		Assert.Equal("Car03", StaticVariables.sv_carSelected);
		// CarShow 3 selects Car03, whose zero-based number is 3 - 1 = 2, and hides every other
		// car.
		Assert.Equal(2, StaticVariables.sv_carSelectedNumber);
		Run("press CarDisplay CarShow 1", "press MenuHandler StartGame");
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		Assert.Equal("Traffic", StaticVariables.sv_LoadScene);
	}

	[Fact]
	public void ALockedCarDoesNotStartAndAnUnlockedOneDoes()
	{
		Start("Menu");
		// Car 10 starts locked, so StartGame leaves the menu loaded until its saved flag prefs_v10
		// is set to 1.
		Run("press CarDisplay CarShow 10", "press MenuHandler StartGame");
		Assert.Equal("Menu", Application.loadedLevelName);
		PlayerPrefs.SetInt(GameSaveData.prefs_v10, 1);
		Run("press MenuHandler StartGame");
		Assert.Equal("LoadingScene", Application.loadedLevelName);
	}

	[Fact]
	public void PromoCodeUnlocksEveryCarAndLevel()
	{
		Start("Menu");
		Run("press MenuHandler CallPlayerPrefs");
		foreach (string car in new[] { "c1", "c2", "c3", "c4", "c5", "c6", "c7", "c8", "c9", "c10" }) Assert.Equal(1, PlayerPrefs.GetInt(car));
		Assert.Equal(10, PlayerPrefs.GetInt(GameSaveData.prefs_unlockedLevels));
		Assert.Equal(10, PlayerPrefs.GetInt(GameSaveData.prefs_unlockedCars));
	}

	[Theory]
	[InlineData(600000f, "c2 c3 c5 c6 c7 c8")]
	[InlineData(49000f, "")]
	public void DistanceDrivenUnlocksTheCarsWhoseThresholdItPasses(float driven, string unlocked)
	{
		// With 600000 driven, c4, c9 and c10 stay locked. With 49000 the expected list is "",
		// which splits into one empty entry, so no car matches and every car expects 0.
		Start("Menu", () => PlayerPrefs.SetFloat(GameSaveData.prefs_driven, driven));
		Run("wait 0.1");
		foreach (string car in new[] { "c2", "c3", "c4", "c5", "c6", "c7", "c8", "c9", "c10" })
			Assert.Equal(unlocked.Split(' ').Contains(car) ? 1 : 0, PlayerPrefs.GetInt(car));
	}

	[Fact]
	public void SoundButtonMutesAndUnmutes()
	{
		Start("Menu");
		Run("tap SoundBtn");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("SoundOff", Get<GUITexture>("SoundBtn").texture.name);
		// While muted, switching to the game mode page must not print the AfterStart sound.
		Assert.DoesNotContain("sound AfterStart", Run("press MenuHandler GameMode"));
		Run("tap SoundBtn");
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal("SoundOn", Get<GUITexture>("SoundBtn").texture.name);
		Assert.Contains("sound AfterStart", Run("press MenuHandler GameMode"));
	}

	[Fact]
	public void ReturnFromACompletedLevelOpensOnCarSelection()
	{
		Start("Menu", () => ClickEventManager.levelcmplt_val = 1);
		Run("wait 2.1");
		// The completed-level flag is consumed on entry and reset to 0, and the menu opens on
		// Car01 with the camera at (0, 2, 5).
		Assert.Equal(0, ClickEventManager.levelcmplt_val);
		Assert.True(Obj("Car01").activeSelf);
		Assert.False(Obj("Car02").activeSelf);
		Assert.Equal(new Vector3(0, 2, 5), Obj("MainCamera").transform.position);
		Run("wait 1");
		Assert.Equal(0, X("CarSelectUI"), 2);
	}

	[Fact]
	public void AfterAFailedLevelTheIntroDoesNotReplay()
	{
		Start("Menu", () => ClickEventManager.level_fail_val = 1);
		string output = Run("wait 7");
		Assert.Equal(0, ClickEventManager.level_fail_val);
		// The intro prints "in start if" when it plays, so its absence over seven seconds shows
		// the intro was skipped after a failure.
		Assert.DoesNotContain("in start if", output);
		Assert.Equal(1, X("IntroUI"), 2);
		Assert.False(Get<InCamera>("MainCamera").enabled);
	}

	[Fact]
	public void RemoveUIHelpersTakeTheirPagesOut()
	{
		Start("Menu");
		Run("wait 6", "press MenuHandler OptionIn", "wait 1.1", "press MenuHandler RemoveUI 0", "wait 0.1");
		Assert.False(Shown("SlideDown"));
		// After 0.1 seconds the intro is still in place, and it is only out after a further 1.2
		// seconds.
		Assert.Equal(0, X("IntroUI"), 2);
		Run("wait 1.2");
		Assert.Equal(1, X("IntroUI"), 2);
		Run("press MenuHandler GameMode", "press MenuHandler CarSelection", "wait 1.1");
		Assert.Equal(0, X("CarSelectUI"), 2);
		Run("press MenuHandler RemoveUI 3", "press MenuHandler GameMode", "wait 1.1");
		Assert.Equal(1, X("CarSelectUI"), 2);
		Run("press MenuHandler RemoveUI 2", "wait 1.1");
		Assert.Equal(1, X("GameModeUI"), 2);
	}

	[Fact]
	public void OptionAndAnimationHelpersHideTheirButtons()
	{
		Start("Menu");
		Run("press MenuHandler OptionIn", "wait 1.1", "press MenuHandler RemoveOptionBtn");
		Assert.False(Shown("SettingsBtn") || Shown("StoreBtn") || Shown("MoreGamesBtn"));
		Assert.Equal("Slider", Get<GUITexture>("Slider").texture.name);
		Run("press MenuHandler CarSelection", "wait 1.1", "press MenuHandler VehicleInVisible");
		Assert.False(Obj("VehicleSwitch").activeSelf);
		Run("press MenuHandler StopRemoveAdsAnimation", "press MenuHandler StopCarUnlockAnimation", "wait 0.3");
		Assert.True(Shown("RemoveAdsBtn") && Shown("UnlockCarsBtn"));
		Run("wait 0.3");
		Assert.True(Shown("RemoveAdsBtn") && Shown("UnlockCarsBtn"));
	}

	[Fact]
	public void IntroCamMovesTheDummyThenRevolves()
	{
		Start("Menu");
		Run("press MainCamera IntroCam", "wait 1");
		Assert.Equal(1, X("IntroUI"), 2);
		// The intro camera first moves CamDummy to (0, 3, 2). The "in start if" line shows that
		// the revolving part has begun.
		Assert.Contains("in start if", Run("wait 1.1"));
		Assert.Equal(new Vector3(0, 3, 2), Obj("CamDummy").transform.position);
		Assert.Contains("in start if", Run("press MainCamera MoveCameraFront", "wait 0.02"));
	}

	[Fact]
	public void GuiTexturesAreSizedForTheScreenAndTheStarSpins()
	{
		Start("Menu");
		Rect inset = Get<GUITexture>("SettingsBtn").pixelInset;
		// The settings button inset is expected to be 128 by 64 pixels at the origin.
		Assert.Equal(new[] { 0f, 0, 128, 64 }, new[] { inset.x, inset.y, inset.width, inset.height });
		Run("wait 1");
		// The star's yaw should read 80 degrees after one second, compared to one decimal.
		Assert.Equal(80, Obj("LevelStar").transform.eulerAngles.y, 1);
	}

	[Fact]
	public void LoadingSceneResetsThePauseFillsTheScreenAndLoadsTheLevel()
	{
		Start("Menu", () => StaticVariables.sv_LoadScene = "Traffic");
		// Setting the time scale to 0 beforehand checks that the loading scene puts it back to 1.
		Time.timeScale = 0;
		Run("load LoadingScene", "wait 0.02");
		Assert.Equal(1, Time.timeScale);
		Rect inset = Get<GUITexture>("LoadingScreen").pixelInset;
		Assert.Equal(new[] { 0f, 0, 1280, 800 }, new[] { inset.x, inset.y, inset.width, inset.height });
		// The level is still loading at 0.48 seconds and must have switched to Traffic by 0.58
		// seconds.
		Run("wait 0.46");
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		Run("wait 0.1");
		Assert.Equal("Traffic", Application.loadedLevelName);
	}

	[Fact]
	public void LoadGameCyclesItsTextCountsToOneHundredAndLoads()
	{
		Start("LoadingScene", () => StaticVariables.sv_LoadScene = "StuntScene01");
		// Disabling the LoadingScene component on LoadingScreen leaves LoadGame as the only thing
		// driving the text and the level change.
		Get<LoadingScene>("LoadingScreen").enabled = false;
		Run("wait 0.15");
		// The dots cycle one per 0.1 seconds from the first reading at 0.15 seconds, while the
		// percentage stays at 0.
		Assert.Equal("Loading.0%", Get<GUIText>("LoadingText").text);
		Run("wait 0.1");
		Assert.Equal("Loading..0%", Get<GUIText>("LoadingText").text);
		Run("wait 0.1");
		Assert.Equal("Loading...0%", Get<GUIText>("LoadingText").text);
		string text = "";
		// The text is read before each 0.02 second step, so the last value kept is the one from
		// just before the level switched, and it must end in 100%.
		for (int frame = 0; frame < 100 && Application.loadedLevelName == "LoadingScene"; frame++)
		{
			text = Get<GUIText>("LoadingText").text;
			Run("wait 0.02");
		}
		Assert.EndsWith("100%", text);
		Assert.Equal("StuntScene01", Application.loadedLevelName);
	}

	[Fact]
	public void LoadLevelLoadsAsynchronouslyShowingTheProgress()
	{
		Start("LoadingScene", () => StaticVariables.sv_LoadScene = "StuntScene01");
		Get<LoadingScene>("LoadingScreen").enabled = false;
		Get<LoadGame>("LoadGame").enabled = false;
		string output = Run("press LoadGame loadLevel StuntScene02");
		// The first progress line reports 0 at once, and one 0.02 second step later the progress
		// reaches 0.9 and StuntScene02 is loaded.
		Assert.Contains("PercentageVale : 0", output);
		Assert.Equal("Loading0", Get<GUIText>("LoadingText").text);
		Assert.Contains("PercentageVale : 0.9", Run("wait 0.02"));
		Assert.Equal("StuntScene02", Application.loadedLevelName);
	}
}
