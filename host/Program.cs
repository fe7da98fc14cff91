// The start, standing in for the Unity player: loads a scene, then runs frames and feeds the
// touches, keys and tilts typed on stdin, one command a line (see README).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Runs before Main, so the three scene builders are in Engine.scenes before the first command
	/// is read.
	/// </summary>
	static Program()
	{
		Engine.scenes["board"] = Scenes.Board;
		Engine.scenes["options"] = Scenes.Options;
		Engine.scenes["moregames"] = Scenes.MoreGames;
	}

	public static void Main(string[] args)
	{
		// A first argument acts as a "load" line and is handled before any line from stdin.
		if (args.Length > 0) Run("load " + args[0]);
		for (string line; (line = Console.ReadLine()) != null;) Run(line);
	}

	public static void Run(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines opening with # do nothing. Argument counts are not checked, so a
		// bare "tap" indexes past words and throws.
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		switch (words[0])
		{
			case "load":
				Engine.Load(words[1]);
				break;
			case "pref":
				PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
				break;
			case "tap":
				Tap(words[1]);
				break;
			case "key":
				// The key is down for exactly one frame and is then cleared, so GetKeyDown matches
				// only during that Engine.Frame call.
				Input.keyDown = words[1];
				Engine.Frame();
				Input.keyDown = null;
				break;
			case "tilt":
				// No frame runs here, so the new attitude is first seen by the next command that
				// runs frames. Angles are in degrees, given as x, y, z.
				Input.gyro.attitude = Quaternion.Euler(new Vector3(Number(words[1]), Number(words[2]), Number(words[3])));
				break;
			case "wait":
				// Seconds become a frame count: with a deltaTime of 0.02, "wait 1" runs 1 / 0.02 =
				// 50 frames.
				for (var frames = (int)Math.Round(Number(words[1]) / Time.deltaTime); frames > 0; frames--) Engine.Frame();
				break;
			case "show":
				// With no name, every object is listed, inactive ones too.
				foreach (var o in Engine.objects.Where(o => words.Length == 1 || o.name == words[1])) Show(o);
				break;
			default:
				Console.WriteLine("unknown command " + words[0]);
				break;
		}
	}

	/// <summary>
	/// Invariant culture, so "0.5" parses the same under any locale.
	/// </summary>
	static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

	// A touch on the object's point of the screen: one frame Began, one frame Ended.
	static void Tap(string name)
	{
		// Only an active object can be tapped, and the first match by name wins.
		var target = Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		if (target == null)
		{
			Console.WriteLine("no object " + name);
			return;
		}
		// The world x and z become the screen point, which matches the stubs' top-down view, so
		// the touch lands on the object's centre.
		var point = new Vector2(target.transform.position.x, target.transform.position.z);
		foreach (var phase in new[] { TouchPhase.Began, TouchPhase.Ended })
		{
			Input.touches = new[] { new Touch { phase = phase, position = point } };
			Engine.Frame();
		}
		// Without this reset, the Ended touch would be seen again on later frames.
		Input.touches = new Touch[0];
	}

	static void Show(GameObject o)
	{
		var t = o.transform;
		var r = t.rotation;
		var line = FormattableString.Invariant($"{o.name} {t.position} rot ({r.x:F2}, {r.y:F2}, {r.z:F2}, {r.w:F2}) scale {t.localScale}");
		// The texture's name is shown when one is set, else the material's, which Make names after
		// the object.
		var m = o.renderer?.material;
		if (m != null)
			line += FormattableString.Invariant($" {m.mainTexture?.name ?? m.name} color ({m.color.r:F2}, {m.color.g:F2}, {m.color.b:F2}, {m.color.a:F2}) offset ({m.mainTextureOffset.x:F2}, {m.mainTextureOffset.y:F2})");
		var text = o.GetComponent<TextMesh>();
		if (text != null) line += " \"" + text.text + "\"";
		Console.WriteLine(o.activeInHierarchy ? line : line + " inactive");
	}
}
