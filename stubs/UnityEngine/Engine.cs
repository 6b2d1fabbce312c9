// The host side of the Unity stand-in (not a Unity API): holds the scene, runs frames in Unity's
// order, feeds input, delivers messages, loads levels, and keeps what was logged.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<Tuple<double, Action>> timers = new List<Tuple<double, Action>>();
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		static int building;
		internal static int frame;
		internal static double time;

		// Everything Debug.Log / LogError printed, and what the stand-in reports (sounds, loads).
		public static readonly List<string> log = new List<string>();
		public static readonly List<string> errors = new List<string>();
		// How the host builds each level's objects (scenes are not written).
		public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();

		public static void Reset()
		{
			objects.Clear();
			routines.Clear();
			timers.Clear();
			log.Clear();
			errors.Clear();
			levels.Clear();
			GUI.drawn.Clear();
			PlayerPrefs.prefs.Clear();
			building = frame = 0;
			time = 0;
			Time.time = Time.deltaTime = 0;
			Input.Feed(null);
			Application.loadedLevelName = "";
		}

		// Builds objects as a scene load does: every Awake runs once all of them exist.
		public static void Build(Action build)
		{
			building++;
			try { build(); }
			finally { building--; }
			ActiveChanged();
		}

		public static void LoadLevel(string level)
		{
			foreach (var go in objects.Where(o => !Root(o).keepOnLoad).ToList()) go.DestroyNow();
			Application.loadedLevelName = level;
			Debug.Log("Loaded level " + level);
			Action build;
			if (levels.TryGetValue(level, out build)) Build(build);
		}

		static GameObject Root(GameObject go)
		{
			return go.transform.parent == null ? go : Root(go.transform.parent.gameObject);
		}

		// One frame: Start, Update, coroutines, OnGUI, then due Invokes, Destroys and other timers.
		public static void Step(float deltaTime = 1 / 60f, Touch[] touches = null, params KeyCode[] keys)
		{
			frame++;
			time += deltaTime;
			Time.time = (float)time;
			Time.deltaTime = deltaTime;
			Input.Feed(touches, keys);
			foreach (var b in Live().Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (var b in Live().Where(b => b.started)) Call(b, "Update");
			foreach (var c in routines.ToList()) if (!c.done && c.Due) c.Advance();
			routines.RemoveAll(c => c.done);
			GUI.drawn.Clear();
			foreach (var b in Live()) Call(b, "OnGUI");
			var due = timers.Where(t => t.Item1 <= time + 1e-5).ToList();
			timers.RemoveAll(t => t.Item1 <= time + 1e-5);
			foreach (var t in due) Run(t.Item2);
			Input.Feed(null);
		}

		public static void Run(float seconds, float deltaTime = 1 / 60f)
		{
			for (var end = time + seconds - 1e-5; time < end;) Step(deltaTime);
		}

		// A touch as a player gives it: down, held for the given time, then lifted.
		public static void Tap(Vector2 position, float hold = 0)
		{
			Step(1 / 60f, new[] { new Touch { phase = TouchPhase.Began, position = position } });
			for (var end = time + hold; time < end;)
				Step(1 / 60f, new[] { new Touch { phase = TouchPhase.Stationary, position = position } });
			Step(1 / 60f, new[] { new Touch { phase = TouchPhase.Ended, position = position } });
		}

		internal static void Later(float seconds, Action action) { timers.Add(Tuple.Create(time + seconds, action)); }

		internal static void Repeat(MonoBehaviour b, string method, float rate)
		{
			if (!b) return;
			Send(b.gameObject, method, false, null, false);
			Later(rate, () => Repeat(b, method, rate));
		}

		static List<MonoBehaviour> Live()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>())
				.Where(b => b.enabled).ToList();
		}

		// Awake for behaviours that are newly on an active object; coroutines of inactive objects stop.
		internal static void ActiveChanged()
		{
			foreach (var c in routines) if (!c.owner || !c.owner.gameObject.activeInHierarchy) c.done = true;
			if (building > 0) return;
			foreach (var b in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>())
				.Where(b => !b.awoken).ToList())
			{
				b.awoken = true;
				Call(b, "Awake");
			}
		}

		static void Call(MonoBehaviour b, string method)
		{
			var m = Methods(b.GetType(), method).FirstOrDefault(x => x.GetParameters().Length == 0);
			if (m != null) Invoke(b, m, null);
		}

		// SendMessage: every behaviour of an active object with a method of that name, public or not.
		internal static void Send(GameObject go, string method, bool hasArg, object arg, bool requireReceiver)
		{
			var found = false;
			if (go.activeInHierarchy)
				foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
				{
					var all = Methods(b.GetType(), method);
					var m = all.FirstOrDefault(x => x.GetParameters().Length == (hasArg ? 1 : 0)) ?? all.FirstOrDefault();
					if (m == null) continue;
					found = true;
					Invoke(b, m, m.GetParameters().Length == 1 ? new[] { arg } : null);
				}
			if (!found && requireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		static void Invoke(MonoBehaviour b, MethodInfo m, object[] args)
		{
			object result;
			try { result = m.Invoke(b, args); }
			catch (TargetInvocationException e) { Error(e.InnerException); return; }
			var routine = result as IEnumerator;
			if (routine != null) b.StartCoroutine(routine);
		}

		static MethodInfo[] Methods(Type type, string name)
		{
			MethodInfo[] found;
			var key = type.FullName + ":" + name;
			if (methods.TryGetValue(key, out found)) return found;
			var list = new List<MethodInfo>();
			for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1));
			return methods[key] = list.ToArray();
		}

		static void Run(Action action)
		{
			try { action(); }
			catch (Exception e) { Error(e); }
		}

		internal static void Error(Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
	}
}
