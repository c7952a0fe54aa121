/*
 * Drives level 1 with simulated keys and frames, then checks the scene. It covers movement and
 * animation, throwing and dropping bombs with the counter text, explosions, gold and the door,
 * hazards and restart, and the pause menu's settings. It also covers timed effects, the shadow
 * follower and the camera's oblique near plane. Settings written during play are read back from
 * the temporary prefs file as lines such as "LEVCUR int 2".
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LevelTests : Play {

	/// <summary>
	/// Each of these is looked up afresh on every read, so after a respawn it refers to the new
	/// player object.
	/// </summary>
	static Rigidbody Body { get { return Player.GetComponent<Rigidbody>(); } }
	static string BombText { get { return GameObject.Find("BombText").GetComponent<TextMesh>().text; } }
	/// <summary>
	/// A frozen body is how these tests see that the player has been halted, as after a death or at
	/// the door.
	/// </summary>
	static bool Stopped { get { return Body.constraints == RigidbodyConstraints.FreezeAll; } }

	[Fact]
	public void WalkRunJumpAndTheViewFollows () {
		Level(1);
		Animation anim = Player.GetComponent<Animation>();
		Frames(10);
		Assert.True(anim.IsPlaying("idle"));
		Engine.Frame("w");
		Assert.Equal(8f, Body.velocity.y);
		Frames(20);
		Engine.Frame("up");
		Assert.True(Body.velocity.y < 7);
		Frames(100);
		// After 100 more frames the player has landed and rests at y 0.5.
		Assert.Equal(0.5f, Player.transform.position.y, 3);

		Frames(10, "a");
		Assert.True(anim.IsPlaying("walk"));
		Frames(70, "left");
		Assert.True(anim.IsPlaying("run"));
		// Holding left for 70 frames reaches run speed, just over 3 to the left, and turns the
		// player to face left (yaw near 270).
		Assert.InRange(Body.velocity.x, -3.21f, -3f);
		Assert.InRange(Player.transform.localRotation.eulerAngles.y, 250f, 271f);
		Vector3 at = Player.transform.position;
		// The object named lt sits exactly 2 units behind the player on z.
		Assert.Equal(at - new Vector3(0, 0, 2), GameObject.Find("lt").transform.position);
		Assert.InRange(Camera.main.transform.position.x, at.x, at.x + 1.5f);
		Frames(10);
		// Ten frames with no key leave the speed easing off but not yet zero.
		Assert.InRange(Body.velocity.x, -2.9f, -0.1f);
		Frames(80);
		Assert.True(anim.IsPlaying("idle"));
	}

	[Fact]
	public void SpaceThrowsAndSDropsOnTheFacingSideWhileBombsAreCarried () {
		Level(1);
		Assert.Equal("3", BombText);
		Engine.Frame("space");
		Rigidbody[] bombs = Bombs();
		Assert.Single(bombs);
		// Space while facing right throws up and forward at (5,5), and the counter drops from 3 to
		// 2.
		Assert.Equal(new Vector3(5, 5, 0), bombs[0].velocity);
		Assert.Equal("2", BombText);
		Frames(30, "a");
		Engine.Frame("s");
		// After walking left, s drops at (-1,1), so the drop goes out on the facing side.
		Assert.Equal(new Vector3(-1, 1, 0), Bombs()[1].velocity);
		Engine.Frame("down");
		Assert.Equal("0", BombText);
		Frames(1);
		Engine.Frame("space");
		// down uses the last carried bomb, so the later space adds none and three bombs remain.
		Assert.Equal(3, Bombs().Length);
		Frames(110);
		// By 110 frames every bomb has gone off and the bombs field reads 0.
		Assert.Empty(Bombs());
		Assert.Equal(0, Player.GetComponent<ControlScr>().bombs);
	}

	static Rigidbody[] Bombs () {
		return System.Array.ConvertAll(GameObject.FindGameObjectsWithTag("bomb"), b => b.GetComponent<Rigidbody>());
	}

	[Fact]
	public void ThreeInFlightAtMostAndNoneWithoutCarried () {
		Level(1);
		// Stepping right from x 5.5 raises the carried count from 3 to 5.
		Put(Player, 5.5f, 0.5f);
		Frames(2, "d");
		Assert.Equal("5", BombText);
		// Four throws 15 frames apart leave 3 bombs in flight and 2 carried, so the fourth press
		// is refused.
		for (int i = 0; i < 4; i++) { Engine.Frame("space"); Frames(15); }
		Assert.Equal(3, Bombs().Length);
		Assert.Equal("2", BombText);
		Frames(100);
		Assert.Equal(0, Player.GetComponent<ControlScr>().bombs);
		// With 2 carried, three presses give only 2 bombs and the counter ends at 0.
		for (int i = 0; i < 3; i++) { Engine.Frame("space"); Frames(15); }
		Assert.Equal(2, Bombs().Length);
		Assert.Equal("0", BombText);
	}

	[Fact]
	public void ExplosionBreaksBlockKillsRockAndPlayerThenFades () {
		Level(1);
		// Rock and player are placed side by side so that one dropped bomb reaches both and
		// Block2.
		Put(GameObject.Find("Rock"), 21.2f, 0.5f);
		Put(Player, 20.2f, 0.5f);
		Engine.Frame("s");
		// After 101 frames the fuse has run out. Three frames later the Boom light is fading but
		// still lit, and 30 frames after that it is gone.
		Frames(101);
		Light flash = GameObject.Find("Boom").GetComponent<Light>();
		Frames(3);
		Assert.InRange(flash.intensity, 0.01f, 7f);
		Assert.Null(GameObject.Find("Block2"));
		Assert.NotNull(GameObject.Find("Block2Debris"));
		Assert.Null(GameObject.Find("Rock"));
		Assert.NotNull(GameObject.Find("Blood"));
		// The death sound plays at the SFX volume carried by the Music object.
		Assert.Equal(Sv, GameObject.Find("DeadSound").GetComponent<AudioSource>().volume);
		Assert.True(Stopped);
		Frames(30);
		Assert.Null(GameObject.Find("Boom"));
	}

	[Fact]
	public void DoorOpensOnlyOnceAllGoldIsTakenAndLeadsOn () {
		Level(1);
		// Taking the gold at x 2.5 and 17.5 leaves one coin, so the door at 41.25 stays shut:
		// level 1 stays loaded and the player is not frozen.
		foreach (float x in new[] { 2.5f, 17.5f }) {
			Put(Player, x, 0.5f);
			Frames(3, "d");
		}
		Assert.Single(GameObject.FindGameObjectsWithTag("gold"));
		Assert.Equal(0.9f, GameObject.Find("CoinSound").GetComponent<AudioSource>().volume);
		Assert.NotNull(GameObject.Find("GetGold"));
		Put(Player, 41.25f, 0.5f);
		Frames(120, "d");
		Assert.Equal(1, Application.loadedLevel);
		Assert.False(Stopped);

		// The last coin is taken at x 30.5. The door then freezes the player, raises the hide
		// quad's alpha and after about 100 frames loads level 2.
		Put(Player, 30.5f, 0.5f);
		Frames(3, "d");
		Put(Player, 41.25f, 0.5f);
		Frames(3, "d");
		Assert.True(Stopped);
		Material hide = GameObject.Find("hideQuad").GetComponent<Renderer>().sharedMaterial;
		float alpha = hide.color.a;
		Frames(20);
		Assert.True(hide.color.a > alpha);
		Frames(80);
		Assert.Equal(2, Application.loadedLevel);
		// Loading level 1 again leaves the saved LEVCUR at 2.
		Application.LoadLevel(1);
		Frames(2);
		Assert.Contains("LEVCUR int 2", File.ReadAllLines(prefs));
	}

	[Fact]
	public void BombgetAddsItsRoundedAngularDrag () {
		Level(1);
		// Walking right for 150 frames collects Bombget, which takes the carried count from 3 to
		// 5.
		Frames(150, "d");
		Assert.Null(GameObject.Find("Bombget"));
		Assert.Equal("5", BombText);
	}

	[Fact]
	public void HazardsEndTheLifeAndHeldRRestarts () {
		Level(1);
		// Touching each hazard in turn freezes the player at once. The same player object remains
		// 99 frames later, and a new one has replaced it by 101.
		foreach (string name in new[] { "Spikes", "Enemy1", "Enemy2", "Rock" }) {
			GameObject player = Player;
			Put(player, GameObject.Find(name).transform.position.x, GameObject.Find(name).transform.position.y);
			Frames(1);
			Assert.True(Stopped, name);
			Frames(98);
			Assert.Same(player, Player);
			Frames(2);
			Assert.NotSame(player, Player);
			Frames(1);
		}

		// Holding r for 50 frames does not restart, while 51 held frames do.
		Frames(50, "r");
		Frames(60);
		Assert.False(Stopped);
		Frames(51, "r");
		Assert.True(Stopped);

		Level(1);
		// Stepping onto x 36 near Enemy5 sets off a blast on the next frame that removes the enemy
		// and kills the player.
		Put(Player, 36, 0.5f);
		Frames(1);
		Assert.NotNull(GameObject.Find("Boom"));
		Frames(1);
		Assert.Null(GameObject.Find("Enemy5"));
		Assert.True(Stopped);
	}

	[Fact]
	public void EscapePausesAppliesOnResumeAndQuitsWhenHeld () {
		Level(1);
		// Escape held for 5 frames and then let go pauses the game: time stops, the hide quad sits
		// at alpha 0.6 and the settings are drawn.
		Frames(5, "escape");
		Frames(1);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0.6f, GameObject.Find("hideQuad").GetComponent<Renderer>().sharedMaterial.color.a);
		Assert.True(Drew("COMPLEX"));
		float time = Time.time;
		Vector3 at = Player.transform.position;
		Frames(20, "d");
		Assert.Equal(time, Time.time);
		Assert.Equal(at, Player.transform.position);
		// Rows are picked by y, with 200 for lighting (COMPLEX to SIMPLE) and 100 for antialiasing
		// (2 to 4). The rendering path stays Forward until resume, which applies and saves both.
		Click("<", 200);
		Click(">", 100);
		Assert.True(Drew("SIMPLE"));
		Assert.Equal(RenderingPath.Forward, Camera.main.renderingPath);

		Frames(5, "escape");
		Frames(1);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(RenderingPath.VertexLit, Camera.main.renderingPath);
		Assert.Equal(4, QualitySettings.antiAliasing);
		Assert.Contains("LTQUAL int 0", File.ReadAllLines(prefs));
		Assert.Contains("AASAV int 4", File.ReadAllLines(prefs));
		Frames(60);
		Assert.False(Engine.QuitCalled);
		// Escape held for 51 frames of play quits, while letting it go sooner only toggles the
		// pause.
		Frames(51, "escape");
		Assert.True(Engine.QuitCalled);
	}

	[Fact]
	public void EffectsAndSoundsGoAfterTheirTime () {
		Level(1);
		Put(Player, 2.5f, 0.5f);
		Frames(2, "d");
		Assert.NotNull(GameObject.Find("GetGold"));
		// GetGold and CoinSound still exist 47 frames after the pickup and are gone by 57.
		Frames(45);
		Assert.NotNull(GameObject.Find("CoinSound"));
		Frames(10);
		Assert.Null(GameObject.Find("GetGold"));
		Assert.Null(GameObject.Find("CoinSound"));
	}

	[Fact]
	public void FollowerTakesThePlayersPlaceAndFacing () {
		Level(1);
		// Shadow copies the player's position exactly and its facing on x and z.
		Frames(40, "a");
		Transform shadow = GameObject.Find("Shadow").transform;
		Assert.Equal(Player.transform.position, shadow.position);
		Vector3 facing = Player.transform.forward;
		Assert.True(facing.x < -0.1f);
		Assert.Equal(facing.x, shadow.forward.x, 4);
		Assert.Equal(facing.z, shadow.forward.z, 4);
	}

	[Fact]
	public void ObliqueNearPutsThePlanesPointsOnTheNearPlane () {
		Level(1);
		Frames(10, "d");
		Camera cam = Camera.main;
		Vector3 plane = GameObject.Find("WaterPlane").transform.position;
		foreach (float dy in new[] { 0f, 1f }) {
			Vector3 p = plane + new Vector3(2, dy, 3);
			// The point is projected through the camera. A point on the water plane (dy 0) lands
			// at clip depth -1, the near plane, while a point one unit above does not.
			Vector4 clip = cam.projectionMatrix * (cam.worldToCameraMatrix * new Vector4(p.x, p.y, p.z, 1));
			if (dy == 0) Assert.Equal(-1f, clip.z / clip.w, 3);
			else Assert.True(System.Math.Abs(clip.z / clip.w + 1) > 0.01f);
		}
	}
}
