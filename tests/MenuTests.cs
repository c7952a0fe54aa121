/*
 * Tests the title scene, level 0. It checks the defaults written on first launch and the main menu
 * buttons. On the options screen, values step, wrap and clamp and are applied only on OK. It also
 * checks the level select bounded by the saved level, and how the Music object carries volumes
 * across loads. Prefs are compared as the whole file joined with spaces.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : Play {

	static AudioSource Music { get { return GameObject.Find("Music").GetComponent<AudioSource>(); } }

	void Saved (string expected) {
		// Joining every line means each entry and its order must match.
		Assert.Equal(expected, string.Join(" ", File.ReadAllLines(prefs)));
	}

	[Fact]
	public void FirstLaunchSavesDefaultsAndOffersTheMainMenu () {
		Application.LoadLevel(0);
		Frames(2);
		Saved("MUSV float 0.3 SFXV float 0.9 AASAV int 2 VSSAV int 1 LTQUAL int 1 LEVCUR int 1");
		Assert.Equal(0.3f, Music.volume);
		Assert.Equal(0.9f, Sv);
		foreach (string b in new[] { "PLAY", "OPTIONS", "EXIT", "More\nGames" }) Assert.True(Drew(b), b);

		var output = new StringWriter();
		TextWriter console = Console.Out;
		// Console output is captured to see what More Games opens, and the original writer is
		// restored even if the click fails.
		Console.SetOut(output);
		try { Click("More\nGames"); } finally { Console.SetOut(console); }
		Assert.StartsWith("open http", output.ToString());
		Assert.False(Engine.QuitCalled);
		Click("EXIT");
		Assert.True(Engine.QuitCalled);
	}

	[Fact]
	public void OptionsStepWrapClampAndApplyOnOk () {
		Application.LoadLevel(0);
		Frames(2);
		Click("OPTIONS");
		Frames(1);
		// Rows are picked by y: 50 resolution, 100 antialiasing, 150 the OFF setting, 200
		// lighting, 300 music, 350 SFX.
		Click(">", 50);
		Assert.True(Drew("1280x720"));
		// Antialiasing steps 2, 4, 8 and then wraps to NO, and one step back gives 8X.
		for (int i = 0; i < 3; i++) Click(">", 100);
		Assert.True(Drew("NO"));
		Click("<", 100);
		Assert.True(Drew("8X"));
		Click("<", 150);
		Assert.True(Drew("OFF"));
		Click(">", 200);
		Assert.True(Drew("SIMPLE"));
		// Music moves in steps of 0.05 from 0.3, so six steps reach 0 and the seventh is clamped.
		// The music volume changes at once.
		for (int i = 0; i < 7; i++) Click("<", 300);
		Assert.True(Drew("0"));
		Assert.Equal(0f, Music.volume);
		Click(">", 300);
		Assert.Equal(0.05f, Music.volume, 4);
		// SFX from 0.9 reaches 100 in two steps and the third is clamped, while Sv stays 0.9 until
		// OK.
		for (int i = 0; i < 3; i++) Click(">", 350);
		Assert.True(Drew("100"));
		Assert.Equal(0.9f, Sv);
		Assert.Equal(2, QualitySettings.antiAliasing);

		// OK applies and saves every setting at once and returns to the main menu.
		Click("OK");
		Assert.Equal(8, QualitySettings.antiAliasing);
		Assert.Equal(0, QualitySettings.vSyncCount);
		Assert.Equal(1280, Screen.width);
		Assert.Equal(1f, Sv);
		Saved("MUSV float 0.05 SFXV float 1 AASAV int 8 VSSAV int 0 LTQUAL int 0 LEVCUR int 1");
		Frames(1);
		Assert.True(Drew("PLAY"));
		Assert.False(Drew("RESOLUTION"));
	}

	[Fact]
	public void LevelSelectStaysBetweenOneAndTheSavedLevel () {
		// The engine is reset so that it reads the prefs file that saves progress at level 3.
		File.WriteAllText(prefs, "LEVCUR int 3\n");
		Engine.Reset(Scenes.Load, prefs);
		Application.LoadLevel(0);
		Frames(2);
		Click("PLAY");
		Frames(1);
		// Four steps up stop at 3 and four down stop at 1, so one step up and then PLAY loads
		// level 2.
		for (int i = 0; i < 4; i++) Click(">");
		Assert.True(Drew("3"));
		for (int i = 0; i < 4; i++) Click("<");
		Assert.True(Drew("1"));
		Click(">");
		Click("PLAY");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void ALevelWithNoSavedVolumesPlaysAtFullVolume () {
		// A Music object made without the menu has no saved volumes, so both volumes come out as 1
		// in the level.
		GameObject music = new GameObject("Music");
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicScr>();
		Frames(1);
		Application.LoadLevel(1);
		Frames(2);
		Assert.Equal(1f, Music.volume);
		Assert.Equal(1f, Sv);
	}

	[Fact]
	public void MusicLivesOnAcrossLoadsWithTheSfxVolume () {
		Application.LoadLevel(0);
		Frames(2);
		GameObject music = GameObject.Find("Music");
		Application.LoadLevel(1);
		Frames(2);
		Application.LoadLevel(2);
		Frames(2);
		// The menu's Music object survives two loads, and its SFX volume of 0.9 is used for the
		// coin sound.
		Assert.Same(music, GameObject.Find("Music"));
		Assert.Equal(0.3f, Music.volume);
		Put(Player, 2.5f, 0.5f);
		Frames(3, "d");
		Assert.Equal(0.9f, GameObject.Find("CoinSound").GetComponent<AudioSource>().volume);
	}
}
