// Stand-in for the Unity engine: input, time, GUI, screen, quality, application and saved settings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Only eleven keys exist here, with numbers of their own, unlike Unity's full KeyCode list.
	/// </summary>
	public enum KeyCode { A, D, R, S, W, Space, Escape, LeftArrow, RightArrow, UpArrow, DownArrow }

	public static class Input
	{
		internal static readonly Dictionary<string, KeyCode> names = new Dictionary<string, KeyCode> {
			{ "a", KeyCode.A }, { "d", KeyCode.D }, { "r", KeyCode.R }, { "s", KeyCode.S }, { "w", KeyCode.W },
			{ "space", KeyCode.Space }, { "escape", KeyCode.Escape },
			{ "left", KeyCode.LeftArrow }, { "right", KeyCode.RightArrow }, { "up", KeyCode.UpArrow }, { "down", KeyCode.DownArrow } };
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
		internal static bool clicked;
		internal static Vector2 mouse;

		internal static KeyCode Named(string name)
		{
			KeyCode k;
			if (!names.TryGetValue(name, out k)) throw new ArgumentException("Input Key named: " + name + " is unknown");
			return k;
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !before.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !held.Contains(key) && before.Contains(key); }
		public static bool GetKey(string name) { return GetKey(Named(name)); }
		public static bool GetKeyDown(string name) { return GetKeyDown(Named(name)); }
		public static bool GetKeyUp(string name) { return GetKeyUp(Named(name)); }
		public static bool anyKey { get { return held.Count > 0 || clicked; } }

		/// <summary>Counts y from the bottom of the screen.</summary>
		public static Vector3 mousePosition { get { return new Vector3(mouse.x, Screen.height - mouse.y, 0); } }
	}

	public static class Time
	{
		public static float timeScale { get; set; } = 1;
		/// <summary>
		/// Always 0.02 s times timeScale, unlike Unity, where Update sees the real length of the
		/// frame.
		/// </summary>
		public static float deltaTime { get { return Engine.Step * timeScale; } }
		public static float time { get { return (float)Engine.time; } }
	}

	/// <summary>Records what is drawn; a Button takes the frame's click when it lies in its rect.</summary>
	public static class GUI
	{
		internal static Vector2? click;

		public static void Label(Rect position, string text) { Engine.Drawn.Add(("Label", position, text)); }
		/// <summary>
		/// The style is ignored, unlike Unity, which draws with it.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }
		public static void Label(Rect position, Texture image) { Label(position, image == null ? null : image.name); }
		public static void DrawTexture(Rect position, Texture image) { Engine.Drawn.Add(("DrawTexture", position, image == null ? null : image.name)); }

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Engine.Drawn.Add(("Button", position, text));
			if (click == null) return false;
			Vector2 p = click.Value;
			if (p.x < position.x || p.x >= position.x + position.width || p.y < position.y || p.y >= position.y + position.height) return false;
			click = null;
			return true;
		}
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed list of five sizes, unlike Unity, which asks the display.
		/// </summary>
		static readonly int[,] sizes = { { 800, 600 }, { 1024, 768 }, { 1280, 720 }, { 1280, 1024 }, { 1920, 1080 } };
		public static int width { get; private set; } = 1024;
		public static int height { get; private set; } = 768;
		public static bool showCursor { get; set; } = true;

		public static Resolution[] resolutions
		{
			get
			{
				var list = new Resolution[sizes.GetLength(0)];
				for (int i = 0; i < list.Length; i++) list[i] = new Resolution { width = sizes[i, 0], height = sizes[i, 1] };
				return list;
			}
		}

		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
		/// <summary>
		/// The fullscreen flag is ignored and the size changes at once, unlike Unity, which makes
		/// the switch when the frame ends.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
		internal static void Reset() { SetResolution(1024, 768, true); showCursor = true; }
	}

	public static class QualitySettings
	{
		public static int antiAliasing { get; set; }
		public static int vSyncCount { get; set; } = 1;
	}

	public static class Application
	{
		/// <summary>
		/// Stored but not read, unlike Unity, where it limits the frame rate.
		/// </summary>
		public static int targetFrameRate { get; set; }
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel(int index) { Engine.nextLevel = index; }
		/// <summary>
		/// Only sets QuitCalled, unlike Unity, which shuts the player down.
		/// </summary>
		public static void Quit() { Engine.QuitCalled = true; }
		/// <summary>No browser here: prints the address.</summary>
		public static void OpenURL(string url) { Console.WriteLine("open " + url); }
	}

	/// <summary>Ints and floats in memory; Save writes them to the host's plain text file, read at the next start.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();
		internal static string file;

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }

		public static void Save()
		{
			if (file == null) return;
			var lines = new List<string>();
			foreach (var kv in values)
				lines.Add(kv.Key + " " + (kv.Value is int ? "int " : "float ") + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
			File.WriteAllLines(file, lines);
		}

		internal static void Load(string path)
		{
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (var line in File.ReadAllLines(path))
			{
				var w = line.Split(' ');
				if (w.Length != 3) continue;
				if (w[1] == "int") values[w[0]] = int.Parse(w[2], CultureInfo.InvariantCulture);
				else values[w[0]] = float.Parse(w[2], CultureInfo.InvariantCulture);
			}
		}
	}
}
