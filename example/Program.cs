// The host: does the part of Unity and the editor's scenes. It builds the Menu, scene1 and scene2
// scenes with the scripts' public fields wired, reads one command a line, steps the frames and
// prints one line of what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class Program
{
	public static void Main()
	{
		Start();
		string line;
		// Commands run until input ends or a command sets Engine.quit, as Application.Quit does;
		// the check comes first, so no line is read after quitting.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Command(line);
	}

	public static void Start()
	{
		// Start can run again in one process, as the tests do, so quit is cleared here; build is
		// set before Load because Load calls it to create the scene's objects.
		Engine.quit = false;
		Engine.build = Build;
		Engine.Load(0);
		Step();
		Screen();
	}

	public static void Command(string line)
	{
		// The limit of two keeps the rest of the line as one argument: "Buttons play" gives the
		// name Buttons and the argument play, and a bare word gives a null argument.
		var words = line.Trim().Split(' ', 2);
		var arg = words.Length > 1 ? words[1].Trim() : null;
		if (words[0] == "")
			return;
		if (words[0] == "key")
		{
			KeyCode key;
			if (!Enum.TryParse(arg, out key))
			{
				Console.WriteLine("no key " + arg);
				return;
			}
			// A press spans two frames, one where Input.GetKeyDown sees the key and one where
			// GetKeyUp does; each is reset to None so that later frames see no key.
			Engine.keyDown = key;
			Step();
			Engine.keyDown = KeyCode.None;
			Engine.keyUp = key;
			Step();
			Engine.keyUp = KeyCode.None;
		}
		else if (words[0] == "wait")
		{
			double seconds;
			if (!double.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
			{
				Console.WriteLine("wait takes seconds");
				return;
			}
			// Frames are counted in real steps while engine time grows by Time.deltaTime, so at
			// timeScale 0 no Invoke comes due; wait 4.8 runs round(4.8 / 0.02) = 240 frames, and
			// wait 0 runs none but still prints the screen.
			for (int i = 0; i < Math.Round(seconds / Engine.frame); i++)
				Step();
		}
		else if (words[0] == "ground" || words[0] == "trigger" || words[0] == "collide")
		{
			// The target is the first active object with that tag in creation order; "ground none"
			// may match nothing and then takes every wheel off the ground.
			var target = Engine.objects.Find(o => o.activeSelf && o.tag == arg);
			if (target == null && !(words[0] == "ground" && arg == "none"))
			{
				Console.WriteLine("nothing here is tagged " + arg);
				return;
			}
			var collider = target == null ? null : target.GetComponent<Collider>();
			foreach (var car in Engine.objects.Where(o => o.activeSelf && o.GetComponent<VehiclesScripts>() != null).ToArray())
				if (words[0] == "ground")
					foreach (var wheel in car.components.OfType<WheelCollider>())
						wheel.ground = collider;
				else if (words[0] == "trigger")
					car.SendMessage("OnTriggerEnter", collider);
			// collide goes to the object named cargo rather than to the cars, with the target as
			// the other object of the collision.
			if (words[0] == "collide")
				Engine.objects.Find(o => o.name == "cargo").SendMessage("OnCollisionEnter", new Collision { gameObject = target });
			Step();
		}
		else
		{
			// LoadPending runs before the frame, so a level asked for by the click loads at once
			// and Step then runs the new scene's Start.
			Click(words[0], arg);
			Engine.LoadPending();
			Step();
		}
		// After a quit no screen line follows, so quit stays the last line printed.
		if (!Engine.quit)
			Screen();
	}

	// A click on a UI button, in a frame's Update: the public method of the loaded scene's script that has it.
	static void Click(string name, string arg)
	{
		// Objects are searched in creation order, and the first component whose own class declares
		// a public instance method of that name gets the click; DeclaredOnly leaves out inherited
		// members such as Call or Invoke.
		foreach (var script in Engine.objects.SelectMany(o => o.components))
		{
			var method = script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
			if (method == null)
				continue;
			try
			{
				// The one argument is converted to every parameter's type, so "LevelSelection 4"
				// passes the int 4. Call prints exceptions thrown inside the method, so the catch
				// below sees only a failed conversion, such as a null argument for an int.
				script.Call(name, method.GetParameters().Select(p => Convert.ChangeType(arg, p.ParameterType)).ToArray());
			}
			catch (Exception)
			{
				Console.WriteLine(name + " takes " + string.Join(", ", method.GetParameters().Select(p => p.ParameterType.Name)));
			}
			return;
		}
		Console.WriteLine("no script here has " + name);
	}

	// Frames until one ends without loading a level, so that a loaded scene has started.
	static void Step()
	{
		while (Engine.Frame())
		{
		}
	}

	static void Screen()
	{
		var shown = Engine.objects.Where(o => o.activeSelf && o.GetComponent<Button>() == null).Select(o => o.name);
		var buttons = Engine.objects.Where(o => o.GetComponent<Button>() != null && o.GetComponent<Button>().interactable).Select(o => o.name);
		var vehicles = Engine.objects.Find(o => o.name == "Vehicles");
		Console.WriteLine(Application.loadedLevelName + " | " + string.Join(" ", shown) + " | buttons " + string.Join(" ", buttons)
			+ " | Level " + Menu.Level + " car " + Menu.car + " control " + Menu._Control + " | music " + (Menu.IsMusicOn ? "on" : "off")
			+ " | timeScale " + Time.timeScale + " | isGamePause " + GUIFunction.isGamePause + " | Vehicles " + (vehicles == null ? "-" : vehicles.transform.position.ToString()));
	}

	static void Build(int scene)
	{
		// Index 0 builds the Menu; any other index builds the same level layout, so scene1 and
		// scene2 differ only in name here.
		if (scene == 0)
		{
			var menu = new GameObject("Menu").AddComponent<Menu>();
			menu.MenuPenal = new GameObject("MenuPenal");
			menu.ModePenal = Hidden("ModePenal");
			menu.LevelSelection1 = Hidden("LevelSelection1");
			menu.LevelSelection2 = Hidden("LevelSelection2");
			menu.ExitPenal = Hidden("ExitPenal");
			menu.ExitPenal.AddComponent<StartAppBackPlugin>();
			menu.ControlPanal = Hidden("ControlPanal");
			menu.loadingPanel = Hidden("loadingPanel");
			menu.Vpanel = Hidden("Vpanel");
			menu.musicOn = Hidden("musicOn");
			menu.musicOff = Hidden("musicOff");
			var selection = new GameObject("LevelSelection").AddComponent<LevelSelection>();
			selection.LevelsToUnlock = LevelButtons(1);
			selection.LevelsToUnlock2 = LevelButtons(2);
			return;
		}
		var scripts = new GameObject("Scripts");
		var gui = scripts.AddComponent<GUIFunction>();
		var levels = scripts.AddComponent<LevelsToEnable>();
		gui.GamePause = Hidden("GamePause");
		gui.GameFailed = Hidden("GameFailed");
		gui.GameComplete = Hidden("GameComplete");
		gui.pauseButton = new GameObject("pauseButton");
		gui.HUD = new GameObject("HUD");
		var road = new GameObject("road") { tag = "road" }.AddComponent<Collider>();
		new GameObject("OffRoad") { tag = "OffRoad" }.AddComponent<Collider>();
		gui.car1 = Car("car1", scripts, road);
		gui.car2 = Car("car2", scripts, road);
		gui.car1Cam = Hidden("car1Cam");
		gui.car2Cam = Hidden("car2Cam");
		levels.LevelStart = new List<GameObject>();
		levels.LevelEnd = new List<GameObject>();
		levels.ObjectsToEnable = new List<GameObject>();
		for (int level = 1; level <= 5; level++)
		{
			levels.LevelStart.Add(Hidden("LevelStart" + level));
			// LevelStart N sits at z = 100 * N, so level 3 starts at (0.0, 0.0, 300.0), the
			// Vehicles position the tests expect.
			levels.LevelStart[level - 1].transform.position = new Vector3(0, 0, 100 * level);
			levels.LevelEnd.Add(Hidden("LevelEnd" + level));
			// The LevelEnd objects start hidden; the host finds only active tagged objects, so
			// "trigger Finish" reaches a level's end only once it is enabled.
			levels.LevelEnd[level - 1].tag = "Finish";
			levels.LevelEnd[level - 1].AddComponent<Collider>();
			levels.ObjectsToEnable.Add(Hidden("ObjectsToEnable" + level));
		}
		levels.Vehicles = new GameObject("Vehicles");
		new GameObject("cargo").AddComponent<levelFail>().scripts = scripts;
	}

	static GameObject Hidden(string name)
	{
		var o = new GameObject(name);
		o.SetActive(false);
		return o;
	}

	// Five level buttons of a map; the first is interactable as the scene's default.
	static List<GameObject> LevelButtons(int map)
	{
		var buttons = new List<GameObject>();
		for (int level = 1; level <= 5; level++)
		{
			buttons.Add(new GameObject("Level" + map + "_" + level));
			buttons[level - 1].AddComponent<Button>().interactable = level == 1;
		}
		return buttons;
	}

	// A car, inactive until GUIFunction picks it, with its four wheels on the road.
	static GameObject Car(string name, GameObject scripts, Collider road)
	{
		var car = Hidden(name);
		var vehicle = car.AddComponent<VehiclesScripts>();
		vehicle.Scripts = scripts;
		vehicle.fl = car.AddComponent<WheelCollider>();
		vehicle.fr = car.AddComponent<WheelCollider>();
		vehicle.bl = car.AddComponent<WheelCollider>();
		vehicle.br = car.AddComponent<WheelCollider>();
		foreach (var wheel in car.components.OfType<WheelCollider>())
			wheel.ground = road;
		return car;
	}
}
