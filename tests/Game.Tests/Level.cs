using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;

// Loads a scene as the example builds it, with PlayerPrefs in a file of the tests' own.
static class Level
{
	public static readonly string Prefs = Path.Combine(Path.GetTempPath(), "JustBead.tests.prefs");

	public static void Load(string scene)
	{
		// File.Delete does nothing when the file is missing, so a first run needs no special case;
		// deleting first keeps prefs from an earlier test out of this one.
		File.Delete(Prefs);
		Host.Reset(Prefs);
		// A fixed seed makes anything the scene draws from UnityEngine.Random come out the same on
		// every run.
		Random.InitState(7);
		Scenes.Register();
		Host.Load(scene);
	}

	// Level1 with the Universe switched off, so that only what a test places is there
	public static tz_playerController2D Empty()
	{
		Load("Level1");
		GameObject.Find("CamHolder").GetComponent<Universe>().enabled = false;
		Host.Step(1 / 60f);
		return Player;
	}

	public static tz_playerController2D Player { get { return GameObject.FindWithTag("Player").GetComponent<tz_playerController2D>(); } }

	public static GameObject Prefab(string type) { return GameObject.Find("CamHolder").GetComponent<Universe>().GetObjectType(type).transform.gameObject; }

	public static GameObject Spawn(GameObject prefab, float dx, float dy)
	{
		// Offsets are from where the player stands now, and the player's own z is kept.
		return (GameObject)Object.Instantiate(prefab, Player.transform.position + new Vector3(dx, dy, 0), Quaternion.identity);
	}

	public static void Tap(string name)
	{
		Host.Press(name);
		Host.Step(1 / 60f);
		Host.Step(1 / 60f);
	}

	/// <summary>
	/// Prefix match, so an entry with more words after the name still counts.
	/// </summary>
	public static bool Logged(string entry) { return Host.Log.Any(l => l.StartsWith(entry)); }
}

static class Keys
{
	// holds an axis for the given number of frames, lets go, and waits out the menus' cool-down
	public static void Nudge(string axis, float value, int frames = 1)
	{
		Host.Axis(axis, value);
		for (int i = 0; i < frames; i++) Host.Step(1 / 60f);
		Host.Axis(axis, 0);
		Host.Wait(0.55f);
	}

	public static bool Active(string name) { return GameObject.Find(name) != null; }
	public static string Text(string name) { return GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text; }
}

static class Parts
{
	public static GameObject Bead { get { return Level.Prefab("type 5").GetComponent<tz_popperAI>().beadPrefab; } }
	public static GameObject Bulb { get { return Level.Prefab("type 1").GetComponent<tz_pustule>().bulbObject; } }
	public static tz_HeartsController Hearts(GameObject display) { return display.GetComponent<tz_HeartsController>(); }
	public static tz_HeartsController PlayerHearts { get { return Hearts(GameObject.Find("PlayerHearts")); } }

	public static int Count(tz_HeartsController hearts)
	{
		int count = 0;
		// Child 0 holds the bead's portrait sprite, not a heart, so counting starts at child 1.
		for (int i = 1; i < hearts.transform.childCount; i++)
			if (hearts.transform.GetChild(i).GetComponent<UnityEngine.UI.Image>().enabled) count++;
		return count;
	}

	public static int Named(string name) { return Host.Objects.Count(o => o.name == name); }

	// spawns until the Start of the spawned object lets it stay (pustules vanish 3 in 10)
	public static GameObject Staying(GameObject prefab, float dx, float dy)
	{
		// There is no cap on tries; with 7 in 10 staying, it takes about 1.4 tries on average.
		while (true)
		{
			GameObject go = Level.Spawn(prefab, dx, dy);
			Host.Step(1 / 60f);
			// A destroyed object tests false, so this is true only when its Start kept it.
			if (go) return go;
		}
	}
}
