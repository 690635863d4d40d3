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
}
