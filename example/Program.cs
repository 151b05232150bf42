// The host's part of the game (what Unity's player does): registers the scenes, loads the one
// named, feeds the keyboard from standard input, runs the frames and prints what the game shows.
//   dotnet run --project example -- SCENE [SEED]      SCENE: Splash, Start or Level1
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

	public static void Main(string[] args)
	{
		// Reset runs first: it clears the world, input and layer table and opens JustBead.prefs in
		// the working directory.
		Host.Reset(Path.Combine(Directory.GetCurrentDirectory(), "JustBead.prefs"));
		// An optional second argument seeds Random, so runs with the same seed draw the same
		// random numbers.
		if (args.Length > 1) UnityEngine.Random.InitState(int.Parse(args[1], Invariant));
		// Builders must be registered before Load looks one up by name; with no argument the
		// splash scene loads.
		Scenes.Register();
		Host.Load(args.Length > 0 ? args[0] : "Splash");
		Flush();
		string line;
		while (!Host.Quit && (line = Console.ReadLine()) != null)
		{
			// Blank lines and lines starting with # are skipped, so a command file can carry its
			// own notes.
			string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			switch (w[0])
			{
				case "hold": Host.Axis(w[1], float.Parse(w[2], Invariant)); break;
				// press puts the key in both Input.wanted and Input.pressed; down and up only add
				// it to or take it out of wanted.
				case "press": Host.Press(w[1]); break;
				case "down": Host.Hold(w[1], true); break;
				case "up": Host.Hold(w[1], false); break;
				case "wait":
					// Steps whole 1/60 s frames, so wait 0.5 runs 30 of them, and the log is
					// printed only after the last.
					Host.Wait(float.Parse(w[1], Invariant));
					Flush();
					break;
				case "show":
					foreach (GameObject go in new List<GameObject>(Host.Objects))
						if (go.activeInHierarchy && (w.Length == 1 || go.name == w[1])) Console.WriteLine(Describe(go));
					break;
				case "prefs":
					foreach (KeyValuePair<string, string> kv in Host.Prefs) Console.WriteLine(kv.Key + " = " + kv.Value);
					break;
				default: Console.WriteLine("unknown command: " + line); break;
			}
		}
		if (!Host.Quit) Application.Quit(); // the window closing ends the game, and with it the prefs are written
	}

	static void Flush()
	{
		foreach (string entry in Host.Log) Console.WriteLine("> " + entry);
		Host.Log.Clear();
	}

	/// <summary>
	/// Color32 holds each channel as 0-255, printed as two hex digits in r, g, b, a order: opaque
	/// white gives #FFFFFFFF.
	/// </summary>
	static string Hex(Color c) { return "#" + ((Color32)c).r.ToString("X2") + ((Color32)c).g.ToString("X2") + ((Color32)c).b.ToString("X2") + ((Color32)c).a.ToString("X2"); }
	static string Name(UnityEngine.Object o) { return o ? o.name : "none"; }

	/// <summary>
	/// One line per object, with name and world x, y to two decimals, then a part for each
	/// component present; a Player-tagged Hero at the origin with a white hero sprite prints Hero
	/// (0.00, 0.00) tag Player sprite hero #FFFFFFFF.
	/// </summary>
	public static string Describe(GameObject go)
	{
		Vector3 p = go.transform.position;
		StringBuilder s = new StringBuilder(string.Format(Invariant, "{0} ({1:0.00}, {2:0.00})", go.name, p.x, p.y));
		if (go.tag != "Untagged") s.Append(" tag " + go.tag);
		SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
		if (sprite) s.Append(" sprite " + Name(sprite.sprite) + " " + Hex(sprite.color) + (sprite.enabled ? "" : " off"));
		Text text = go.GetComponent<Text>();
		// Newlines are escaped so every object stays on one output line.
		if (text) s.Append(" text \"" + text.text.Replace("\n", "\\n") + "\" " + Hex(text.color) + (text.enabled ? "" : " off"));
		Image image = go.GetComponent<Image>();
		if (image) s.Append(" image " + Name(image.sprite) + " " + Hex(image.color) + (image.enabled ? "" : " off"));
		Button button = go.GetComponent<Button>();
		if (button) s.Append(" button " + Hex(button.colors.normalColor));
		Slider slider = go.GetComponent<Slider>();
		if (slider) s.Append(string.Format(Invariant, " slider {0:0.000}", slider.value));
		LineRenderer beadLine = go.GetComponent<LineRenderer>();
		if (beadLine && beadLine.points.Length > 0) s.Append(" line through " + beadLine.points.Length + " points");
		return s.ToString();
	}
}
