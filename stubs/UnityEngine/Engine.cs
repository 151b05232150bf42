// Stand-in for Unity's player loop (not Unity API): the world's objects, Instantiate's cloning, the
// messages found by name, coroutines, destroys and scene loads. Left out: script execution order
// settings, OnEnable/OnDisable, yield instructions other than null, WaitForSeconds and a Coroutine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal object waitFor;
		internal double resumeAt;
		internal int frameYielded;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<string> log = new List<string>();
		internal static double time;
		internal static float deltaTime, timeScale = 1f;
		internal static int frame;
		internal static string level = string.Empty, pendingLevel;
		internal static bool quit;
		internal const float FixedStep = 0.02f;
		static double fixedAccumulator;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static void Reset()
		{
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear(); coroutines.Clear(); destroys.Clear(); scenes.Clear(); log.Clear();
			time = 0; deltaTime = 0; timeScale = 1; frame = 0; fixedAccumulator = 0;
			level = string.Empty; pendingLevel = null; quit = false;
			Physics2D.Reset();
			Renderer.visible.Clear();
		}

		internal static MethodInfo FindMethod(Type type, string name, int maxArgs)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (c.Name == name && c.GetParameters().Length <= 1) { m = c; break; }
				methods[key] = m;
			}
			return m != null && m.GetParameters().Length <= maxArgs ? m : null;
		}

		static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		internal static void Report(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			string where = e.StackTrace == null ? string.Empty : e.StackTrace.Split('\n')[0].Trim();
			log.Add(e.GetType().Name + ": " + e.Message + " " + where);
		}

		static void Invoke(MonoBehaviour b, string message, object arg)
		{
			MethodInfo m = FindMethod(b.GetType(), message, arg == null ? 0 : 1);
			if (m == null) return;
			try
			{
				object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { arg });
				if (result is IEnumerator) StartCoroutine(b, (IEnumerator)result, null);
			}
			catch (Exception e) { Report(e); }
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components)
					if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		internal static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (Live(b) && b.started) Invoke(b, message, null);
		}

		internal static void SendMessage(GameObject go, string message, object arg)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && Live((MonoBehaviour)c)) Invoke((MonoBehaviour)c, message, arg);
		}

		internal static void Awake(MonoBehaviour b)
		{
			if (b.awoken) return;
			b.awoken = true;
			Invoke(b, "Awake", null);
		}

		internal static void AwakeAll(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour) Awake((MonoBehaviour)c);
			foreach (Transform child in go.transform.children.ToArray()) AwakeAll(child.gameObject);
		}

		internal static void StopAll(GameObject go)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner.go.transform.IsChildOf(go.transform)) c.done = true;
		}

		static void Starts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour b in Behaviours())
					if (!b.started && Live(b))
					{
						b.started = true;
						any = true;
						Invoke(b, "Start", null);
					}
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, name = name };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e) { c.done = true; Report(e); return; }
			c.waitFor = c.routine.Current;
			c.frameYielded = frame;
			if (c.waitFor is WaitForSeconds) c.resumeAt = time + ((WaitForSeconds)c.waitFor).seconds;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				if (c.frameYielded >= frame) continue;
				if (c.waitFor is WaitForSeconds && time < c.resumeAt - 1e-6) continue;
				if (c.waitFor is Coroutine && !((Coroutine)c.waitFor).done) continue;
				Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		/// <summary>
		/// Nothing is called on the destroyed scripts here, not even OnDestroy, unlike Unity, which
		/// sends OnDestroy to each destroyed script whose object had been active.
		/// </summary>
		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
				foreach (Component c in go.components) c.destroyed = true;
				objects.Remove(go);
			}
			else ((Component)obj).gameObject.components.Remove((Component)obj);
			obj.destroyed = true;
		}

		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, double> d in destroys.ToArray())
				if (d.Value <= time + 1e-6)
				{
					destroys.Remove(d);
					DestroyNow(d.Key);
				}
		}

		internal static void Load(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keep) DestroyNow(go);
			Physics2D.Reset();
			level = name;
			log.Add("load scene " + name);
			scenes[name]();
		}

		internal static void Step(float dt)
		{
			frame++;
			Input.NextFrame();
			Starts();
			fixedAccumulator += dt * timeScale;
			while (fixedAccumulator >= FixedStep - 1e-7)
			{
				fixedAccumulator -= FixedStep;
				deltaTime = FixedStep;
				Broadcast("FixedUpdate");
				Physics2D.Simulate(FixedStep);
			}
			time += dt * timeScale;
			deltaTime = dt * timeScale;
			Starts();
			Broadcast("Update");
			RunCoroutines();
			Broadcast("LateUpdate");
			Renderer.CheckVisibility();
			RunDestroys();
			if (pendingLevel != null)
			{
				string next = pendingLevel;
				pendingLevel = null;
				Load(next);
			}
			Input.EndFrame();
		}
	}

	static class Cloner
	{
		class RefEq : IEqualityComparer<object>
		{
			public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
		}

		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(new RefEq());
			GameObject root = Tree(source, null, map);
			root.name = source.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is Component)
				{
					CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
					Defaults(pair.Value);
				}
			Engine.AwakeAll(root);
			return (Object)map[original];
		}

		static GameObject Tree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.active = source.active;
			map[source] = go;
			foreach (Component c in source.components)
			{
				if (c.destroyed) continue;
				if (c is Transform && !(c is RectTransform)) { map[c] = go.transform; continue; }
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(n);
				map[c] = n;
			}
			if (parent != null)
			{
				go.transform.parentT = parent;
				parent.children.Add(go.transform);
			}
			foreach (Transform child in source.transform.children) Tree(child.gameObject, go.transform, map);
			return go;
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsStatic) return false;
			if (f.DeclaringType.Assembly == typeof(Object).Assembly) return true;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		// as Unity's serializer does, a script's serialized string, array or serializable class is never left null
		internal static void Defaults(object obj)
		{
			if (obj.GetType().Assembly == typeof(Object).Assembly) return;
			for (Type t = obj.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!Serialized(f) || f.IsInitOnly || f.GetValue(obj) != null) continue;
					Type ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(obj, string.Empty);
					else if (ft.IsArray) f.SetValue(obj, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(ft))
					{
						object value = Activator.CreateInstance(ft, true);
						Defaults(value);
						f.SetValue(obj, value);
					}
				}
		}

		static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
		{
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f) && !f.IsInitOnly) f.SetValue(to, Copy(f.GetValue(from), map));
		}

		static object Copy(object value, Dictionary<object, object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType) return value;
			object mapped;
			if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
			if (value is Array)
			{
				Array a = (Array)value;
				Array r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), map), i);
				return r;
			}
			if (value.GetType().IsDefined(typeof(SerializableAttribute), false))
			{
				object r = Activator.CreateInstance(value.GetType(), true);
				CopyFields(value, r, value.GetType(), map);
				return r;
			}
			// A serialized field holding a class without [Serializable] hands the clone the very
			// object the original holds; Unity does not serialize such a field, so its clone keeps
			// what its own initializer made.
			return value;
		}
	}
}
