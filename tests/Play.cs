using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene for the whole process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the start's demo scene as its commands do.
static class Play
{
	// The demo scene after its first frame, set to begin on the given wave.
	public static SpawnController From(int startOnWave)
	{
		var controller = Demo.Build();
		controller.startOnWave = startOnWave;
		Frames.Step();
		return controller;
	}

	// The given wave, triggered and begun.
	public static SpawnController InWave(int wave)
	{
		var controller = From(wave);
		Demo.Do("press Trigger Wave " + wave);
		Frames.Run(3.1f);
		return controller;
	}

	public static void Click(string name, int times)
	{
		for (var i = 0; i < times; i++) Demo.Do("click " + name);
	}

	public static GameObject[] Live(string name)
	{
		return ((Transform[])UnityEngine.Object.FindObjectsOfType(typeof(Transform))).Select(t => t.gameObject).Where(g => g.name == name).ToArray();
	}

	// What the action writes to the console, Debug lines among it.
	public static string Output(Action action)
	{
		var console = Console.Out;
		var written = new StringWriter();
		Console.SetOut(written);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return written.ToString();
	}
}
