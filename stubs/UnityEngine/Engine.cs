// Stand-in for Unity's player loop and its static services (Application, Time, Screen, Input,
// PlayerPrefs, Debug, Social): scenes are built by the start, frames are stepped at a fixed 0.02 s.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static bool building;
		internal static int frame;
		internal static string pendingLevel;
		internal static AsyncOperation pendingAsync;

		// The start registers each scene's builder
		public static void AddScene(string name, Action build) { scenes[name] = build; }

		// Takes an object and its children out of the scene: a prefab
		public static void Asset(GameObject prefab)
		{
			objects.Remove(prefab);
			foreach (Transform child in prefab.transform.children) Asset(child.gameObject);
		}

		// Any object of the scene by name, active or not
		public static GameObject Find(string name) { return objects.Find(g => g.name == name); }

		// Drops the scene and builds the named one; every object exists before the first Awake
		public static void Load(string name)
		{
			if (!Known(name)) return;
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) Remove(g);
			pendingLevel = null;
			pendingAsync = null;
			Application.loadedLevelName = name;
			building = true;
			scenes[name]();
			building = false;
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null && g.activeInHierarchy) Activate(g, true);
		}

		internal static bool Known(string name)
		{
			if (name != null && scenes.ContainsKey(name)) return true;
			Debug.Log("cannot load '" + name + "': no scene of that name is registered");
			return false;
		}

		// One frame: Start, the start's physics or input events, Update, coroutines, invokes, then the end of the frame
		public static void Step(Action events = null)
		{
			frame++;
			Time.now += Time.deltaTime;
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToArray())
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour) live.Add((MonoBehaviour)c);
			foreach (MonoBehaviour m in live) if (Running(m) && !m.started) { m.started = true; Call(m, "Start"); }
			if (events != null) events();
			foreach (MonoBehaviour m in live) if (Running(m) && m.started) Call(m, "Update");
			foreach (MonoBehaviour m in live)
			{
				foreach (Routine r in m.routines.ToArray()) if (r.Ready && m.go.activeInHierarchy) r.Step();
				m.routines.RemoveAll(r => r.done);
				foreach (Routine r in m.calls.ToArray())
				{
					if (!r.Ready || !m) continue;
					if (r.rate < 0) r.done = true; else r.due += r.rate;
					r.frame = frame + 1;
					Call(m, r.method);
				}
				m.calls.RemoveAll(r => r.done);
			}
			Input.EndFrame();
			foreach (Object o in doomed.ToArray()) Remove(o);
			doomed.Clear();
			if (pendingAsync != null) { pendingAsync.progress = 0.9f; if (pendingAsync.frame < frame) pendingLevel = pendingAsync.level; }
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				if (pendingAsync != null) { pendingAsync.isDone = true; pendingAsync.progress = 1; pendingAsync = null; }
				Load(level);
			}
		}

		static bool Running(MonoBehaviour m) { return m && m.enabled && m.go.activeInHierarchy; }

		// Awake once when first active, OnEnable/OnDisable on each change; coroutines stop when inactive
		internal static void Activate(GameObject g, bool on)
		{
			if (!g.active) return;
			bool wake = on && !g.awoken;
			g.awoken = true;
			foreach (Component c in g.components.ToArray())
			{
				if (wake) Call(c, "Awake");
				if (c is Behaviour && ((Behaviour)c).enabled) Call(c, on ? "OnEnable" : "OnDisable");
				if (!on && c is MonoBehaviour) ((MonoBehaviour)c).routines.Clear();
			}
			foreach (Transform child in g.transform.children.ToArray()) Activate(child.gameObject, on);
		}

		internal static void Wake(Component c)
		{
			Call(c, "Awake");
			if (c is Behaviour && ((Behaviour)c).enabled) Call(c, "OnEnable");
		}

		// Destroyed at the end of the frame
		static void Remove(Object o)
		{
			if (!o) return;
			Component c = o as Component;
			if (c != null)
			{
				if (c is Behaviour && ((Behaviour)c).enabled && c.go.activeInHierarchy) Call(c, "OnDisable");
				// This stub calls only OnDisable on a removed component and never OnDestroy, which
				// Unity calls on destroyed scripts.
				c.go.components.Remove(c);
				c.destroyed = true;
				return;
			}
			GameObject g = (GameObject)o;
			if (g.activeInHierarchy) Activate(g, false);
			g.transform.parent = null;
			Drop(g);
		}

		static void Drop(GameObject g)
		{
			g.destroyed = true;
			objects.Remove(g);
			foreach (Component c in g.components) c.destroyed = true;
			foreach (Transform child in g.transform.children) Drop(child.gameObject);
		}

		// A copy of the object, its children and components (field values included) in the scene
		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (Object o in map.Values)
			{
				if (o is Transform || o is GameObject) continue;
				for (Type t = o.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						Object target = f.GetValue(o) as Object;
						if (!ReferenceEquals(target, null) && map.ContainsKey(target)) f.SetValue(o, map[target]);
						Object[] array = f.GetValue(o) as Object[];
						if (array == null) continue;
						array = (Object[])array.Clone();
						for (int i = 0; i < array.Length; i++) if (!ReferenceEquals(array[i], null) && map.ContainsKey(array[i])) array[i] = map[array[i]];
						f.SetValue(o, array);
					}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (!building && copy.activeInHierarchy) Activate(copy, true);
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(original.name) { tag = original.tag, active = original.active };
			map[original] = g;
			map[original.transform] = g.transform;
			g.transform.parent = parent;
			g.transform.localPosition = original.transform.localPosition;
			g.transform.localRotation = original.transform.localRotation;
			foreach (Component c in original.components)
			{
				if (c is Transform) continue;
				Component k = (Component)c.Copy();
				k.go = g;
				MonoBehaviour m = k as MonoBehaviour;
				if (m != null) { m.started = false; m.routines = new List<Routine>(); m.calls = new List<Routine>(); }
				g.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in original.transform.children) Copy(child.gameObject, g.transform, map);
			return g;
		}

		// SendMessage: the named method, private or public, on every script of the object
		internal static void Send(GameObject g, string name, object value, bool hasValue)
		{
			bool received = false;
			foreach (Component c in g.components.ToArray())
			{
				if (!(c is MonoBehaviour)) continue;
				MethodInfo m = Method(c.GetType(), name, value, hasValue);
				if (m == null) continue;
				received = true;
				object[] args = m.GetParameters().Length == 1 ? new[] { value } : null;
				Run(() => { m.Invoke(c, args); return true; });
			}
			if (!received) Debug.Log("no script on " + g.name + " takes the message " + name);
		}

		// The engine's messages (Awake, Start, Update, OnEnable ...) by name
		internal static void Call(Component c, string name)
		{
			if (!(c is MonoBehaviour)) return;
			MethodInfo m = Method(c.GetType(), name, null, false);
			if (m != null) Run(() => { m.Invoke(c, null); return true; });
		}

		static MethodInfo Method(Type type, string name, object value, bool hasValue)
		{
			string key = type.FullName + "." + name + (hasValue ? "/" + (value == null ? "" : value.GetType().Name) : "");
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					ParameterInfo[] p = m.GetParameters();
					if (m.Name != name || p.Length > 1 || (p.Length == 1 && !(hasValue && (value == null || p[0].ParameterType.IsInstanceOfType(value))))) continue;
					found = m;
					if (p.Length == (hasValue ? 1 : 0)) break;
				}
			methods[key] = found;
			return found;
		}

		// An exception in a script is printed and the game goes on, as in Unity
		internal static bool Run(Func<bool> action)
		{
			try { return action(); }
			catch (Exception e)
			{
				while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
				return false;
			}
		}
	}

	public static class Application
	{
		public static string loadedLevelName;
		// The swap happens at the end of the frame
		public static void LoadLevel(string name) { if (Engine.Known(name)) Engine.pendingLevel = name; }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			if (!Engine.Known(name)) return new AsyncOperation();
			Engine.pendingAsync = new AsyncOperation { level = name, frame = Engine.frame };
			return Engine.pendingAsync;
		}
		// Every level is local
		public static float GetStreamProgressForLevel(string name) { return 1f; }
		/// <summary>
		/// This stub prints the address instead of opening it, as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	public class AsyncOperation
	{
		internal string level;
		internal int frame;
		public bool isDone;
		public float progress;
	}

	public class Coroutine { }

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		internal static double now;
		public static float timeScale = 1f;
		public static float time { get { return (float)now; } }
		/// <summary>
		/// A fixed 0.02 s times timeScale in this stub, whatever real time passes; Unity measures
		/// each frame's duration.
		/// </summary>
		public static float deltaTime { get { return 0.02f * timeScale; } }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1280 by 800 in this stub, where Unity reports the actual display or window size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 800; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	// Set by the start for one frame
	public static class Input
	{
		static bool down, up;
		static Vector3 mouse;
		static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// Only button 0 can ever be down or up in this stub, while Unity reports every mouse
		/// button.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static void SetMouse(Vector3 position, bool pressed, bool released) { mouse = position; down = pressed; up = released; }
		public static void SetTouches(params Touch[] now) { touches = now; }
		internal static void EndFrame() { down = up = false; touches = new Touch[0]; }
	}

	// Kept in memory for the run; a missing key reads 0
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, object> prefs = new SortedDictionary<string, object>();
		public static IEnumerable<KeyValuePair<string, object>> All { get { return prefs; } }
		public static int GetInt(string key) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static float GetFloat(string key) { object v; return prefs.TryGetValue(key, out v) && v is float ? (float)v : 0f; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// Sign-in service stand-in: prints the achievement, and no user is signed in
	public static class Social
	{
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Console.WriteLine("Social.ReportProgress " + achievementID + " " + progress);
			if (callback != null) callback(false);
		}
	}
}
