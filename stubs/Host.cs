// The host-facing part of the stand-in engine (not Unity API): what Unity's player does around the
// scripts. It resets the world, registers a builder per scene and loads one, steps frames, sets the
// input of the next frame, the layer table and the PlayerPrefs file, and hands out the log.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StandIn
{
	public static class Host
	{
		public static void Reset(string prefsFile)
		{
			Engine.Reset();
			Input.Reset();
			LayerMask.layers.Clear();
			PlayerPrefs.Open(prefsFile);
			AudioListener.volume = 1f;
		}

		public static void Scene(string name, Action build) { Engine.scenes[name] = build; }
		public static void Load(string name) { Engine.Load(name); }
		public static void Layer(string name, int index) { LayerMask.layers[name] = index; }

		public static void Step(float seconds) { Engine.Step(seconds); }
		public static void Wait(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f && !Engine.quit; t += 1f / 60f) Engine.Step(1f / 60f);
		}

		public static void Axis(string name, float value) { Input.axes[name] = value; }
		public static void Hold(string name, bool down)
		{
			if (down) Input.wanted.Add(name);
			else Input.wanted.Remove(name);
		}
		public static void Press(string name)
		{
			Input.wanted.Add(name);
			Input.pressed.Add(name);
		}

		// takes an object and its children out of the scene, to serve as a prefab
		public static GameObject Prefab(GameObject go)
		{
			Engine.objects.Remove(go);
			foreach (Transform child in go.transform.children) Prefab(child.gameObject);
			return go;
		}

		public static List<string> Log { get { return Engine.log; } }
		public static bool Quit { get { return Engine.quit; } }
		public static IEnumerable<KeyValuePair<string, string>> Prefs { get { return PlayerPrefs.All; } }
		public static IEnumerable<GameObject> Objects { get { return Engine.objects; } }
	}
}
