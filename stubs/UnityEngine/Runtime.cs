// Stand-in for Unity's runtime services the game calls: Time, Input (fed by the host), PlayerPrefs
// (kept in a file the host names, written on Save and on Quit), Application, Cursor, Debug,
// AudioListener and Resources.
// Left out: real devices, axis smoothing and dead zones, the registry-backed prefs store.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return (float)Engine.time; } }
		public static float deltaTime { get { return Engine.deltaTime; } }
		public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = value; } }
	}

	public enum KeyCode { None, Return, KeypadEnter, Space }

	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<string> wanted = new HashSet<string>(), pressed = new HashSet<string>();
		static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();

		internal static void NextFrame()
		{
			before = held;
			held = new HashSet<string>(wanted);
		}

		internal static void EndFrame()
		{
			wanted.ExceptWith(pressed);
			pressed.Clear();
		}

		internal static void Reset()
		{
			axes.Clear(); wanted.Clear(); pressed.Clear(); held.Clear(); before.Clear();
		}

		/// <summary>
		/// GetAxis returns the raw value with no smoothing, so it always equals GetAxisRaw. In
		/// Unity, GetAxis applies smoothing and can differ from the raw value.
		/// </summary>
		public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }
		public static float GetAxisRaw(string axisName)
		{
			float v;
			return axes.TryGetValue(axisName, out v) ? v : 0f;
		}

		public static bool GetButtonDown(string buttonName) { return held.Contains(buttonName) && !before.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return !held.Contains(buttonName) && before.Contains(buttonName); }
		public static bool GetKeyDown(string name) { return GetButtonDown(name); }
		public static bool GetKeyDown(KeyCode key)
		{
			return GetButtonDown(key == KeyCode.Return ? "return" : key == KeyCode.KeypadEnter ? "enter" : key == KeyCode.Space ? "space" : "none");
		}
		public static bool GetMouseButtonDown(int button) { return GetButtonDown("mouse" + button); }
		public static bool anyKey { get { return held.Count > 0 || axes.Values.Any(v => v != 0f); } }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;

		internal static void Open(string path)
		{
			values.Clear();
			file = path;
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
			}
		}

		internal static IEnumerable<KeyValuePair<string, string>> All { get { return values; } }

		public static int GetInt(string key)
		{
			string v;
			int i;
			return values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : 0;
		}
		public static float GetFloat(string key)
		{
			string v;
			float f;
			return values.TryGetValue(key, out v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f;
		}
		public static string GetString(string key)
		{
			string v;
			return values.TryGetValue(key, out v) ? v : string.Empty;
		}
		public static void SetInt(string key, int value) { values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { values[key] = value.ToString("R", CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void Save()
		{
			if (file == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in values) lines.Add(kv.Key + "\t" + kv.Value);
			File.WriteAllLines(file, lines);
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get { return Engine.level; } }
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void Quit() { Engine.quit = true; Engine.log.Add("quit"); PlayerPrefs.Save(); }
	}

	public enum CursorLockMode { None, Locked }

	public static class Cursor
	{
		public static bool visible = true;
		public static CursorLockMode lockState;
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.log.Add(message == null ? "Null" : message.ToString()); }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class Font : Object { }
	public enum FontStyle { Normal, Bold }
	public enum TextAnchor { MiddleCenter }

	public static class Resources
	{
		static readonly Dictionary<string, Object> builtin = new Dictionary<string, Object>();
		public static Object GetBuiltinResource(Type type, string path)
		{
			Object o;
			// This stub ignores the type argument. Each path gets one Font, made on its first
			// request and returned again on later calls. Unity instead returns the built-in
			// resource of the requested type.
			if (!builtin.TryGetValue(path, out o)) builtin[path] = o = new Font { name = path };
			return o;
		}
	}
}
