// The start: does the engine's part for the game's scripts on the stand-in engine of stubs/. It
// builds the three scenes from the real classes, runs frames and delivers the player's input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnitySampleAssets.Vehicles.Car;

/// <summary>
/// All of its state is static, like the engine's, so one process runs one game at a time; the tests
/// call Load and Do directly instead of Main.
/// </summary>
public static class Program
{
	/// <summary>
	/// Trigger pairs entered and not yet exited, in the order given; every frame of a wait sends
	/// both objects of each pair OnTriggerStay. An enter given twice adds the pair twice, so it
	/// then gets two stays per frame.
	/// </summary>
	static List<GameObject[]> touching = new List<GameObject[]>();
	/// <summary>
	/// The lines printed last time, compared with the next description so that only changed lines
	/// print.
	/// </summary>
	static List<string> shown = new List<string>();
	/// <summary>
	/// The Engine.scene count at that printing; it starts at 0 while the first load makes the count
	/// at least 1, so the first Show prints everything.
	/// </summary>
	static int shownScene;

	public static void Main(string[] args)
	{
		// With no argument the game starts at the main menu; an unknown level name throws from the
		// levels dictionary before any input is read.
		Load(args.Length > 0 ? args[0] : "MainMenu");
		string line;
		// Reads until standard input ends; each line is echoed, run and followed by the changes it
		// caused.
		while ((line = Console.ReadLine()) != null)
			Do(line);
	}

	public static void Load(string levelName)
	{
		// Registering the builders on every call just overwrites the same entries; scripts that
		// load a level by name reach these same builders.
		Application.levels["MainMenu"] = MainMenu;
		Application.levels["DogLevel"] = DogLevel;
		Application.levels["CarLevel"] = CarLevel;
		// LoadLevel empties the object list and bumps the scene count before the builder runs, so
		// the builder's objects are the whole scene; their Start waits for the first frame of a
		// wait.
		Application.LoadLevel(levelName);
		Show();
	}

	// Runs one line of the player's input, then shows what changed.
	public static void Do(string line)
	{
		// Runs of spaces are ignored; an empty line leaves words empty, and words[0] then throws
		// into the catch below, which prints an error instead of stopping the loop.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		Console.WriteLine("> " + line);
		try
		{
			switch (words[0])
			{
				case "call":
					// The optional fourth word reaches the handler as a string; a handler written
					// without a parameter gets nothing, and components without such a method are
					// skipped.
					Find(words[1]).SendMessage(words[2], words.Length > 3 ? words[3] : null);
					break;
				case "enter":
					// The pair is recorded before the enter messages, so the next wait already
					// sends OnTriggerStay for it; each side receives the other's Collider.
					touching.Add(new[] { Find(words[1]), Find(words[2]) });
					Touch("OnTriggerEnter", Find(words[1]), Find(words[2]), Collider);
					break;
				case "exit":
					// Removes every pair in this order, duplicates included; the reversed order,
					// second name first, is a different pair and stays.
					touching.RemoveAll(pair => pair[0] == Find(words[1]) && pair[1] == Find(words[2]));
					Touch("OnTriggerExit", Find(words[1]), Find(words[2]), Collider);
					break;
				case "hit":
					// A hit is a single event with no stay: each side gets a Collision carrying
					// the other's transform.
					Touch("OnCollisionEnter", Find(words[1]), Find(words[2]), other => new Collision { transform = other.transform });
					break;
				case "wait":
					// The invariant culture keeps "0.5" meaning half a second in every locale.
					// Frames last 0.02 s, so 0.5 runs 25 frames, and Stay runs first in each of
					// them.
					Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture), Stay);
					break;
				default:
					throw new ArgumentException("unknown command " + words[0]);
			}
		}
		catch (Exception e)
		{
			// The stub invokes handlers with DoNotWrapExceptions, so the message printed is the
			// script's own rather than a reflection wrapper's.
			Console.WriteLine("error: " + e.Message);
		}
		// Runs after an error too, so a command that failed partway still shows what it had
		// changed.
		Show();
	}

	public static GameObject Find(string name)
	{
		// Searches only the current scene and takes the first object with that name; the catch in
		// Do turns a missing name into an error line.
		return Engine.objects.Find(o => o.name == name) ?? throw new ArgumentException("no object " + name);
	}

	static Collider Collider(GameObject o)
	{
		// Adds a Collider on first need and reuses it afterwards, so repeated touches don't stack
		// components.
		return o.GetComponent<Collider>() ?? o.AddComponent<Collider>();
	}

	static void Touch(string message, GameObject a, GameObject b, Func<GameObject, object> with)
	{
		// a hears of b first, then b of a; with builds a fresh argument for each side.
		a.SendMessage(message, with(b));
		b.SendMessage(message, with(a));
	}

	static void Stay()
	{
		// A level load replaces the object list, so pairs from the old scene drop out here on the
		// next frame.
		touching.RemoveAll(pair => !Engine.objects.Contains(pair[0]));
		foreach (GameObject[] pair in touching.ToList())
			Touch("OnTriggerStay", pair[0], pair[1], Collider);
	}

	// Prints each object's line that changed, or all of them after a level load.
	static void Show()
	{
		// The timeScale line takes part in the comparison, so pausing or resuming prints it.
		List<string> now = Engine.objects.Select(Describe).Append("timeScale " + Time.timeScale).ToList();
		if (shownScene != Engine.scene)
			Console.WriteLine("scene " + Application.loadedLevelName);
		// After a scene change every line prints; otherwise only lines absent from the last
		// printing. For example, a Timer text going from "40" to "39" changes that object's whole
		// line, so it prints again; an object that vanished prints nothing.
		foreach (string line in now.Where(l => shownScene != Engine.scene || !shown.Contains(l)))
			Console.WriteLine("  " + line);
		shown = now;
		shownScene = Engine.scene;
	}

	static string Describe(GameObject o)
	{
		string line = o.name + (o.activeSelf ? " shown" : " hidden");
		string place = " at " + o.transform.position + " facing " + o.transform.forward;
		// A transform still at the origin facing +z adds nothing to the line.
		if (place != " at (0, 0, 0) facing (0, 0, 1)")
			line += place;
		// Components are described in the order they were added; the Transform and unlisted types
		// add nothing.
		foreach (Component c in o.components)
			line += c switch
			{
				Text text => " text \"" + text.text + "\"",
				Image image => " fill " + image.fillAmount.ToString("0.00"),
				Animator animator => " animator {" + string.Join(", ", animator.parameters.Select(p => p.Key + "=" + p.Value)) + "}",
				Animation animation when animation.clip != null => " animation " + animation.clip + " played at " + animation.playedAt.ToString("0.00"),
				Renderer renderer => " colour " + renderer.material.color,
				Rigidbody body => " velocity " + body.velocity,
				AudioSource audio => audio.isPlaying ? " sound playing" : " sound silent",
				hoMove move => " hoMove " + (move.stopped ? "stopped" : move.enabled ? "enabled" : "disabled"),
				_ => ""
			};
		return line;
	}

	static GameObject New(string name, bool active = true)
	{
		// The stub's GameObject constructor adds the object to Engine.objects, so builders must
		// run after Engine.Load has reset that list.
		GameObject o = new GameObject(name);
		o.SetActive(active);
		return o;
	}

	// Menus start hidden; the manager opens its current one at start.
	static Menu NewMenu(string name)
	{
		return New(name, false).AddComponent<Menu>();
	}

	static MenuManager NewManager(Menu current)
	{
		MenuManager manager = New("MenuManager").AddComponent<MenuManager>();
		// The canvas is its own shown object; the tests watch the pause and end-of-level paths
		// hide and show it.
		manager.canvasSystem = New("Canvas");
		manager.currentMenu = current;
		return manager;
	}

	static T NewWithText<T>(string name) where T : Component, new()
	{
		GameObject o = New(name);
		// Text goes on first because AddComponent sends Awake at once, so the object already has
		// its Text when T's Awake runs.
		o.AddComponent<Text>();
		return o.AddComponent<T>();
	}

	static Image NewBar(string name, float fill, bool active = true)
	{
		Image bar = New(name, active).AddComponent<Image>();
		// Image clamps the fill to 0..1.
		bar.fillAmount = fill;
		return bar;
	}

	static void MainMenu()
	{
		// Only MainMenu is handed to the manager; LevelSelectMenu stays hidden until something
		// opens it.
		NewManager(NewMenu("MainMenu"));
		NewMenu("LevelSelectMenu");
		ChooseLevel choose = New("ChooseLevel").AddComponent<ChooseLevel>();
		// Of the five level panels only the first starts shown, with Next but not Previous, as on
		// page one.
		choose.level_1 = New("Level1");
		choose.level_2 = New("Level2", false);
		choose.level_3 = New("Level3", false);
		choose.level_4 = New("Level4", false);
		choose.level_5 = New("Level5", false);
		choose.previous = New("Previous", false);
		choose.next = New("Next");
		New("GoogleAnalytics").AddComponent<Sdkbox.GoogleAnalytics>();
	}

	static void DogLevel()
	{
		Menu objectiveMenu = NewMenu("ObjectiveMenu"), emptyMenu = NewMenu("EmptyMenu");
		MenuManager manager = NewManager(objectiveMenu);
		objective objective = New("Objective").AddComponent<objective>();
		objective.manager = manager;
		objective.objective_screen = objectiveMenu;
		objective.empty_menu = emptyMenu;
		// The catch bar starts hidden and empty; Timer and both zones are wired to this one
		// object, and both zones fill its same Image.
		GameObject catchBar = NewBar("CatchBar", 0, false).gameObject;

		Timer timer = NewWithText<Timer>("Timer");
		timer.manager = manager;
		timer.show_level = NewMenu("GameOverMenu");
		timer.catchBar = catchBar;
		timer.canvasSystem = manager.canvasSystem;
		timer.explosionSound = New("ExplosionSound").AddComponent<AudioSource>();
		timer.explosionCamera = New("ExplosionCamera", false);
		timer.time = 40;
		timer.barFill = NewBar("TimeBar", 1);
		timer.waitTime = 60;

		BarFill zone = New("CatchZone").AddComponent<BarFill>();
		zone.barFill = catchBar.GetComponent<Image>();
		zone.waitTime = 5;
		zone.catchBar = catchBar;
		zone.manager = manager;
		zone.show_level = NewMenu("ClearedMenu");
		// The second zone fills the same catch bar; when it is done the tests expect
		// Objective2Menu and then a load of level_name.
		BarFill2 secondZone = New("SecondZone").AddComponent<BarFill2>();
		secondZone.barFill = zone.barFill;
		secondZone.waitTime = 5;
		secondZone.catchBar = catchBar;
		secondZone.manager = manager;
		secondZone.show_objective_2 = NewMenu("Objective2Menu");
		secondZone.level_name = "CarLevel";

		AudioSource alarm = New("Alarm").AddComponent<AudioSource>();
		GameObject player = New("Player");
		player.tag = "Player";
		PlayerScript playerScript = player.AddComponent<PlayerScript>();
		playerScript.Alert = alarm;
		player.AddComponent<hoMove>();
		player.AddComponent<JumpAnim>().anim = player.AddComponent<Animation>();
		// Guard1's mover runs from the start while Guard2's is disabled; Guard2's enableScript,
		// sharing the alarm, is what the alarm test sees switch it on.
		playerScript.characterAnimator = new[] { New("Guard1").AddComponent<Animator>(), New("Guard2").AddComponent<Animator>() };
		playerScript.characterAnimator[0].gameObject.AddComponent<hoMove>();
		playerScript.characterAnimator[1].gameObject.AddComponent<hoMove>().enabled = false;
		enableScript guard = playerScript.characterAnimator[1].gameObject.AddComponent<enableScript>();
		guard.character = playerScript.characterAnimator[1];
		guard.Alert = alarm;
		New("HoldZone").AddComponent<EnableDisable>().Player = player;
		New("AlarmZone").tag = "Alert";

		GameObject dog = New("Dog");
		// With the arrow 3 above the origin and the dog at (20, 0, 10), the direction is (20, -3,
		// 10); turning only around the vertical gives a facing with y = 0 and x = 2z, which the
		// arrow test checks.
		dog.transform.position = new Vector3(20, 0, 10);
		Arrow arrow = New("Arrow").AddComponent<Arrow>();
		arrow.transform.position = new Vector3(0, 3, 0);
		arrow.target = dog.transform;
		checkDog check = New("CheckDog").AddComponent<checkDog>();
		check.manager = manager;
		check.empty_menu = emptyMenu;
		check.objective_screen = objectiveMenu;
		check.catchDogArrow_1 = New("DogArrow1");
		check.catchDogArrow_2 = New("DogArrow2", false);
		New("GoogleAnalytics").AddComponent<Sdkbox.GoogleAnalytics>();
	}

	static void CarLevel()
	{
		Menu screen = NewMenu("ScreenMenu");
		MenuManager manager = NewManager(screen);
		GameObject car = New("Car");
		// The car starts at 10 along z; the stub never moves it, so the tests only read the
		// velocity back to see whether it stopped.
		car.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 10);
		CheckPoint checkPoint = car.AddComponent<CheckPoint>();
		checkPoint.canvasSystem = manager.canvasSystem;
		checkPoint.TimeCanvas = New("TimeCanvas");
		checkPoint.CameraChange = New("DogCamera", false);
		checkPoint.Destination_Light_Color = New("Light");
		// The light starts in defaultColor, red, so a checkpoint left early returns it to the
		// colour it began with.
		checkPoint.defaultColor = new Color(1, 0, 0, 1);
		checkPoint.Destination_Light_Color.AddComponent<Renderer>().material.color = checkPoint.defaultColor;
		checkPoint.manager = manager;
		checkPoint.show_cleared_level = NewMenu("ClearedMenu");
		checkPoint.show_failed_level = NewMenu("FailedMenu");
		checkPoint.screen = screen;
		GameObject dog = New("Dog");
		dog.AddComponent<Animation>();
		checkPoint.dog = dog.transform;
		checkPoint.point = New("DogPoint").transform;
		checkPoint.point.position = new Vector3(30, 0, 0);
		// The zones carry the tags the checkpoint is tested against; the enter command gives each
		// a Collider when first touched.
		New("PickDog").tag = "PickDog";
		New("DropDog").tag = "DropDog";
		New("Destination").tag = "carDestination";

		TimerCar timer = NewWithText<TimerCar>("TimerCar");
		timer.manager = manager;
		// The countdown's failure shares the checkpoint's FailedMenu.
		timer.show_level = checkPoint.show_failed_level;
		timer.canvasSystem = manager.canvasSystem;
		timer.time = 60;
	}
}
