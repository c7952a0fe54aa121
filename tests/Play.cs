using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the engine afresh on the example's scenes, its settings in a temporary file.</summary>
public abstract class Play : IDisposable {

	protected readonly string prefs = Path.GetTempFileName();

	protected Play () { Engine.Reset(Scenes.Load, prefs); }

	public void Dispose () { File.Delete(prefs); }

	protected static void Frames (int n, params string[] keys) {
		for (int i = 0; i < n; i++) Engine.Frame(keys);
	}

	/// <summary>Scene 0 first, for the Music object it keeps, then level n, started.</summary>
	protected static void Level (int n) {
		Application.LoadLevel(0);
		Frames(2);
		Application.LoadLevel(n);
		Frames(2);
	}

	protected static GameObject Player { get { return GameObject.Find("3rd Person Controller"); } }

	/// <summary>The SFX volume the Music object carries.</summary>
	protected static float Sv { get { return GameObject.Find("Music").GetComponent<MusicScr>().sv; } }

	protected static void Put (GameObject go, float x, float y) { go.transform.position = new Vector3(x, y, 0); }

	protected static bool Drew (string text) { return Engine.Drawn.Exists(d => d.text == text); }

	/// <summary>Clicks the middle of the button drawn last frame with that text (on the row at y, where given), then runs a frame.</summary>
	protected static void Click (string text, float y = -1) {
		var b = Engine.Drawn.Find(d => d.kind == "Button" && d.text == text && (y < 0 || d.place.y == y));
		Assert.NotNull(b.text);
		Engine.Click(b.place.x + b.place.width / 2, b.place.y + b.place.height / 2);
		Engine.Frame();
	}
}
