using System;
using System.IO;
using UnityEngine;
using Xunit;

// The host and the engine stand-in are static, as in one run of the game: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays a new run of the game through the host, with PlayerPrefs empty until it sets them.
public abstract class HostTest
{
	readonly StringWriter output = new StringWriter();
	bool started;

	protected HostTest()
	{
		PlayerPrefs.DeleteAll();
		Console.SetOut(output);
	}

	// Runs the commands, starting the game at its Menu scene first, and returns what they printed.
	protected string Play(params string[] commands)
	{
		if (!started)
		{
			Program.Start();
			output.GetStringBuilder().Clear();
		}
		started = true;
		foreach (var command in commands)
			Program.Command(command);
		var printed = output.ToString();
		output.GetStringBuilder().Clear();
		return printed;
	}

	// From the menu to level N of a map, as a player gets there.
	protected string Reach(string map, int level, string car = "_1")
	{
		return Play("Buttons play", "Buttons " + map, "LevelSelection " + level, "Buttons buttons", "vehicleselection " + car);
	}

	protected static bool Active(string name)
	{
		return Engine.objects.Exists(o => o.name == name && o.activeSelf);
	}
}
