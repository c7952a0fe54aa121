/*
 * Checks the closing scenes. Level 12 shows three pictures for about 200 frames each and then
 * loads level 13. Level 13 reveals four lines, the first after 50 frames and the rest 150 frames
 * apart. It ignores keys until "Press any key" appears and quits on a key after it.
 */
using UnityEngine;
using Xunit;

public class SceneTests : Play {

	[Fact]
	public void CutSceneShowsThreePicturesFourSecondsEachThenTheEnding () {
		Application.LoadLevel(12);
		Frames(6);
		foreach (string picture in new[] { "picture1", "picture2", "picture3" }) {
			Frames(190);
			Assert.True(Drew(picture), picture);
			Frames(10);
			Assert.False(Drew(picture), picture);
		}
		Assert.Equal(13, Application.loadedLevel);
	}

	[Fact]
	public void EndingShowsItsLinesOneByOneAndQuitsOnAKeyAfterThePrompt () {
		Application.LoadLevel(13);
		Frames(2);
		Assert.Empty(Engine.Drawn);
		foreach (int lines in new[] { 1, 2, 3, 4 }) {
			Frames(lines == 1 ? 50 : 150);
			Assert.Equal(lines, Engine.Drawn.Count);
			Frames(1, "space");
			Assert.False(Engine.QuitCalled);
		}
		Frames(150);
		Assert.True(Drew("Press any key"));
		Assert.False(Engine.QuitCalled);
		Frames(1, "space");
		Assert.True(Engine.QuitCalled);
	}
}
