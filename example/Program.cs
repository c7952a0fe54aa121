using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The engine host's part: loads scene 0, then reads commands from standard input, one a line:
/// "N key key ..." runs N frames holding those keys, "click X Y" clicks at a GUI point; blank lines
/// and # comments are skipped. After each command it prints the screen as text.
/// </summary>
static class Program {

	static Resolution shown;

	static void Main () {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset(Loaded, Path.Combine(Directory.GetCurrentDirectory(), "prefs.txt"));
		shown = Screen.currentResolution;
		Application.LoadLevel(0);
		if (!Run(() => Engine.Frame())) return;
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			bool going = true;
			try {
				if (words[0] == "click") {
					going = Run(() => Engine.Click(float.Parse(words[1]), float.Parse(words[2])));
				} else {
					int frames = int.Parse(words[0]);
					string[] keys = words[1..];
					foreach (string key in keys) Input.GetKey(key); // an unknown key name throws here, before any frame runs
					for (int i = 0; i < frames && going; i++) going = Run(() => Engine.Frame(keys));
				}
			} catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) {
				Console.WriteLine("? " + e.Message + " (commands: N key key ... | click X Y; keys: a d w s r space escape left right up down)");
				continue;
			}
			Show();
			if (!going) return;
		}
	}

	static void Loaded (int index) {
		Console.WriteLine("-- scene " + index + " loaded");
		Scenes.Load(index);
	}

	/// <summary>Runs one frame and tells what happened in it; false once the game has quit.</summary>
	static bool Run (Action frame) {
		frame();
		if (Screen.currentResolution.width != shown.width || Screen.currentResolution.height != shown.height) {
			shown = Screen.currentResolution;
			Console.WriteLine("-- resolution " + shown.width + "x" + shown.height);
		}
		if (!Engine.QuitCalled) return true;
		Console.WriteLine("-- quit");
		return false;
	}

	static void Show () {
		Console.WriteLine("scene " + Application.loadedLevel + "  time " + Time.time.ToString("0.00"));
		foreach (var d in Engine.Drawn)
			Console.WriteLine("  gui " + d.kind + " \"" + (d.text ?? "").Replace("\n", "\\n") + "\" at " + d.place.x + "," + d.place.y + " " + d.place.width + "x" + d.place.height);
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
			Console.WriteLine("  " + go.name + " " + go.transform.position);
		GameObject text = GameObject.Find("BombText");
		GameObject player = GameObject.Find("3rd Person Controller");
		if (text != null && player != null)
			Console.WriteLine("  bombs " + text.GetComponent<TextMesh>().text + "  player velocity " + player.GetComponent<Rigidbody>().velocity);
	}
}
