/*
 * Tests play each level through the same Program.Load and Program.Do that the console uses, then
 * check the scene's objects by name and the printed text. Play resets static state a previous test
 * may leave behind (time scale, the game-over flag, the console capture) before loading; Do then
 * adds lines to the same scene. Most timings bracket a script's deadline with one wait just short
 * of it and one just past it, since a frame is 0.02 seconds.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnitySampleAssets.Vehicles.Car;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// Holds all output since the last Play, so checks made after later Do calls read it here
	/// rather than from Play's return value.
	/// </summary>
	static StringWriter output;

	// Loads a level as the start program does, runs the player's lines, and returns what it printed.
	static string Play(string levelName, params string[] lines)
	{
		output = new StringWriter();
		Console.SetOut(output);
		// A test that ended paused leaves the scale at 0, and with it every frame would advance no
		// time.
		Time.timeScale = 1;
		// The flag is static, so a previous game over would otherwise carry into this test.
		Timer.isGameOver = false;
		Program.Load(levelName);
		Do(lines);
		return output.ToString();
	}

	static void Do(params string[] lines)
	{
		foreach (string line in lines)
			Program.Do(line);
	}

	static bool Shown(string name)
	{
		return Program.Find(name).activeSelf;
	}

	static T Get<T>(string name)
	{
		return Program.Find(name).GetComponent<T>();
	}

	[Fact]
	public void MenuManagerOpensItsMenuAtStartAndSwitchesMenus()
	{
		// Five frames are enough for Start: the analytics session begins and the manager opens
		// MainMenu.
		Assert.Contains("GoogleAnalytics: session started", Play("MainMenu", "wait 0.1"));
		Assert.True(Shown("MainMenu"));
		Get<MenuManager>("MenuManager").ShowMenu(Get<Menu>("LevelSelectMenu"));
		Assert.False(Shown("MainMenu"));
		Assert.True(Shown("LevelSelectMenu"));
	}

	[Fact]
	public void OneJumpPlaysMixJumpForASecond()
	{
		Play("DogLevel", "call Player jumping", "wait 0.5");
		Assert.Equal("mixJump", Get<Animation>("Player").clip);
		Do("wait 2");
		Assert.InRange(Get<Animation>("Player").playedAt, 0.9f, 1.1f);
	}

	[Fact]
	public void LevelSelectStartsAtPanelOneAfterALevelLoad()
	{
		// Two pages forward, then a round trip through DogLevel back to the menu: one NextLevel
		// must now give panel two, so the page does not outlive the load.
		Play("MainMenu", "call ChooseLevel NextLevel", "call ChooseLevel NextLevel", "call MenuManager LoadLevel DogLevel", "call MenuManager LoadLevel MainMenu", "call ChooseLevel NextLevel");
		Assert.True(Shown("Level2"));
		Assert.False(Shown("Level1") || Shown("Level4"));
	}

	[Fact]
	public void LevelSelectPagesThroughFivePanelsAndBack()
	{
		Play("MainMenu", "call ChooseLevel NextLevel", "call ChooseLevel NextLevel", "call ChooseLevel NextLevel", "call ChooseLevel NextLevel");
		// Four steps reach the last of five panels, where Next hides and Previous shows; the
		// reverse holds back on panel one.
		Assert.True(Shown("Level5") && !Shown("Level4") && !Shown("Next") && Shown("Previous"));
		Do("call ChooseLevel PreviousLevel", "call ChooseLevel PreviousLevel", "call ChooseLevel PreviousLevel", "call ChooseLevel PreviousLevel");
		Assert.True(Shown("Level1") && !Shown("Level2") && !Shown("Previous") && Shown("Next"));
		// back between two NextLevel calls returns to panel one, so the second NextLevel shows
		// panel two again.
		Do("call ChooseLevel NextLevel", "call ChooseLevel back", "call ChooseLevel NextLevel");
		Assert.True(Shown("Level2") && !Shown("Level1"));
	}

	[Fact]
	public void PauseStopsTimeAfterHalfASecondAndResumeShowsTheCanvas()
	{
		// 0.4 s is 20 frames, before the pause takes effect; 0.2 more crosses the half second.
		// GameResume restores the scale at once, and the canvas is back within 0.3 s.
		Play("MainMenu", "call MenuManager GamePause", "wait 0.4");
		Assert.False(Shown("Canvas"));
		Assert.Equal(1, Time.timeScale);
		Do("wait 0.2");
		Assert.Equal(0, Time.timeScale);
		Do("call MenuManager GameResume");
		Assert.Equal(1, Time.timeScale);
		Do("wait 0.3");
		Assert.True(Shown("Canvas"));
	}

	[Fact]
	public void MenuButtonsLoadLevelsUnlockOpenAUrlAndQuit()
	{
		// RestartLevel reloads MainMenu, so the panel moved by NextLevel is back at Level1; the
		// unlock is read from PlayerPrefs, which no test clears.
		string printed = Play("MainMenu", "call MenuManager Set_Unlock_Level_1 DogLevel", "call MenuManager openURL http://localhost/", "call MenuManager ApplicationQuite", "call ChooseLevel NextLevel", "call MenuManager RestartLevel");
		Assert.Equal(1, PlayerPrefs.values["DogLevel"]);
		Assert.Contains("Application.OpenURL http://localhost/", printed);
		Assert.Contains("Application.Quit", printed);
		Assert.True(Shown("Level1") && Application.loadedLevelName == "MainMenu");
		// LoadLevelDelay takes about four seconds: still DogLevel at 3.9, CarLevel by 4.1.
		Do("call MenuManager LoadLevel DogLevel", "call MenuManager LoadLevelDelay CarLevel", "wait 3.9");
		Assert.Equal("DogLevel", Application.loadedLevelName);
		Do("wait 0.2");
		Assert.Equal("CarLevel", Application.loadedLevelName);
	}

	[Fact]
	public void DogLevelEndsWhenTheCountdownOrTheBarRunsOut()
	{
		// The text drops from 40 to 39 within 1.1 s; at about 40.6 s the explosion camera is up
		// but the sound not yet, and a second later the sound plays, Guard1 stops and Guard2's
		// death flag is set.
		Play("DogLevel", "wait 1.1");
		Assert.Equal("39", Get<Text>("Timer").text);
		Do("wait 39.5");
		Assert.True(Shown("ExplosionCamera") && !Get<AudioSource>("ExplosionSound").isPlaying);
		Do("wait 1");
		Assert.True(Get<AudioSource>("ExplosionSound").isPlaying && Get<hoMove>("Guard1").stopped);
		Assert.Equal(true, Get<Animator>("Guard2").parameters["death"]);
		// About three seconds on, the game-over menu replaces the canvas, time stops and an ad is
		// shown.
		Do("wait 3");
		Assert.True(Shown("GameOverMenu") && !Shown("Canvas"));
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("UnityAdsHelper: ad shown", output.ToString());

		Play("DogLevel");
		// With the countdown already at zero, the test expects Timer's 60-second waitTime to end
		// the level, after 59 seconds and by 65.
		Get<Timer>("Timer").time = 0;
		Do("wait 59");
		Assert.False(Shown("GameOverMenu"));
		Do("wait 6");
		Assert.True(Shown("GameOverMenu"));
	}

	[Fact]
	public void CatchZoneFillsWhileThePlayerStays()
	{
		// Only the player fills the zone: a guard inside for a second leaves the bar hidden.
		Play("DogLevel", "enter Guard1 CatchZone", "wait 1");
		Assert.False(Shown("CatchBar"));
		// Leaving after two seconds hides the bar and empties it, so the next visit starts from
		// zero.
		Do("enter Player CatchZone", "wait 2", "exit Player CatchZone");
		Assert.True(!Shown("CatchBar") && Get<Image>("CatchBar").fillAmount == 0);
		// The zone's five seconds are bracketed: not cleared at 4.9, cleared by 5.1 with the bar
		// hidden again.
		Do("enter Player CatchZone", "wait 4.9");
		Assert.True(Shown("CatchBar") && !Shown("ClearedMenu"));
		Do("wait 0.2");
		Assert.True(Shown("ClearedMenu") && !Shown("CatchBar"));
		Do("wait 1");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("UnityAdsHelper: ad shown", output.ToString());
		// The full bar ends the level once: resuming brings back no pause.
		Do("call MenuManager GameResume", "wait 1.5");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void SecondZoneShowsTheSecondObjectiveThenLoadsTheCarLevel()
	{
		// Five seconds inside the second zone show Objective2Menu; within one more second CarLevel
		// is loaded.
		Play("DogLevel", "enter Player SecondZone", "wait 5.1");
		Assert.True(Shown("Objective2Menu"));
		Do("wait 1");
		Assert.Equal("CarLevel", Application.loadedLevelName);
	}

	[Fact]
	public void AlarmZoneSoundsTheAlarmAndSetsTheCharactersMoving()
	{
		// Entering HoldZone neither sounds the alarm nor starts Guard2; AlarmZone does, and for
		// the player it also sets Guard1's Mov Input to 1.
		Play("DogLevel", "enter Player HoldZone", "enter Guard2 HoldZone");
		Assert.False(Get<AudioSource>("Alarm").isPlaying || Get<hoMove>("Guard2").enabled);
		Do("enter Player AlarmZone");
		Assert.True(Get<AudioSource>("Alarm").isPlaying);
		Assert.Equal(1f, Get<Animator>("Guard1").parameters["Mov Input"]);
		Do("enter Guard2 AlarmZone");
		Assert.True(Get<hoMove>("Guard2").enabled);
	}

	[Fact]
	public void HoldZoneReleasesThePlayerWhenThePlayerEnters()
	{
		// The player's mover stays off while only a guard is in the hold zone, and the player's
		// own entry turns it on.
		Play("DogLevel", "wait 0.1", "enter Guard1 HoldZone");
		Assert.False(Get<hoMove>("Player").enabled);
		Do("enter Player HoldZone");
		Assert.True(Get<hoMove>("Player").enabled);
	}

	[Fact]
	public void ArrowTurnsToTheDogAroundTheVerticalAxisOnly()
	{
		Play("DogLevel", "wait 0.1");
		Vector3 facing = Program.Find("Arrow").transform.forward;
		Assert.Equal(0, facing.y);
		// The dog minus the arrow is (20, -3, 10); flattened, x is twice z, checked to three
		// decimals.
		Assert.Equal(2 * facing.z, facing.x, 3);
	}

	[Fact]
	public void ObjectiveShowsForTwoSecondsAndCheckDogSwapsTheArrows()
	{
		// The objective shows for two seconds from the start, then EmptyMenu; _wait reopens it for
		// another two seconds with the second arrow in place of the first.
		Play("DogLevel", "wait 1.9");
		Assert.True(Shown("ObjectiveMenu"));
		Do("wait 0.2");
		Assert.True(Shown("EmptyMenu") && !Shown("ObjectiveMenu"));
		Do("call CheckDog _wait");
		Assert.True(Shown("ObjectiveMenu") && Shown("DogArrow2") && !Shown("DogArrow1"));
		Do("wait 2.1");
		Assert.True(Shown("EmptyMenu"));
	}

	[Fact]
	public void PickingUpTheDogStopsTheCarAndClearsTheLevel()
	{
		// The light turns green at once, but the car keeps 10 until about three seconds; by 3.1 it
		// has stopped, the dog camera is on and both canvases are hidden.
		Play("CarLevel", "enter Car PickDog", "wait 2.9");
		Assert.Equal(Color.green, Get<Renderer>("Light").material.color);
		Assert.Equal(10, Get<Rigidbody>("Car").velocity.z);
		Do("wait 0.2");
		Assert.Equal(0, Get<Rigidbody>("Car").velocity.z);
		Assert.True(Shown("DogCamera") && !Shown("Canvas") && !Shown("TimeCanvas"));
		Do("wait 1");
		// About a second later the dog walks toward DogPoint and is between 20 and 24 along x.
		Assert.Equal("Walk", Get<Animation>("Dog").clip);
		Assert.InRange(Program.Find("Dog").transform.position.x, 20, 24);
		Do("wait 6");
		Assert.True(Shown("ClearedMenu"));
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("UnityAdsHelper: ad shown", output.ToString());
		// Staying on after the seconds ran out picks the dog up once: resuming brings back no pause.
		Do("call MenuManager GameResume", "wait 1.5");
		Assert.Equal(1, Time.timeScale);
	}

	[Theory]
	[InlineData("DropDog", false)]
	[InlineData("Destination", true)]
	public void DropOffAndDestinationClearTheLevel(string zone, bool cameraChanged)
	{
		// DropDog clears the level without the dog camera, Destination with it; both stop the car
		// within 5.6 s and pause half a second later.
		Play("CarLevel", "enter Car " + zone, "wait 5.6");
		Assert.True(Shown("ClearedMenu"));
		Assert.Equal(cameraChanged, Shown("DogCamera"));
		Assert.Equal(0, Get<Rigidbody>("Car").velocity.z);
		Do("wait 0.5");
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void LeavingACheckpointRestartsItsSecondsAndHittingTheDogHidesIt()
	{
		// Leaving after two seconds turns the light back to red; two more seconds after
		// re-entering don't stop the car, so the count started over.
		Play("CarLevel", "enter Car DropDog", "wait 2", "exit Car DropDog");
		Assert.Equal(new Color(1, 0, 0, 1), Get<Renderer>("Light").material.color);
		Do("enter Car DropDog", "wait 2");
		Assert.Equal(10, Get<Rigidbody>("Car").velocity.z);
		// A hit on the light leaves the dog; a hit on the dog hides it.
		Do("hit Car Light");
		Assert.True(Shown("Dog"));
		Do("hit Car Dog");
		Assert.False(Shown("Dog"));
	}

	[Fact]
	public void CarLevelCountdownShowsTheFailedMenuAtZero()
	{
		// The car countdown shows 59 after 1.1 s and, once past 60 s, the failed menu replaces the
		// canvas; a second later time stops and an ad is shown.
		Play("CarLevel", "wait 1.1");
		Assert.Equal("59", Get<Text>("TimerCar").text);
		Do("wait 60");
		Assert.True(Shown("FailedMenu") && !Shown("Canvas"));
		Do("wait 1");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("UnityAdsHelper: ad shown", output.ToString());
	}
}
