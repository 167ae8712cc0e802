using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does the engine's part. Loads "main menu", then reads commands, one a line, from a file
/// named as the argument or from standard input; frames run (60 a second) only during "wait".
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Start();
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		for (string line; (line = input.ReadLine()) != null;) Execute(line);
	}

	/// <summary>Registers the levels and loads the menu (one frame loads it, the next starts it).</summary>
	public static void Start()
	{
		Host.Reset();
		Levels.Register();
		Application.LoadLevel("main menu");
		Host.Run(2 / 60f);
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public static void Execute(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		GameObject target = w.Length > 1 ? GameObject.Find(w[1]) : null;
		switch (w[0]) {
			case "press": UICamera.Press(target, true); UICamera.Press(target, false); break;
			case "hold": UICamera.Press(target, true); break;
			case "release": UICamera.Press(target, false); break;
			case "send":
				if (target != null) target.SendMessage(w[2], w.Length > 3 ? (object)int.Parse(w[3]) : null);
				break;
			case "tilt": Input.acceleration = new Vector3(F(w[1]), F(w[2]), F(w[3])); break;
			case "touch":
				Host.Touch((TouchPhase)Enum.Parse(typeof(TouchPhase), w[1], true), new Vector2(F(w[2]), F(w[3])));
				break;
			case "key": Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
			case "wait": Host.Run(F(w[1])); break;
			case "show": Show(); break;
			case "prefs":
				foreach (var p in Host.Prefs) Console.WriteLine(p.Key + "=" + p.Value);
				break;
			case "where":
				if (target == null) { Console.WriteLine(w[1] + ": not found"); break; }
				Vector3 at = target.transform.position;
				Console.WriteLine(w[1] + ": " + at + (target.GetComponent<CarBehaviour>() != null ? " track " + StraightEndlessGenerator.XTrack(at.x) : ""));
				break;
			default: Console.WriteLine("unknown command: " + w[0]); break;
		}
		if (target == null && w.Length > 1 && "press hold release send".Contains(w[0])) Console.WriteLine(w[1] + ": no active object");
	}

	/// <summary>The level, then each active label, sprite and button, and the sounds playing.</summary>
	static void Show()
	{
		Console.WriteLine("level: " + Application.loadedLevelName);
		foreach (UILabel l in UnityEngine.Object.FindObjectsOfType(typeof(UILabel))) Console.WriteLine(l.name + ": " + l.text.Replace("\n", " "));
		foreach (UISprite s in UnityEngine.Object.FindObjectsOfType(typeof(UISprite))) Console.WriteLine(s.name + ": " + s.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
		foreach (UIButton b in UnityEngine.Object.FindObjectsOfType(typeof(UIButton))) Console.WriteLine(b.name + ": " + (b.isEnabled ? "on" : "off"));
		var playing = UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Where(a => a.isPlaying && a.volume > 0);
		Console.WriteLine("sounds: " + string.Join(" ", playing.Select(a => a.name)));
	}
}
