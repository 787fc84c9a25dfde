/*
 * Drives the stunt scenes through Play's typed commands and checks objects, PlayerPrefs and
 * printed output afterwards. Stunt loads a scene the way Traffic would hand it over, with the
 * stunt flag, level name and saved progress preset, and returns the level manager. RatePrompt
 * builds on Stunt so the two rating tests share one setup, differing only in how long they wait.
 * Every test starts from state wiped by Play.Start, and the tests run one at a time because they
 * share static fields.
 */
using UnityEngine;
using Xunit;
using static Play;

public class StuntTests
{
	// A stunt level entered from Traffic, with the saved progress given
	static LevelManager Stunt(string scene, int progress = 0)
	{
		// The lambda runs after Play.Start has cleared prefs and statics but before the scene
		// loads, so the level reads these values when it starts.
		Start(scene, () =>
		{
			StaticVariables.sv_levelName = scene;
			StaticVariables.sv_levelTypeStunt = true;
			PlayerPrefs.SetInt(GameSaveData.prefs_unlockedLevels, progress);
		});
		// The short wait lets the scene's start-up run before the level manager is read.
		Run("wait 0.1");
		return LevelManager.mscript_levelManager;
	}

	/// <summary>
	/// Each row pairs a scene with the progress saved after winning it from zero: StuntScene01
	/// saves 2, StuntScene02 saves 3, then each later scene two more, up to 11.
	/// </summary>
	[Theory]
	[InlineData("StuntScene01", 2)]
	[InlineData("StuntScene02", 3)]
	[InlineData("StuntScene03", 5)]
	[InlineData("StuntScene04", 7)]
	[InlineData("StuntScene05", 9)]
	[InlineData("StuntScene06", 11)]
	public void EachSceneIsItsLevelWithSteeringOn(string scene, int next)
	{
		Stunt(scene);
		Assert.True(StaticVariables.sv_steeringControl && Obj("SteerControl").activeSelf);
		Assert.False(Obj("PausePage").activeSelf || Obj("RateMeUI").activeSelf);
		Run("press LevelManager LevelWinPage true");
		Assert.Equal(next, PlayerPrefs.GetInt(GameSaveData.prefs_unlockedLevels));
	}

	[Fact]
	public void WinningShowsTheWinPageOnce()
	{
		Stunt("StuntScene02");
		// Giving the car speed first lets the test show that the win brings it to a stop.
		Run("drive StuntCar 5 0 0");
		// The 1.1 s wait gives the win UI time to reach x = 0, where it sits when shown; hidden,
		// it stays at x = 1.
		string output = Run("press LevelManager LevelWinPage true", "wait 1.1");
		Assert.Contains("LevelComplete", output);
		Assert.Contains("sound LevelWin", output);
		Assert.Contains("gameConfigs.runActions LEVELCOMPLETE", output);
		Assert.Equal(0, X("LevelWinUI"), 2);
		Assert.Equal(Vector3.zero, Get<Rigidbody>("StuntCar").velocity);
		// A second win press prints no win sound, so one attempt is only won once.
		Assert.DoesNotContain("sound LevelWin", Run("press LevelManager LevelWinPage true"));
	}

	[Fact]
	public void ReplayingAnEarlierLevelNeverLowersTheProgress()
	{
		// Progress 9 is above the 2 that StuntScene01 would save, so the stored value must stay 9.
		Stunt("StuntScene01", 9);
		Run("press LevelManager LevelWinPage true");
		Assert.Equal(9, PlayerPrefs.GetInt(GameSaveData.prefs_unlockedLevels));
	}

	[Fact]
	public void WinningTheTenthLevelCompletesEveryLevel()
	{
		Stunt("StuntScene06", 10);
		Assert.Contains("achievement_all_levels", Run("press LevelManager LevelWinPage true"));
	}

	[Fact]
	public void TheThirdWinAsksForARatingInsteadOfTheWinPage()
	{
		Stunt("StuntScene01");
		// Set after the scene has loaded, so the win sees two earlier wins and counts itself as
		// the third.
		LevelManager.RateMeCount = 2;
		Assert.Contains("Rate Me Popup", Run("press LevelManager LevelWinPage true", "wait 1.1"));
		Assert.True(Obj("RateMeUI").activeSelf);
		// The win UI stays at x = 1 because the rate prompt is shown in its place.
		Assert.Equal(1, X("LevelWinUI"), 2);
	}

	[Fact]
	public void FailingShowsTheFailPageOnce()
	{
		Stunt("StuntScene01");
		string output = Run("press LevelManager LevelFail true", "wait 1.1");
		Assert.Contains("LevelFail", output);
		Assert.Contains("sound LevelFail", output);
		Assert.Contains("gameConfigs.runActions LEVELFAIL", output);
		Assert.Equal(0, X("LevelFailUI"), 2);
		// A repeated fail press prints no second fail sound.
		Assert.DoesNotContain("sound LevelFail", Run("press LevelManager LevelFail true"));
	}

	[Fact]
	public void SavePointIsTheRetryPointAndRetryWholeLevelGoesBackToTheStart()
	{
		Stunt("StuntScene01");
		// Entering the save point records it, and the trigger object is gone afterwards.
		Run("enter SavePoint2 PlayerBody");
		Assert.Null(Obj("SavePoint2"));
		// Moving the car away shows that RetryStunt moves it back to (20, 0, 100), the save
		// point's spot.
		Obj("StuntCar").transform.position = new Vector3(7, 7, 7);
		Run("press LevelManager LevelFail true", "press LevelManager RetryStunt");
		Assert.Equal(new Vector3(20, 0, 100), Obj("StuntCar").transform.position);
		Assert.False(StaticVariables.sv_levelFailed);
		Run("drive StuntCar 5 0 0");
		// RetryWholeLevel after a win resets the position, the velocity, both result flags and the
		// win UI's x.
		Run("press LevelManager LevelWinPage true", "press LevelManager RetryWholeLevel", "wait 1.1");
		Assert.Equal(Vector3.zero, Obj("StuntCar").transform.position);
		Assert.Equal(Vector3.zero, Get<Rigidbody>("StuntCar").velocity);
		Assert.False(StaticVariables.sv_levelComplete || StaticVariables.sv_levelFailed);
		Assert.Equal(1, X("LevelWinUI"), 2);
	}

	[Fact]
	public void PauseResumeAndBackToTraffic()
	{
		Stunt("StuntScene01");
		// Play.Start leaves this null, so the mode is set for BackToGame to return to.
		StaticVariables.sv_gameModeSelected = "Traffic";
		Run("press LevelManager PauseGame");
		Assert.True(Obj("PausePage").activeSelf);
		Assert.False(Obj("PlayAreaUI").activeSelf);
		Assert.Equal(0, Time.timeScale);
		Run("press LevelManager ResumeGame");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Obj("PlayAreaUI").activeSelf);
		Run("press LevelManager BackToGame");
		// The return passes through LoadingScene, and Traffic is loaded once 0.6 s have passed.
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		Run("wait 0.6");
		Assert.Equal("Traffic", Application.loadedLevelName);
	}

	// The third win brings the rate prompt
	static void RatePrompt(string wait)
	{
		Stunt("StuntScene01");
		LevelManager.RateMeCount = 2;
		// The caller chooses the wait, so one test looks before the close button appears and the
		// other after.
		Run("press LevelManager LevelWinPage true", wait);
	}

	[Fact]
	public void RateOkOpensTheStoreAndShowsTheFailUI()
	{
		RatePrompt("wait 0.1");
		Assert.False(Obj("CloseBtn").activeSelf);
		Assert.Contains("OpenURL ", Run("tap OkBtn"));
		// Accepting stores RateMeShow as 1, and the prompt gives way to the fail panel.
		Assert.Equal(1, PlayerPrefs.GetInt("RateMeShow"));
		Assert.False(Obj("RateMeUI").activeSelf);
		Assert.True(Obj("LevelFailPanel").activeSelf);
	}

	[Fact]
	public void RateCloseAppearsAfterThreeSecondsAndOpensNothing()
	{
		// 3.1 s is just past the three seconds the close button waits for.
		RatePrompt("wait 3.1");
		Assert.True(Obj("CloseBtn").activeSelf);
		Assert.DoesNotContain("OpenURL", Run("tap CloseBtn"));
		Assert.False(Obj("RateMeUI").activeSelf);
		Assert.True(Obj("LevelFailPanel").activeSelf);
		// Closing leaves RateMeShow at 0, which is also what GetInt returns for a key never set.
		Assert.Equal(0, PlayerPrefs.GetInt("RateMeShow"));
	}
}
