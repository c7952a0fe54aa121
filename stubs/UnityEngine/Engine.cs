// Stand-in for the Unity engine: the host's side, the one name Unity lacks. The host registers its
// scene loader and settings file, runs frames with keys held or a click, and reads what GUI drew.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		internal const float Step = 0.02f;
		internal struct Call { public MonoBehaviour target; public string method; public double due; public float rate; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<Call> invokes = new List<Call>();
		internal static double time;
		internal static int nextLevel = -1;
		static Action<int> loader;

		/// <summary>What GUI drew in the last frame: kind, place, and text or texture name.</summary>
		public static List<(string kind, Rect place, string text)> Drawn { get; private set; } = new List<(string, Rect, string)>();
		/// <summary>Set once Application.Quit is called.</summary>
		public static bool QuitCalled { get; internal set; }

		/// <summary>Empties the world and registers the scene loader and the PlayerPrefs file (null: none).</summary>
		public static void Reset(Action<int> sceneLoader, string prefsFile)
		{
			loader = sceneLoader;
			objects.Clear(); doomed.Clear(); invokes.Clear(); Drawn.Clear();
			Physics.pairs.Clear();
			Input.held.Clear(); Input.before.Clear(); Input.mouse = new Vector2(0, 0);
			time = 0; nextLevel = -1; QuitCalled = false;
			Time.timeScale = 1;
			Application.loadedLevel = 0;
			Screen.Reset();
			QualitySettings.antiAliasing = 0; QualitySettings.vSyncCount = 1;
			Random.source = new System.Random(0);
			PlayerPrefs.Load(prefsFile);
		}

		/// <summary>Takes an object out of the scene: an asset to clone, not found and not run.</summary>
		public static GameObject Prefab(GameObject go) { objects.Remove(go); return go; }

		/// <summary>One frame of 0.02 s of real time holding the named keys.</summary>
		public static void Frame(params string[] keys)
		{
			Input.before = Input.held;
			Input.held = new HashSet<KeyCode>();
			foreach (var k in keys) Input.held.Add(Input.Named(k));
			time += Step * Time.timeScale;

			for (var fresh = Behaviours(b => !b.started); fresh.Count > 0; fresh = Behaviours(b => !b.started))
				foreach (var b in fresh) { b.started = true; Send(b, "Start", null); }

			if (Time.timeScale > 0)
			{
				foreach (var b in Behaviours(b => b.started)) Send(b, "FixedUpdate", null);
				Physics.Step(Time.deltaTime);
			}
			foreach (var b in Behaviours(b => b.started)) Send(b, "Update", null);

			while (true)
			{
				int next = -1;
				for (int i = 0; i < invokes.Count; i++)
					if (invokes[i].due <= time + 1e-6 && (next < 0 || invokes[i].due < invokes[next].due)) next = i;
				if (next < 0) break;
				var call = invokes[next];
				if (call.rate > 0) { call.due += call.rate; invokes[next] = call; } else invokes.RemoveAt(next);
				Send(call.target, call.method, null);
			}

			foreach (var b in Behaviours(b => b.started && b.camera != null)) Send(b, "OnPreCull", null);
			Drawn.Clear();
			foreach (var b in Behaviours(b => b.started)) Send(b, "OnGUI", null);

			foreach (var o in doomed)
			{
				var c = o as Component;
				if (c != null && !(c is Transform)) c.gameObject.components.Remove(c);
				if (o is GameObject) Remove((GameObject)o);
			}
			doomed.Clear();
			if (nextLevel >= 0)
			{
				int level = nextLevel;
				nextLevel = -1;
				foreach (var o in objects.ToArray()) if (!o.kept) Remove(o);
				Application.loadedLevel = level;
				loader(level);
			}
		}

		/// <summary>One frame with a mouse click at a GUI point (y from the top) and no key held.</summary>
		public static void Click(float x, float y)
		{
			Input.mouse = new Vector2(x, y);
			Input.clicked = true;
			GUI.click = new Vector2(x, y);
			try { Frame(); }
			finally { Input.clicked = false; GUI.click = null; }
		}

		static void Remove(GameObject o)
		{
			objects.Remove(o);
			invokes.RemoveAll(c => c.target.gameObject == o);
		}

		static List<MonoBehaviour> Behaviours(Predicate<MonoBehaviour> which)
		{
			var all = new List<Object>(Object.FindObjectsOfType(typeof(MonoBehaviour))).ConvertAll(b => (MonoBehaviour)b);
			return all.FindAll(which);
		}

		internal static void Send(GameObject o, string message, object arg)
		{
			foreach (var c in o.components.ToArray())
				if (c is MonoBehaviour) Send((MonoBehaviour)c, message, arg);
		}

		/// <summary>Calls the behaviour's method of that name, public or not, with the argument where it takes one.</summary>
		internal static void Send(MonoBehaviour b, string message, object arg)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			foreach (var m in b.GetType().GetMethods(flags))
			{
				if (m.Name != message) continue;
				var ps = m.GetParameters();
				if (ps.Length > 1 || (ps.Length == 1 && (arg == null || !ps[0].ParameterType.IsInstanceOfType(arg)))) continue;
				try { m.Invoke(b, ps.Length == 0 ? null : new[] { arg }); }
				catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
				return;
			}
		}
	}
}
