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
	// Loads a level as the start program does, runs the player's lines, and returns what it printed.
	static string Play(string levelName, params string[] lines)
	{
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Time.timeScale = 1;
		Timer.isGameOver = false;
		Program.Load(levelName);
		foreach (string line in lines)
			Program.Do(line);
		return output.ToString();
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
		Program.Do("wait 2");
		Assert.InRange(Get<Animation>("Player").playedAt, 0.9f, 1.1f);
	}

	[Fact]
	public void LevelSelectStartsAtPanelOneAfterALevelLoad()
	{
		Play("MainMenu", "call ChooseLevel NextLevel", "call ChooseLevel NextLevel", "call MenuManager LoadLevel DogLevel", "call MenuManager LoadLevel MainMenu", "call ChooseLevel NextLevel");
		Assert.True(Shown("Level2"));
		Assert.False(Shown("Level1") || Shown("Level4"));
	}
}
