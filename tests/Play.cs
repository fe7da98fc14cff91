using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	// What the game printed while it did that.
	public static string Printed(Action act)
	{
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		try
		{
			act();
		}
		finally
		{
			// Restored in finally so a throwing action does not leave later tests writing into
			// this buffer.
			Console.SetOut(console);
		}
		return output.ToString();
	}

	// Runs host commands, one a line.
	public static string Commands(params string[] lines) => Printed(() =>
	{
		foreach (var line in lines) Program.Run(line);
	});

	/// <summary>
	/// Also finds inactive objects, unlike Exists; throws if no object has the name.
	/// </summary>
	public static GameObject Find(string name) => Engine.objects.First(o => o.name == name);

	public static bool Exists(string name) => Engine.objects.Any(o => o.name == name && o.activeInHierarchy);

	public static GlobalGameManager Board(int singleMode, int manualMove = 0, int bgIndex = 0, int gfxEnabled = 0)
	{
		// Options tests can leave the volume at 0.
		AudioListener.volume = 1;
		// Prefs come before the load so the board reads them; the short wait lets start-up run.
		Commands($"pref singleMode {singleMode}", $"pref manualMove {manualMove}", $"pref bgIndex {bgIndex}", $"pref gfxEnabled {gfxEnabled}", "load board", "wait 0.1");
		return Find("GameManager").GetComponent<GlobalGameManager>();
	}
}
