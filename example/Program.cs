// The example: starts the game at build index 0 (or the scene named as its argument), then runs
// the commands read from standard input, one a line, and prints everything the stand-in logs.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main (string[] args)
	{
		StandIn.Scenes = Scenes.BuildOrder;
		StandIn.SceneBuilder = Scenes.Build;
		StandIn.Load(args.Length > 0 ? (object)args[0] : 0);
		StandIn.Frame();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] w = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			if (w[0] == "quit") break;
			try { Run(w); }
			catch (Exception e) { Console.WriteLine("? " + e.Message); }
		}
	}

	static GameObject Find (string name)
	{
		GameObject g = GameObject.Find(name);
		if (g == null) throw new ArgumentException("no active object " + name);
		return g;
	}

	static float Num (string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Run (string[] w)
	{
		switch (w[0])
		{
			case "tap": StandIn.Tap(Find(w[1])); break;
			case "click": Find(w[1]).SendMessage("OnClick"); StandIn.Frame(); break;
			case "type": Find(w[1]).GetComponent<UIInput>().text = w.Length > 2 ? w[2] : ""; StandIn.Frame(); break;
			case "key":
				KeyCode k = (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true);
				StandIn.SetKey(k, true); StandIn.Frame();
				StandIn.SetKey(k, false); StandIn.Frame();
				break;
			case "touch":
				string[] xy = w[2].Split(' ');
				StandIn.Touch(new Vector2(Num(w[1]), Num(xy[0])), xy.Length > 1 ? Num(xy[1]) : 0);
				break;
			case "wait":
				// in real time, so that requests to servers have their time too
				for (float t = 0; t < Num(w[1]) - 1e-4f; t += 1 / 60f) { StandIn.Frame(); System.Threading.Thread.Sleep(16); }
				break;
			case "pause": StandIn.Pause(true); StandIn.Frame(); break;
			case "resume": StandIn.Pause(false); StandIn.Frame(); break;
			case "show": Show(); break;
			default: Console.WriteLine("? commands: tap, click, type, key, touch, wait, pause, resume, show, quit"); break;
		}
	}

	// the scene and the texts of the active labels
	static void Show ()
	{
		Console.WriteLine("scene " + Application.loadedLevel + " " + Application.loadedLevelName + ", time scale " + Time.timeScale);
		foreach (UILabel l in UnityEngine.Object.FindObjectsOfType<UILabel>())
			Console.WriteLine("  " + l.name + ": " + l.text);
		foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType<TextMesh>())
			Console.WriteLine("  " + t.name + ": " + t.text);
	}
}
