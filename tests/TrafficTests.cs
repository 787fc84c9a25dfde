/*
 * Drives Traffic free-roam mode through Play's typed commands. Traffic loads the scene with the
 * mode, steering and a seen tutorial preset and a given saved progress, and returns the shared
 * game manager. Level3 builds on it by entering level 3's activator and tapping PlayGame. Saved
 * progress in GameSaveData.prefs_unlockedLevels decides which levels start and which locks show,
 * and the win tests read it back. The tests cover control choice, the tutorial, timed and untimed
 * levels, checkpoints and retries, diamonds and their achievements, stunt-level gates, rain and
 * the hand brake.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class TrafficTests
{
	// Traffic mode with the tutorial seen, the saved progress given
	static GameManager Traffic(int progress)
	{
		// The lambda runs between Play.Start's reset and the scene load.
		Start("Traffic", () =>
		{
			StaticVariables.sv_gameModeSelected = "Traffic";
			// Setting the tutorial as seen keeps it from covering the scene, and steering becomes
			// the starting control.
			StaticVariables.sv_tutorialSeen = StaticVariables.sv_steeringControl = true;
			PlayerPrefs.SetInt(GameSaveData.prefs_unlockedLevels, progress);
		});
		// The short wait lets start-up finish before the manager and the spawned car are read.
		Run("wait 0.1");
		return GameManager.mstatic_gameManager;
	}

	static GameManager Level3()
	{
		GameManager manager = Traffic(3);
		// Level 3 needs progress 3, and PlayGame only starts it once the activator has been
		// entered.
		Run("enter CheckPointLvl3_Activator PlayerBody", "tap PlayGame");
		return manager;
	}

	[Fact]
	public void FromTheMenuTheChosenCarStartsWithSteering()
	{
		Start("Menu", () => { StaticVariables.sv_gameModeSelected = "Traffic"; StaticVariables.sv_tutorialSeen = true; });
		// The scene's own Car01 is gone, and a tagged Car01(Clone) at (0, 0, 5) becomes the
		// manager's player car.
		string output = Run("press CarDisplay CarShow 1", "press MenuHandler StartGame", "wait 0.6");
		Assert.Equal("Traffic", Application.loadedLevelName);
		Assert.Contains("Controls: Steer", output);
		Assert.Equal("Steer", ControlEnabled.mstatic_controls.ms_control);
		Assert.True(Obj("SteerControl").activeSelf);
		Assert.False(Obj("TiltControl").activeSelf || Obj("ButtonControl").activeSelf);
		Assert.Null(Obj("Car01"));
		Assert.Equal("Player", Obj("Car01(Clone)").tag);
		Assert.Equal(new Vector3(0, 0, 5), Obj("Car01(Clone)").transform.position);
		Assert.Same(Obj("Car01(Clone)"), GameManager.mstatic_gameManager.mg_playerCar);
		Assert.False(Obj("PausePage").activeSelf || Obj("TimerDisplay").activeSelf);
		// With no progress, the lock on level 2 is still shown.
		Assert.True(Get<MeshRenderer>("Lock2").enabled);
	}

	/// <summary>
	/// Row one turns on tilt and steering together, so Tilt must win over Steer. Row two turns on
	/// buttons alone, because steering follows the tilt value.
	/// </summary>
	[Theory]
	[InlineData(true, false, "Tilt")]
	[InlineData(false, true, "Button")]
	public void ControlsFollowTheirPrecedence(bool tilt, bool buttons, string active)
	{
		Traffic(0);
		StaticVariables.sv_tiltControl = tilt;
		StaticVariables.sv_btnController = buttons;
		StaticVariables.sv_steeringControl = tilt;
		// ControlAssign is pressed again because the scene already chose a control when it loaded.
		Run("press GameManager ControlAssign");
		// Exactly one of the three control objects is active, and it matches the expected name.
		Assert.Equal(new[] { "Tilt", "Button", "Steer" }.Select(c => c == active), new[] { "TiltControl", "ButtonControl", "SteerControl" }.Select(o => Obj(o).activeSelf));
		Assert.Equal(active, ControlEnabled.mstatic_controls.ms_control);
	}

	[Fact]
	public void TutorialShowsOnceAndATapHidesIt()
	{
		// sv_tutorialSeen is left false by Play.Start, so the tutorial shows.
		Start("Traffic", () => StaticVariables.sv_steeringControl = true);
		Run("wait 0.1");
		Assert.True(Shown("Tutorial"));
		Assert.Contains("Controls: Steer", Run("tap Tutorial"));
		Assert.False(Shown("Tutorial"));
		// Reloading without Play.Start keeps the seen state, so the tutorial stays hidden.
		Run("load Traffic", "wait 0.1");
		Assert.False(Shown("Tutorial"));
	}

	[Fact]
	public void UntouchedTutorialGoesAfterFifteenSeconds()
	{
		Start("Traffic", () => StaticVariables.sv_steeringControl = true);
		// The tutorial is still up at 14.9 s and goes once 0.2 s more passes 15 s.
		Assert.DoesNotContain("Controls", Run("wait 14.9"));
		Assert.True(Shown("Tutorial"));
		Assert.Contains("Controls: Steer", Run("wait 0.2"));
		Assert.False(Shown("Tutorial"));
	}

	[Fact]
	public void ActivatorShowsPlayAndStartsTheTimedLevel()
	{
		GameManager manager = Traffic(3);
		Run("enter CheckPointLvl3_Activator PlayerBody");
		Assert.True(Shown("PlayGame"));
		Run("exit CheckPointLvl3_Activator PlayerBody");
		Assert.False(Shown("PlayGame"));
		// Speed is given so the test can see the level start zero it.
		Run("drive Car01(Clone) 5 0 0");
		Run("enter CheckPointLvl3_Activator PlayerBody", "tap PlayGame");
		// Level 3 starts the car at (30, 0, 30) with its own objects, timer and arrow, and the
		// menu objects hidden.
		Assert.Equal(new Vector3(30, 0, 30), Obj("Car01(Clone)").transform.position);
		Assert.Equal(Vector3.zero, Get<Rigidbody>("Car01(Clone)").velocity);
		Assert.True(Obj("Lvl3").activeSelf && Obj("TimerDisplay").activeSelf && Get<MeshRenderer>("Arrow").enabled);
		Assert.False(Obj("LevelParent").activeSelf || Obj("LevelTypeUI").activeSelf || Shown("PlayGame"));
		// Level 3 needs two checkpoints, matching the two CheckPointsCount presses that win it
		// later.
		Assert.Equal(2, manager.mf_CheckPoints);
	}

	[Fact]
	public void TouchStartsTheUntimedLevelWithItsStartPointOnly()
	{
		Traffic(9);
		// forMobile is set so the start works by touch rather than tap.
		StaticVariables.forMobile = true;
		Run("enter CheckPointLvl9_Activator PlayerBody", "touch PlayGame");
		Assert.True(Obj("Lvl9").activeSelf);
		Assert.Equal(new Vector3(90, 0, 30), Obj("Car01(Clone)").transform.position);
		// Level 9 is untimed and has no arrow.
		Assert.False(Obj("TimerDisplay").activeSelf || Get<MeshRenderer>("Arrow").enabled);
		Run("press GameManager RetryFromCheckPoint");
		// Retrying moves the car to (90, 0, 40), the level's one checkpoint, not back to its (90,
		// 0, 30) start.
		Assert.Equal(new Vector3(90, 0, 40), Obj("Car01(Clone)").transform.position);
	}

	[Fact]
	public void BelowTheNeededProgressTheLevelDoesNotStart()
	{
		// Progress 2 is one below what level 3 needs.
		Traffic(2);
		Run("enter CheckPointLvl3_Activator PlayerBody", "tap PlayGame");
		Assert.False(Obj("Lvl3").activeSelf);
		Assert.Equal(new Vector3(0, 0, 5), Obj("Car01(Clone)").transform.position);
	}

	[Fact]
	public void TimerCountsDownStopsWhilePausedAndFailsAtZero()
	{
		Level3();
		Run("wait 0.9");
		// 0.9 s into a 75 s clock leaves 74.1 s, shown as 1:14.
		Assert.Equal("1:14", Get<GUIText>("Timer").text);
		Run("press GameManager PauseGame", "wait 2", "press GameManager ResumeGame");
		// The 2 s paused do not count, so the clock still reads 1:14.
		Assert.Equal("1:14", Get<GUIText>("Timer").text);
		Run("wait 14.3");
		// 74.1 - 14.3 = 59.8 s, shown as 0:59, and the next 61 s run past zero into a fail.
		Assert.Equal("0:59", Get<GUIText>("Timer").text);
		string output = Run("wait 61");
		Assert.Contains("LevelFail", output);
		Assert.Contains("sound LevelFail", output);
		Assert.Contains("gameConfigs.runActions LEVELFAIL", output);
		Assert.Equal(0, X("LevelFailUI"), 2);
	}

	[Fact]
	public void CollectingEveryCheckpointWinsAndUnlocksTheNextLevel()
	{
		GameManager manager = Level3();
		Run("drive Car01(Clone) 5 0 0");
		// The first of the two presses does not win yet.
		string output = Run("press GameManager CheckPointsCount");
		Assert.DoesNotContain("LevelComplete", output);
		output = Run("press GameManager CheckPointsCount", "wait 1");
		Assert.Contains("LevelComplete", output);
		Assert.Contains("sound LevelWin", output);
		Assert.Contains("gameConfigs.runActions LEVELCOMPLETE", output);
		// Level 3 brings no rating dialog, and winning it saves progress 4.
		Assert.DoesNotContain("dialog", output);
		Assert.Equal(0, X("LevelWinUI"), 2);
		Assert.Equal(4, PlayerPrefs.GetInt(GameSaveData.prefs_unlockedLevels));
		Assert.Equal(Vector3.zero, Get<Rigidbody>("Car01(Clone)").velocity);
	}

	[Fact]
	public void WinningAnEarlierLevelNeverLowersTheProgress()
	{
		Traffic(9);
		// Progress 9 is above level 3's 4, so the stored value stays 9.
		Run("enter CheckPointLvl3_Activator PlayerBody", "tap PlayGame", "press GameManager CheckPointsCount", "press GameManager CheckPointsCount");
		Assert.Equal(9, PlayerPrefs.GetInt(GameSaveData.prefs_unlockedLevels));
	}

	[Fact]
	public void WinningLevelFiveAsksForARatingUntilRated()
	{
		Traffic(5);
		Run("enter CheckPointLvl5_Activator PlayerBody", "tap PlayGame");
		Assert.Contains("dialog: Rate This Game", Run("press GameManager CheckPointsCount", "press GameManager CheckPointsCount"));
		// Answering yes opens the store page and stores RateMeShow as 1.
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.carsgame", Run("answer yes"));
		Assert.Equal(1, PlayerPrefs.GetInt("RateMeShow"));
		Run("press GameManager BackToGame", "wait 1", "enter CheckPointLvl5_Activator PlayerBody", "tap PlayGame");
		// After rating, a second win of level 5 shows no dialog.
		Assert.DoesNotContain("dialog", Run("press GameManager CheckPointsCount", "press GameManager CheckPointsCount"));
	}

	[Fact]
	public void ArrowTurnsTowardsItsTarget()
	{
		Traffic(0);
		Run("press GameManager PointDirection Lvl3CarPosi", "wait 1");
		Vector3 pointing = Obj("Arrow").transform.rotation * Vector3.forward;
		// The expected direction runs from (0, 2, 0) to (30, 0, 30), normalized, and the test
		// allows three decimals of difference after a 1 s turn.
		Assert.Equal(0, Vector3.Distance(pointing, (new Vector3(30, 0, 30) - new Vector3(0, 2, 0)).normalized), 3);
	}

	[Fact]
	public void RetryTimerPutsTheCarBackAndRestartsTheClock()
	{
		Level3();
		// Ten seconds pass and one checkpoint is collected, so the retry has a clock and a count
		// to reset.
		Run("wait 10", "press GameManager CheckPointsCount");
		Obj("Car01(Clone)").transform.position = new Vector3(1, 2, 3);
		Run("press GameManager RetryTimer", "wait 0.9");
		Assert.Equal(new Vector3(30, 0, 30), Obj("Car01(Clone)").transform.position);
		// Reading 1:14 again after 0.9 s shows that the clock restarted from the full 75 s.
		Assert.Equal("1:14", Get<GUIText>("Timer").text);
		Assert.Equal(0, GameManager.mstatic_gameManager.mf_collectedChck);
	}

	[Fact]
	public void RetryFromCheckPointDoesNothingBeforeOneIsSet()
	{
		Traffic(0);
		// With no checkpoint stored, the car stays at the free-roam spawn.
		Run("press GameManager RetryFromCheckPoint");
		Assert.Equal(new Vector3(0, 0, 5), Obj("Car01(Clone)").transform.position);
	}

	[Fact]
	public void PauseAndResume()
	{
		Traffic(0);
		Run("press GameManager PauseGame");
		Assert.True(Obj("PausePage").activeSelf);
		Assert.False(Obj("PlayAreaUI").activeSelf);
		Assert.Equal(0, Time.timeScale);
		Run("press GameManager ResumeGame");
		Assert.False(Obj("PausePage").activeSelf);
		Assert.True(Obj("PlayAreaUI").activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void DiamondsRaiseTheScoreAndItsTotal()
	{
		Traffic(0);
		Run("press GameManager DaimondScore", "press GameManager DaimondScore");
		Assert.Equal("2", Get<GUIText>("DiamondCount").text);
		// Starting from zero, two diamonds give 15000, so each adds 7500 to the saved score.
		Assert.Equal(15000, PlayerPrefs.GetFloat(GameSaveData.prefs_score));
	}

	[Fact]
	public void DiamondAchievementsUnlockOnceAtTheirThresholds()
	{
		Traffic(0);
		PlayerPrefs.SetFloat(GameSaveData.prefs_score, 44999);
		string output = Run("press GameManager DaimondScore");
		Assert.DoesNotContain("achievement", output);
		output = Run("press GameManager DaimondScore", "press GameManager DaimondScore");
		// Assert.Single makes sure novice is printed once across the two presses.
		Assert.Single(output.Split('\n'), l => l.Contains("achievement_novice"));
		Assert.True(StaticVariables.sv_noviceTH);
		Assert.False(StaticVariables.sv_mediocreTH);
		// The score is raised by hand so that one more diamond reaches the mediocre achievement.
		PlayerPrefs.SetFloat(GameSaveData.prefs_score, 140000);
		Assert.Contains("achievement_mediocre", Run("press GameManager DaimondScore"));
		Assert.True(StaticVariables.sv_mediocreTH);
	}

	[Fact]
	public void ThirtyFiveDiamondsMakeALegend()
	{
		Traffic(0);
		// Thirty-five diamonds print the legend message and save 35.
		string output = Run(Enumerable.Repeat("press GameManager DaimondScore", 35).ToArray());
		Assert.Contains("Legendry Daimond achieved", output);
		Assert.Equal(35, PlayerPrefs.GetInt(GameSaveData.prefs_legend));
	}

	[Fact]
	public void BackToGameReturnsToFreeRoam()
	{
		Level3();
		// The checkpoint is switched off so the test can see BackToGame switch it on again.
		Obj("Lvl3Check1").SetActive(false);
		// Progress 4 should hide Lock4 and leave Lock5 shown after the return.
		PlayerPrefs.SetInt(GameSaveData.prefs_unlockedLevels, 4);
		// 76 s runs past the 75 s clock, so the level has failed before BackToGame, and 1.1 s lets
		// both result UIs return to x = 1.
		Run("wait 76", "press GameManager BackToGame", "wait 1.1");
		Assert.False(Get<MeshRenderer>("Arrow").enabled || StaticVariables.sv_levelFailed || StaticVariables.sv_levelComplete);
		Assert.True(Obj("Lvl3Check1").activeSelf);
		Assert.Equal(1, X("LevelFailUI"), 2);
		Assert.Equal(1, X("LevelWinUI"), 2);
		Assert.True(Obj("PlayAreaUI").activeSelf && Obj("LevelTypeUI").activeSelf && Obj("CheckPointLvl3_Activator").activeInHierarchy);
		Assert.False(Obj("TimerDisplay").activeSelf || Obj("Lvl3").activeSelf);
		Assert.False(Get<MeshRenderer>("Lock4").enabled);
		Assert.True(Get<MeshRenderer>("Lock5").enabled);
	}

	[Theory]
	[InlineData(0, 0)]
	[InlineData(5, 4)]
	[InlineData(10, 9)]
	public void LocksOfUnlockedLevelsAreHidden(int progress, int hidden)
	{
		Traffic(progress);
		// Level lvl's lock shows while lvl - 2 >= hidden. With progress 5, Lock2 to Lock5 are
		// hidden and Lock6 is shown; with progress 10, all nine are hidden.
		for (int lvl = 2; lvl <= 10; lvl++) Assert.Equal(lvl - 2 >= hidden, Get<MeshRenderer>("Lock" + lvl).enabled);
	}

	[Fact]
	public void FirstStuntLevelLoadsAtAnyProgress()
	{
		Traffic(0);
		// At progress 0 the first stunt level still loads, going through LoadingScene with
		// sv_LoadScene naming the target.
		Run("enter StuntLvl1_Activator PlayerBody", "tap PlayGame");
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		Assert.Equal("StuntScene01", StaticVariables.sv_LoadScene);
		Assert.True(StaticVariables.sv_levelTypeStunt);
		Run("wait 0.6");
		Assert.Equal("StuntScene01", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(2, "StuntScene02")]
	[InlineData(4, "StuntScene03")]
	[InlineData(6, "StuntScene04")]
	[InlineData(8, "StuntScene05")]
	[InlineData(10, "StuntScene06")]
	public void LaterStuntLevelsLoadOnceTheProgressReachesThem(int level, string scene)
	{
		// Progress one below the level keeps Traffic loaded, and the same tap loads the stunt
		// scene once progress equals the level.
		Traffic(level - 1);
		Run("enter StuntLvl" + level + "_Activator PlayerBody", "tap PlayGame");
		Assert.Equal("Traffic", Application.loadedLevelName);
		PlayerPrefs.SetInt(GameSaveData.prefs_unlockedLevels, level);
		Run("tap PlayGame");
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		Assert.Equal(scene, StaticVariables.sv_LoadScene);
	}

	[Fact]
	public void RainComesAndGoesWithTheLight()
	{
		Traffic(0);
		Assert.False(Obj("RainFx").activeSelf);
		// Rain and its sound start within 20 s.
		Assert.Contains("sound Rain", Run("wait 20"));
		Assert.True(Obj("RainFx").activeSelf && Get<AudioSource>("RainSound").isPlaying);
		Run("wait 10");
		float dark = Get<Light>("EnvLight").intensity;
		// Ten seconds into the rain, the light is below 0.3.
		Assert.True(dark < 0.3f);
		Run("wait 10.1");
		// After another 10.1 s the rain and its sound stop, and 5 s later the light is brighter
		// than the dark reading.
		Assert.False(Obj("RainFx").activeSelf || Get<AudioSource>("RainSound").isPlaying);
		Run("wait 5");
		Assert.True(Get<Light>("EnvLight").intensity > dark);
	}

	[Fact]
	public void HandBrakeStopsThePlayerCar()
	{
		Traffic(0);
		Run("drive Car01(Clone) 5 0 0");
		Assert.Equal(new Vector3(5, 0, 0), Get<Rigidbody>("Car01(Clone)").velocity);
		Run("press HandBrake StopCar");
		// StopCar registers this HandBrake as the static instance and stops the car.
		Assert.Same(Get<HandBrake>("HandBrake"), HandBrake.mstatic_stopCar);
		Assert.Equal(Vector3.zero, Get<Rigidbody>("Car01(Clone)").velocity);
	}
}
